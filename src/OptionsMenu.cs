/*
 * Lets the player change game options one step at a time and shows each option's current value
 * beside its label. Selecting an item advances that setting in GameOptions, wrapping back to its
 * first value. Draw reads GameOptions every frame, so a change shows at once. Return calls
 * Player.Save and then goes back to PreviousScreen, while MenuCancel goes back without the save
 * call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Managers;

namespace Euchre
{
    class OptionsMenu : Menu
    {
        public override void SetUpItems()
        {
            // Seven items form a column at x 350, 50 pixels apart from y 200. Return sits lower
            // and further right at (550, 550), and the neighbor links wrap Return back to AI1.
            AddItem("AI1", "Bottom AI", "Return", "AI2", "", "", 350, 200);
            AddItem("AI2", "Left AI", "AI1", "AI3", "", "", 350, 250);
            AddItem("AI3", "Partner AI", "AI2", "AI4", "", "", 350, 300);
            AddItem("AI4", "Right AI", "AI3", "Deck", "", "", 350, 350);
            AddItem("Deck", "Card Deck", "AI4", "Size", "", "", 350, 400);
            AddItem("Size", "Deck Size", "Deck", "Stick", "", "", 350, 450);
            AddItem("Stick", "Stick the Dealer", "Size", "Return", "", "", 350, 500);
            AddItem("Return", "Return to Menu", "Stick", "AI1", "", "", 550, 550);

            SetSelected("AI1");

            SelectButton = Buttons.A;
            CancelButton = Buttons.B;
        }

        public override void Update(GameTime gameTime)
        {
            if (!IsActive)
                return;

            // Detect whether the player wants to get back to the main menu.
            if (ScreenManager.inputManager.GPPressed(Buttons.Back))
            {
                Player.Uninitialize();
                MenuCancel();                
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Advances an AI level while skipping value 0 (Human): Safe(1) becomes Normal(2), Normal
        /// becomes Wild(3), and Wild wraps through 0 to Safe(1). This cycle never yields Human, and
        /// a Human value steps to Safe.
        /// </summary>
        private PlayerHand.AIType NextAI(PlayerHand.AIType type)
        {
            int val = (int)type;
            val = (val + 1) % 4;
            if (val == 0)
                val = 1;
            return (PlayerHand.AIType)val;
        }

        public override void ItemSelected(MenuItem Selected)
        {
            SoundManager.PlaySound("Click");
            switch (Selected.Name)
            {
                case "AI1":
                    // The bottom seat cycles with a plain modulo 4 instead of NextAI, so it passes
                    // through Human (0): Wild(3) steps to Human and Human steps to Safe.
                    GameOptions.SetAIType(0, (PlayerHand.AIType)(((int)GameOptions.AIType(0) + 1) % 4));
                    break;
                case "AI2":
                    GameOptions.SetAIType(1, NextAI(GameOptions.AIType(1)));
                    break;
                case "AI3":
                    GameOptions.SetAIType(2, NextAI(GameOptions.AIType(2)));
                    break;
                case "AI4":
                    GameOptions.SetAIType(3, NextAI(GameOptions.AIType(3)));
                    break;
                case "Deck":
                    // Deck type cycles through four values and deck size through three. Keeping
                    // the size in 0–2 matches the three-entry offset tables that PlayerHand
                    // indexes with GameOptions.Size.
                    GameOptions.DeckType = (GameOptions.Decks)(((int)GameOptions.DeckType + 1) % 4);
                    break;
                case "Size":
                    GameOptions.Size = (GameOptions.DeckSize)(((int)GameOptions.Size + 1) % 3);
                    break;
                case "Stick":
                    GameOptions.StickDealer = !GameOptions.StickDealer;
                    break;
                case "Return":
                    Player.Save();
                    // Back out to the last screen.
                    GoPrevious();
                    break;
            }
        }

        public override void MenuCancel()
        {
            GoPrevious();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = ScreenManager.spriteBatch;

            base.Draw(gameTime);
            Vector2 pos;
            int num;
            Viewport vp = ScreenManager.graphManager.Viewport;
            Rectangle title = vp.TitleSafeArea;

            pos = new Vector2(title.Right,title.Bottom);
            // The player's name is placed as in the main menu, with the measured text size
            // subtracted from the bottom-right corner of the title-safe area.
            pos -= ItemFont.MeasureString(Player.Name);

            sb.Begin();
            sb.DrawString(ItemFont, Player.Name, pos, Color.Yellow);
            // Values are drawn in a column at x 700, starting at y 200 and stepping 50, so each
            // lines up with its item row. The column shows four AI levels, then the deck name, the
            // deck size, and Yes or No for stick the dealer.
            pos = new Vector2(700,200);
            for (num = 0; num < 4; num++)
            {
                sb.DrawString(ItemFont, GameOptions.AIType(num).ToString(), pos, Color.Yellow);
                pos += new Vector2(0, 50);
            }

            sb.DrawString(ItemFont, GameOptions.DeckName, pos, Color.Yellow);
            pos += new Vector2(0, 50);
            sb.DrawString(ItemFont, GameOptions.Size.ToString(), pos, Color.Yellow);
            pos += new Vector2(0, 50);
            if (GameOptions.StickDealer)
                sb.DrawString(ItemFont, "Yes", pos, Color.Yellow);
            else
                sb.DrawString(ItemFont, "No", pos, Color.Yellow);
            ScreenManager.spriteBatch.End();
        }

    }
}
