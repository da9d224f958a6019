// Stand-in for the XNA Framework: the Xbox pad, read as one line of standard input per frame. Each
// word names a pressed button; a number is the left stick's X (-1 full left, 1 full right).
using System;
using System.Globalization;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    public struct GamePadButtons
    {
        public ButtonState A, B, Back, RightShoulder;
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left;
    }

    public struct GamePadState
    {
        public bool IsConnected;
        public GamePadButtons Buttons;
        public GamePadThumbSticks ThumbSticks;
    }

    public static class GamePad
    {
        static GamePadState state;

        public static GamePadState GetState(PlayerIndex playerIndex) => state;

        /// <summary>Reads the next frame's line; false at the end of the input.</summary>
        internal static bool ReadFrame()
        {
            string line = Console.In.ReadLine();
            if (line == null)
                return false;
            state = new GamePadState { IsConnected = true };
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                switch (word)
                {
                    case "A": state.Buttons.A = ButtonState.Pressed; break;
                    case "B": state.Buttons.B = ButtonState.Pressed; break;
                    case "Back": state.Buttons.Back = ButtonState.Pressed; break;
                    case "RightShoulder": state.Buttons.RightShoulder = ButtonState.Pressed; break;
                    default: state.ThumbSticks.Left.X = float.Parse(word, CultureInfo.InvariantCulture); break;
                }
            }
            return true;
        }
    }
}
