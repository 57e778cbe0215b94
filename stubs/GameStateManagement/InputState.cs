// Stand-in for the GameStateManagement library's InputState. The desktop window feeds no touches
// to TouchPanel, so the left mouse button is the finger: it gives the touch locations and, of the
// gestures the top screen enabled, Tap and Hold. Escape or a game pad's Back is the phone's Back.
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    public class InputState
    {
        /// <summary>
        /// How long the button must stay down before a Hold is reported.
        /// </summary>
        const double HoldSeconds = 1.0;

        public KeyboardState CurrentKeyboardState;
        public KeyboardState LastKeyboardState;
        public GamePadState CurrentGamePadState;
        public GamePadState LastGamePadState;

        public TouchCollection TouchState;
        public List<GestureSample> Gestures = new List<GestureSample>();

        bool fingerDown;
        bool holdReported;
        readonly Stopwatch pressTime = new Stopwatch();

        /// <summary>
        /// The phone's Back button: true on the frame Escape or a game pad's Back goes down.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            return (CurrentKeyboardState.IsKeyDown(Keys.Escape) && LastKeyboardState.IsKeyUp(Keys.Escape)) ||
                (CurrentGamePadState.Buttons.Back == ButtonState.Pressed && LastGamePadState.Buttons.Back == ButtonState.Released);
        }

        public void Update()
        {
            LastKeyboardState = CurrentKeyboardState;
            LastGamePadState = CurrentGamePadState;
            CurrentKeyboardState = Keyboard.GetState();
            CurrentGamePadState = GamePad.GetState(PlayerIndex.One);

            TouchState = TouchPanel.GetState();
            Gestures.Clear();
            while (TouchPanel.IsGestureAvailable)
                Gestures.Add(TouchPanel.ReadGesture());

            if (TouchState.Count == 0)
                ReadMouse();
        }

        void ReadMouse()
        {
            MouseState mouse = Mouse.GetState();
            Vector2 position = new Vector2(mouse.X, mouse.Y);
            bool down = mouse.LeftButton == ButtonState.Pressed;

            TouchLocationState state = TouchLocationState.Invalid;
            if (down && !fingerDown)
            {
                state = TouchLocationState.Pressed;
                pressTime.Restart();
                holdReported = false;
            }
            else if (down)
            {
                state = TouchLocationState.Moved;
                if (!holdReported && pressTime.Elapsed.TotalSeconds >= HoldSeconds)
                {
                    holdReported = true;
                    AddGesture(GestureType.Hold, position);
                }
            }
            else if (fingerDown)
            {
                state = TouchLocationState.Released;
                if (!holdReported)
                    AddGesture(GestureType.Tap, position);
            }
            fingerDown = down;

            TouchState = state == TouchLocationState.Invalid
                ? new TouchCollection(new TouchLocation[0])
                : new TouchCollection(new[] { new TouchLocation(1, state, position) });
        }

        void AddGesture(GestureType type, Vector2 position)
        {
            if ((TouchPanel.EnabledGestures & type) != 0)
                Gestures.Add(new GestureSample(type, pressTime.Elapsed, position, Vector2.Zero, Vector2.Zero, Vector2.Zero));
        }
    }
}
