/*
 * Pauses over the game with two items, Resume and Quit, selected with A; B does what Resume does.
 * Resume hides this menu and hands control back to the game screen. Quit closes both this menu and
 * the game screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Managers;

namespace Euchre
{
    /// <summary>
    /// The pause menu of a game, drawn over the table. Its PreviousScreen is the GameScreen.
    /// </summary>
    class InGameMenu : Menu
    {
        public override void SetUpItems()
        {
            AddItem("Resume", "Return to Game", "Quit", "Quit", "", "", 540, 450);
            AddItem("Quit", "Quit to Menu", "Resume", "Resume", "", "", 540, 500);

            SetSelected("Resume");

            SelectButton = Buttons.A;
            CancelButton = Buttons.B;
        }

        public override void ItemSelected(MenuItem Selected)
        {
            switch (Selected.Name)
            {
                case "Resume":
                    // Resume reuses the cancel path, so pressing A on it and pressing B act the
                    // same.
                    MenuCancel();
                    break;
                case "Quit":
                    // This menu is removed first, then GoPrevious removes the game screen and
                    // reactivates and redraws the screen before it.
                    ScreenManager.RemoveScreen(this);
                    PreviousScreen.GoPrevious();
                    break;
            }
        }

        public override void MenuCancel()
        {
            // The menu stays in the ScreenManager's list, inactive and hidden, rather than being
            // removed.
            IsActive = false;
            DrawScreen = false;
            PreviousScreen.IsActive = true;
        }

        public override void Draw(GameTime gameTime)
        {
            // Menu.Draw would clear the table away.
            if (DrawScreen)
                DrawNoClear(gameTime);
        }
    }
}
