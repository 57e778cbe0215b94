// Stand-in for the GameStateManagement library the game was built on: the base class of every
// screen. Written from the screens' own calls; ScreenManager does the work.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// One layer of the screen stack. The manager sets ScreenManager before Activate and removes
    /// the screen as soon as it calls ExitScreen.
    /// </summary>
    public abstract class GameScreen
    {
        public bool IsPopup { get; protected set; }

        /// <summary>
        /// The gestures TouchPanel reports while this screen is on top.
        /// </summary>
        public GestureType EnabledGestures { get; protected set; }

        public ScreenManager ScreenManager { get; internal set; }

        public virtual void Activate(bool instancePreserved) { }

        public virtual void HandleInput(GameTime gameTime, InputState input) { }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) { }

        public virtual void Draw(GameTime gameTime) { }

        public void ExitScreen()
        {
            ScreenManager.RemoveScreen(this);
        }
    }
}
