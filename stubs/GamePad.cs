// Stand-in for the Xbox 360 controller (a device). The game's own GamePad.GetState and GamePad.SetVibration
// calls reach it and are handed on to MonoGame's GamePad for a real controller. On a machine with none,
// the keyboard is player one's connected pad: arrows are the D-pad, the A, B, X and Y keys those buttons,
// Enter is Start, Backspace is Back, L and R the shoulder buttons.
// A test may set what a pad reports through Reported.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BeatBlox
{
    public static class GamePad
    {
        public static readonly GamePadState?[] Reported = new GamePadState?[4];

        static readonly Keys[] keys = { Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.A, Keys.B, Keys.X, Keys.Y, Keys.Enter, Keys.Back, Keys.L, Keys.R };
        static readonly Buttons[] buttons = { Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start, Buttons.Back, Buttons.LeftShoulder, Buttons.RightShoulder };

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            if (Reported[(int)playerIndex].HasValue)
                return Reported[(int)playerIndex].Value;
            GamePadState state = Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex);
            if (state.IsConnected || playerIndex != PlayerIndex.One)
                return state;

            KeyboardState keyboard = Keyboard.GetState();
            Buttons pressed = 0;
            for (int i = 0; i < keys.Length; i++)
            {
                if (keyboard.IsKeyDown(keys[i]))
                    pressed |= buttons[i];
            }
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, pressed);
        }

        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            return Microsoft.Xna.Framework.Input.GamePad.SetVibration(playerIndex, leftMotor, rightMotor);
        }
    }
}
