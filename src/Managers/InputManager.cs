using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Managers
{
    /// <summary>
    /// Reads the four controllers once a frame. The one-argument checks read CurrentPlayer, the pad
    /// that pressed Start on the start screen.
    /// </summary>
    public class InputManager
    {
        private GamePadState[] current = new GamePadState[4];
        private GamePadState[] previous = new GamePadState[4];
        private PlayerIndex currentPlayer = PlayerIndex.One;

        public PlayerIndex CurrentPlayer
        {
            get { return currentPlayer; }
            set { currentPlayer = value; }
        }

        public void Update()
        {
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                previous[(int)i] = current[(int)i];
                current[(int)i] = KeyboardPad.GetState(i);
            }
        }

        /// <summary>
        /// True only in the update in which the button goes down.
        /// </summary>
        public bool GPPressed(PlayerIndex index, Buttons button)
        {
            return current[(int)index].IsButtonDown(button) && previous[(int)index].IsButtonUp(button);
        }

        public bool GPPressed(Buttons button)
        {
            return GPPressed(currentPlayer, button);
        }

        /// <summary>
        /// True while the button is held.
        /// </summary>
        public bool GPIsPressed(Buttons button)
        {
            return current[(int)currentPlayer].IsButtonDown(button);
        }

        public bool GPUp()
        {
            return GPPressed(Buttons.DPadUp) || GPPressed(Buttons.LeftThumbstickUp);
        }

        public bool GPDown()
        {
            return GPPressed(Buttons.DPadDown) || GPPressed(Buttons.LeftThumbstickDown);
        }

        public bool GPLeft()
        {
            return GPPressed(Buttons.DPadLeft) || GPPressed(Buttons.LeftThumbstickLeft);
        }

        public bool GPRight()
        {
            return GPPressed(Buttons.DPadRight) || GPPressed(Buttons.LeftThumbstickRight);
        }

        public bool GPIsUp()
        {
            return GPIsPressed(Buttons.DPadUp) || GPIsPressed(Buttons.LeftThumbstickUp);
        }

        public bool GPIsDown()
        {
            return GPIsPressed(Buttons.DPadDown) || GPIsPressed(Buttons.LeftThumbstickDown);
        }
    }
}
