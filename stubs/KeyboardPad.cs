// Stand-in for the controller, a device these machines lack: while GamePad reports pad One as not
// connected, the keyboard gives pad One's state. Enter = Start, Escape = Back, A, B, X, Y = those
// buttons, the arrow keys = the d-pad, R = the right stick. A real controller still works.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Managers
{
    static class KeyboardPad
    {
        private static Keys[] keys = { Keys.Enter, Keys.Escape, Keys.A, Keys.B, Keys.X, Keys.Y,
                                       Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.R };
        private static Buttons[] buttons = { Buttons.Start, Buttons.Back, Buttons.A, Buttons.B, Buttons.X, Buttons.Y,
                                             Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.RightStick };

        public static GamePadState GetState(PlayerIndex index)
        {
            GamePadState state = GamePad.GetState(index);
            if (index != PlayerIndex.One || state.IsConnected)
                return state;

            KeyboardState keyboard = Keyboard.GetState();
            List<Buttons> down = new List<Buttons>();
            for (int i = 0; i < keys.Length; i++)
                if (keyboard.IsKeyDown(keys[i]))
                    down.Add(buttons[i]);
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, down.ToArray());
        }
    }
}
