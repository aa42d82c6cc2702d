/*
 * Shows a tall instructions image through a 600 by 400 window that the player scrolls one unit per
 * update, and returns to the previous screen on B or Back.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Managers;

namespace Euchre
{
    class InstructionScreen : Screen
    {
        private int instrPos;

        public void Initialize()
        {
            instrPos = 0;
        }

        public override void Update(GameTime gameTime)
        {
            if (ScreenManager.inputManager.GPIsUp())
                instrPos -= 1;
            if (ScreenManager.inputManager.GPIsDown())
                instrPos += 1;

            // Keeps the top of the source rectangle between 0 and 2018 whatever the input.
            if (instrPos < 0)
                instrPos = 0;
            if (instrPos > 2018)
                instrPos = 2018;

            if (ScreenManager.inputManager.GPPressed(Buttons.B) ||
                ScreenManager.inputManager.GPPressed(Buttons.Back))
                GoPrevious();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.spriteBatch;
            Rectangle rect = new Rectangle(0, instrPos, 600, 400);
            spriteBatch.Begin();
            // The position is (640 - 300, 360 - 200) = (340, 160), so the 600 by 400 region is
            // centred on (640, 360). rect selects which slice of the image appears there.
            spriteBatch.Draw(PictureManager.GetPicture("Instructions"), new Vector2(640 - 600 / 2, 360 - 400 / 2), rect, Color.White);

            spriteBatch.Draw(PictureManager.GetPicture("DPad"), new Vector2(941, 500), Color.White);
            spriteBatch.Draw(PictureManager.GetPicture("LStick"), new Vector2(941, 530), Color.White);

            spriteBatch.End();
        }
    }
}
