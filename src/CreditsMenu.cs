/*
 * Builds a credits page out of menu items. Only the item named Return has an action: it starts
 * selected, and choosing it or cancelling goes back to the previous screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Managers;

namespace Euchre
{
    class CreditsMenu : Menu
    {
        public override void SetUpItems()
        {
            // Item names are only lookup keys, so their numeric order need not match the on-screen
            // order. Return is the name matched by SetSelected and ItemSelected.
            AddItem("1", "Programming.........................................Alex Morgan", "", "", "", "", 125, 200);
            AddItem("2", "Card Decks", "", "", "", "", 125, 250);
            AddItem("4", "  Microsoft (MS-Pl).........................................Microsoft", "", "", "", "", 125, 280);
            AddItem("5", "  SVG (CC BY-SA)..............................................Sam Rivers/Lee Carter", "", "", "", "", 125, 310);
            AddItem("6", "  Windows Remake.......................................Pat Quinn", "", "", "", "", 125, 340);
            AddItem("3", "  Classic............................................................Pat Quinn", "", "", "", "", 125, 370);
            AddItem("7", "Music.......................................Chris Dale (tunes.example) CC-BY", "", "", "", "", 125, 400);
            AddItem("8", "", "", "", "", "", 350, 375);
            AddItem("9", "", "", "", "", "", 350, 400);

            AddItem("10", "Copyright 2011, Northfield Games", "", "", "", "", 400, 460);

            AddItem("Return", "Return to Menu", "", "", "", "", 500, 510);

            // The menu opens with the way out already highlighted; A confirms it and B cancels.
            SetSelected("Return");
            SelectButton = Buttons.A;
            CancelButton = Buttons.B;
        }

        public override void Update(GameTime gameTime)
        {
            // While inactive the menu ignores all input and skips the base update as well.
            if (!IsActive)
                return;

            // Back is checked ahead of base.Update, so Player.Uninitialize runs before MenuCancel
            // leaves the screen. base.Update still runs afterwards in the same call.
            if (ScreenManager.inputManager.GPPressed(Buttons.Back))
            {
                Player.Uninitialize();
                MenuCancel();
            }

            base.Update(gameTime);
        }

        private PlayerHand.AIType NextAI(PlayerHand.AIType type)
        {
            int next = (int)type;
            next = (next + 1) % 4;
            // No humans
            if (next == 0)
                next = 1;
            return (PlayerHand.AIType)next;
        }

        public override void ItemSelected(MenuItem Selected)
        {
            // The click plays for every selected item, including the credit lines, which have no
            // case below.
            SoundManager.PlaySound("Click");
            switch (Selected.Name)
            {
                case "Return":
                    GoPrevious(); break;
            }
        }

        /// <summary>
        /// Cancelling and choosing Return end in the same GoPrevious call.
        /// </summary>
        public override void MenuCancel()
        {
            GoPrevious();
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }
}
