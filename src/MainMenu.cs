/*
 * Builds the game's top-level menu and routes each choice to another screen. SetUpItems lays out
 * six items in a wrap-around list, and the base Menu's Update drives selection and calls
 * ItemSelected. ItemSelected creates the chosen screen, links it back through PreviousScreen and
 * deactivates this menu so only the new screen takes input. When removals are allowed, MenuCancel
 * swaps this menu for a fresh StartScreen. Choosing Exit in trial mode sets a flag that makes a
 * later active Update shut sound down and exit the game.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Managers;

namespace Euchre
{
    class MainMenu : Menu
    {
        /// <summary>
        /// Set only when Exit is chosen in trial mode. Update returns early while the menu is
        /// inactive, so the exit waits until this menu is active again after the trial screen.
        /// </summary>
        private bool exiting = false;

        public override void SetUpItems()
        {
            // Items sit at x 500, stepping 50 pixels down from y 250. The two names after each
            // label link the item to its neighbors, and Play links to Exit while Exit links to
            // Play, so the cursor wraps at both ends.
            AddItem("Play", "Play Euchre", "Exit", "How", "", "", 500, 250);
            AddItem("How", "How to Play", "Play", "Options", "", "", 500, 300);
            AddItem("Options", "Options", "How", "Stats", "", "", 500, 350);
            AddItem("Stats", "Statistics", "Options", "Credits", "", "", 500, 400);
            AddItem("Credits", "Credits", "Stats", "Exit", "", "", 500, 450);
            AddItem("Exit", "Exit", "Credits", "Play", "", "", 500, 500);

            SetSelected("Play");

            SelectButton = Buttons.A;
            CancelButton = Buttons.B;
        }

        public override void Update(GameTime gameTime)
        {
            if (!IsActive)
                return;

            // The inactive check above holds this branch off while the trial screen is shown.
            // SoundManager is shut down before game.Exit is requested.
            if (exiting)
            {
                SoundManager.Shutdown();
                try { game.Exit(); }
                catch (Exception e) { }
                return;
            }

            // Back clears the current player and hands off to MenuCancel, then returns so
            // base.Update does not run on a screen MenuCancel may have just removed.
            if (ScreenManager.inputManager.GPPressed(Buttons.Back))
            {
                Player.Uninitialize();
                MenuCancel();
                return;
            }

            base.Update(gameTime);
        }

        public override void ItemSelected(MenuItem Selected)
        {
            SoundManager.PlaySound("Click");
            switch (Selected.Name)
            {
                case "Play":
                    // The game screen is added to the manager before Initialize runs. This menu
                    // stops both updating and drawing while the game is on.
                    GameScreen g = new GameScreen();
                    ScreenManager.AddScreen(g);
                    g.PreviousScreen = this;
                    g.Initialize();
                    g.IsActive = true;
                    g.DrawScreen = true;
                    IsActive = false;
                    DrawScreen = false;
                    break;
                case "How":
                    InstructionScreen i = new InstructionScreen();
                    i.IsActive = true;
                    i.DrawScreen = true;
                    IsActive = false;
                    i.PreviousScreen = this;
                    ScreenManager.AddScreen(i);
                    break;
                case "Options":
                    // The Options, Statistics and Credits menus share one look: a yellow title,
                    // beige unselected items, red and blue selection colors, and this menu's item
                    // font and background. CenterTitle(10) and SetUpItems run after those values
                    // are set.
                    OptionsMenu om = new OptionsMenu();
                    om.PreviousScreen = this;
                    om.IsActive = true;
                    om.DrawScreen = true;
                    om.Title = "Options";
                    om.TitleColor = Color.Yellow;
                    om.TitleFontName = "Fonts/Cretino72";
                    om.ItemFont = ItemFont;
                    om.NonSelectColor = Color.Beige;
                    om.SelectColor1 = Color.Red;
                    om.SelectColor2 = Color.Blue;
                    om.BGColor = BGColor;
                    om.CenterTitle(10);
                    om.SetUpItems();

                    IsActive = false;
                    DrawScreen = false;
                    ScreenManager.AddScreen(om);
                    break;
                case "Stats":
                    StatisticsMenu sm = new StatisticsMenu();
                    sm.PreviousScreen = this;
                    sm.IsActive = true;
                    sm.DrawScreen = true;
                    sm.Title = "Statistics";
                    sm.TitleColor = Color.Yellow;
                    sm.TitleFontName = "Fonts/Cretino72";
                    sm.ItemFont = ItemFont;
                    sm.NonSelectColor = Color.Beige;
                    sm.SelectColor1 = Color.Red;
                    sm.SelectColor2 = Color.Blue;
                    sm.BGColor = BGColor;
                    sm.CenterTitle(10);
                    sm.SetUpItems();
                    IsActive = false;
                    DrawScreen = false;
                    ScreenManager.AddScreen(sm);
                    break;
                case "Credits":
                    CreditsMenu c = new CreditsMenu();
                    c.Title = "Credits";
                    c.TitleColor = Color.Yellow;
                    c.TitleFontName = "Fonts/Cretino72";
                    c.ItemFont = ItemFont;
                    c.NonSelectColor = Color.Beige;
                    c.SelectColor1 = Color.Red;
                    c.SelectColor2 = Color.Blue;
                    c.BGColor = BGColor;
                    c.CenterTitle(10);
                    c.PreviousScreen = this;
                    c.SetUpItems();
                    c.IsActive = true;
                    c.DrawScreen = true;
                    IsActive = false;
                    DrawScreen = false;
                    ScreenManager.AddScreen(c);
                    break;
                case "Exit":
                    // In trial mode a TrialMenu is shown first and the exit is deferred through
                    // the exiting flag. Otherwise sound is shut down and the game exits at once.
                    if (Guide.IsTrialMode)
                    {
                        TrialMenu tm = new TrialMenu();
                        tm.SetUpItems();
                        tm.PreviousScreen = this;
                        IsActive = false;
                        tm.IsActive = true;
                        tm.DrawScreen = true;
                        ScreenManager.AddScreen(tm);
                        exiting = true;
                    }
                    else
                    {
                        SoundManager.Shutdown();
                        try { game.Exit(); }
                        catch (Exception e) { }
                    }
                    break;
            }
        }

        public override void MenuCancel()
        {
            Player.Uninitialize();
            // Player.Uninitialize runs even when removals are blocked, and in that case this menu
            // stays in place.
            if (!ScreenManager.AllowRemovals)
                return;

            // A new StartScreen is built and initialized each time. This menu is removed before
            // the start screen is added.
            StartScreen s = new StartScreen();
            s.Initialize();
            s.IsActive = true;
            s.DrawScreen = true;
            ScreenManager.RemoveScreen(this);
            ScreenManager.AddScreen(s);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            Vector2 pos;
            Viewport vp = ScreenManager.graphManager.Viewport;
            Rectangle title = vp.TitleSafeArea;

            // Anchoring at the bottom-right corner of the title-safe area and subtracting the
            // measured text size puts the player's name flush against that corner.
            pos = new Vector2(title.Right, title.Bottom);
            pos -= ItemFont.MeasureString(Player.Name);
            ScreenManager.spriteBatch.Begin();
            ScreenManager.spriteBatch.DrawString(ItemFont, Player.Name, pos, Color.Yellow);
            ScreenManager.spriteBatch.End();
        }
    }
}
