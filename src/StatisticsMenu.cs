/*
 * Shows the player's stored statistics. SetUpItems lays out nine label rows plus Clear and Return
 * buttons, and Draw prints the matching GameOptions counts beside the labels. Input reaches
 * ItemSelected and MenuCancel through the base Menu.Update, and this class adds a Back-button
 * exit. Clearing resets the counts through GameOptions and then calls Player.Save.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Text;
using Managers;

namespace Euchre
{
    /// <summary>
    /// Statistics menu.
    /// </summary>
    class StatisticsMenu : Menu
    {
        //Shows the stats
        public override void SetUpItems()
        {
            // Label rows have empty neighbour names, and SetSelected ignores an empty name, so the
            // DPad can never land on them. Their y values, from 200 to 400 in steps of 25, match
            // the nine values Draw prints.
            AddItem("GamesPlayed", "Games Played", "", "", "", "", 350, 200);
            AddItem("GamesWon", "Games Won", "", "", "", "", 350, 225);
            AddItem("TimesAlone", "Times Alone", "", "", "", "", 350, 250);
            AddItem("AloneAll", "Alone Sweeps", "", "", "", "", 350, 275);

            AddItem("TeamCalls", "Times Team Called", "", "", "", "", 350, 300);
            AddItem("PersonalCalls", "Times You Called", "", "", "", "", 350, 325);

            AddItem("EuchredPersonal", "Euchred When You Called", "", "", "", "", 350, 350);
            AddItem("TimesEuchred", "Times Euchred", "", "", "", "", 350, 375);

            AddItem("NumEuchred", "Times You Euchred", "", "", "", "", 350, 400);

            // Clear and Return name each other as Up and Down, so either DPad direction toggles
            // between the two.
            AddItem("Clear", "Clear Statistics", "Return", "Return", "", "", 555, 450);
            AddItem("Return", "Return to Menu", "Clear", "Clear", "", "", 550, 475);

            // Menu.Update reads the selected item's neighbour names on any DPad press, so an item
            // has to be selected before the first update.
            SetSelected("Return");

            // Until these are set, both buttons hold -1 and Menu.Update ignores them. A now calls
            // ItemSelected and B calls MenuCancel.
            SelectButton = Buttons.A;
            CancelButton = Buttons.B;
        }

        /// <summary>
        /// I wanna return on back.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // An inactive menu also skips the Back check, so Back only works while this screen is
            // on top.
            if (!IsActive)
                return;

            if (ScreenManager.inputManager.GPPressed(Buttons.Back))
            {
                // Back calls Player.Uninitialize before leaving. Leaving through B or Return does
                // not.
                Player.Uninitialize();
                MenuCancel();
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Returns the AI type following the given one. The values cycle, skipping the first one.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        PlayerHand.AIType NextAI(PlayerHand.AIType type)
        {
            //AIType Conversion
            int AIIndex = (int)type;
            // Worked example: type 3 gives (3 + 1) % 4 = 0, which becomes 1. Type 1 gives 2.
            // Results cycle through 1, 2 and 3 and never return 0.
            AIIndex = (AIIndex + 1) % 4;//All Types, 0-3
            //Skip the first value
            if (AIIndex == 0)
                AIIndex = 1;


            return (PlayerHand.AIType)AIIndex;

        }

        public override void ItemSelected(MenuItem Selected)
        {
            // The click sound plays for every selection, including names the switch does not
            // handle.
            SoundManager.PlaySound("Click");

            switch (Selected.Name)
            {
                case "Clear":
                    // The counts are cleared before Player.Save runs, so the save sees the cleared
                    // values.
                    GameOptions.ClearStatistics();

                    Player.Save();
                    break;

                case "Return":
                    GoPrevious();
                    break;
            }


        }

        public override void MenuCancel()
        {
            GoPrevious();
        }

        /// <summary>
        /// One builder is reused by every Draw call. Each value sets Length to 0 first, so a number
        /// never joins the text of the previous one.
        /// </summary>
        StringBuilder stringBuilder = new StringBuilder(20);
        
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = Managers.ScreenManager.spriteBatch;

            // The base draw clears the screen, draws the title and labels, and ends its own batch.
            // That is why a new Begin follows, with the values drawn on top.
            base.Draw(gameTime);

            //Player's name, right justified
            Vector2 personalPos;
            // The name's measured size is taken off the safe area's bottom-right corner. With
            // Right 1216, Bottom 684 and a 200x30 name, drawing starts at (1016, 654), so the text
            // ends at that corner.
            personalPos = new Vector2(ScreenManager.graphManager.Viewport.TitleSafeArea.Right,
                ScreenManager.graphManager.Viewport.TitleSafeArea.Bottom);
            personalPos -= ItemFont.MeasureString(Player.Name);
            
            //Personal name
            spriteBatch.Begin();
            spriteBatch.DrawString(ItemFont, Player.Name, personalPos, Color.Yellow);

            //Metrics stuff
            Vector2 textMove;
            Vector2 position;
            textMove = new Vector2(0, 25);
            // The values column starts at y 200, the same row as the first label, and moves 25
            // down per value to stay in line with the labels.
            position = new Vector2(850, 200);

            //GamesPlayed
            stringBuilder.Length = 0;
            // Append formats the count as text without a separate ToString on the number.
            stringBuilder.Append(GameOptions.NumGames);
            spriteBatch.DrawString(ItemFont, stringBuilder.ToString(), position, Color.White);

            position += textMove;

            //GamesWon
            stringBuilder.Length = 0;
            stringBuilder.Append(GameOptions.NumGamesWon);
            spriteBatch.DrawString(ItemFont, stringBuilder.ToString(), position, Color.White);

            position += textMove;

            //Times Alone
            stringBuilder.Length = 0;
            stringBuilder.Append(GameOptions.NumTimesAlone);
            spriteBatch.DrawString(ItemFont, stringBuilder.ToString(), position, Color.White);

            position += textMove;

            //Took all
            stringBuilder.Length = 0;
            stringBuilder.Append(GameOptions.NumAloneTookAll);
            spriteBatch.DrawString(ItemFont, stringBuilder.ToString(), position, Color.White);

            position += textMove;

            //Called team
            stringBuilder.Length = 0;
            stringBuilder.Append(GameOptions.NumCalled);
            spriteBatch.DrawString(ItemFont, stringBuilder.ToString(), position, Color.White);

            position += textMove;

            //Personal call
            stringBuilder.Length = 0;
            stringBuilder.Append(GameOptions.NumPersonalCalls);
            spriteBatch.DrawString(ItemFont, stringBuilder.ToString(), position, Color.White);

            position += textMove;

            //Euchred you
            stringBuilder.Length = 0;
            stringBuilder.Append(GameOptions.NumEuchredPersonalCall);
            spriteBatch.DrawString(ItemFont, stringBuilder.ToString(), position, Color.White);

            position += textMove;

            //Times Euchred
            stringBuilder.Length = 0;
            stringBuilder.Append(GameOptions.NumEuchred);
            spriteBatch.DrawString(ItemFont, stringBuilder.ToString(), position, Color.White);

            position += textMove;

            //Euchred People
            stringBuilder.Length = 0;
            stringBuilder.Append(GameOptions.NumEuchres);
            spriteBatch.DrawString(ItemFont, stringBuilder.ToString(), position, Color.White);
            position += textMove;

            spriteBatch.End();
        }

        /// <summary>
        /// The base constructor takes the game from ScreenManager.game, so ScreenManager must be
        /// initialized first. Fonts stay unset until ItemFontName or TitleFontName is assigned.
        /// </summary>
        public StatisticsMenu()
            : base()
        {
        }
    }
}
