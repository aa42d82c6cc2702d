/*
 * Shows a trial screen image centred on (640, 360) and has no menu items. A closes it and returns
 * to the previous screen. B opens the marketplace when Player.CanPurchase allows, then waits for
 * the Guide to close before going back and calling Player.Initialize(false).
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Managers;
namespace Euchre
{
    class TrialMenu : Menu
    {
        private Boolean inPurchase;

        public override void SetUpItems()
        {
            TitleFontName = "Fonts/Cretino24";
            Title = "";
            TitleColor = Color.Yellow;
        }

        public override void Update(GameTime gameTime)
        {           
            if (!IsActive)
                return;

            if (inPurchase)
            {
                // Guide.IsVisible stays true while the marketplace is open, so this branch fires
                // on the first update after it closes. If the marketplace was never shown, it
                // fires on the update right after B.
                if (!Guide.IsVisible)
                {
                    GoPrevious();
                    Player.Initialize(false);
                }
            }

            if (ScreenManager.inputManager.GPPressed(Buttons.A))
            {
                PreviousScreen.IsActive = true;
                ScreenManager.RemoveScreen(this);
                return;
            }

            if (ScreenManager.inputManager.GPPressed(Buttons.B))
            {
                if (Player.CanPurchase)
                    Guide.ShowMarketplace(ScreenManager.inputManager.CurrentPlayer);
                // Set even when the marketplace was not shown.
                inPurchase = true;
            }
        }

        public override void ItemSelected(MenuItem Selected)
        {
        }

        public override void MenuCancel()
        {
            // The previous screen is made both active and drawn before this one is removed.
            IsActive = false;
            PreviousScreen.IsActive = true;
            PreviousScreen.DrawScreen = true;
            ScreenManager.RemoveScreen(this);
        }

        public override void Draw(GameTime gameTime)
        {
            if (!DrawScreen)
                return;

            Texture2D t = PictureManager.GetPicture("TrialScreen");
            SpriteBatch spriteBatch = ScreenManager.spriteBatch;
            spriteBatch.Begin();
            // Subtracting half the texture size centres it; for example, an 800 by 600 texture
            // lands at (240, 60).
            Vector2 sv=new Vector2(t.Width, t.Height);

            spriteBatch.Draw(t, new Vector2(640,360)-sv/2.0f, Color.White);
            spriteBatch.End();
            DrawNoClear(gameTime);
        }
    }
}
