// Stand-in for the GameStateManagement library's ScreenManager: keeps the screen stack, gives
// the top screen the input, draws popups over the screen under them, and records the stack in
// isolated storage so the next start can rebuild it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    public class ScreenManager : DrawableGameComponent
    {
        /// <summary>
        /// Must not start with "Player": the game counts those files as saved profiles.
        /// </summary>
        const string StateFileName = "ScreenManagerState.txt";

        readonly List<GameScreen> screens = new List<GameScreen>();
        readonly InputState input = new InputState();

        public SpriteBatch SpriteBatch { get; private set; }

        public ScreenManager(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
        }

        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ScreenManager = this;
            screen.Activate(false);
            screens.Add(screen);
            TouchPanel.EnabledGestures = screen.EnabledGestures;
        }

        public void RemoveScreen(GameScreen screen)
        {
            screens.Remove(screen);
            if (screens.Count > 0)
                TouchPanel.EnabledGestures = screens[screens.Count - 1].EnabledGestures;
        }

        /// <summary>
        /// A copy of the stack, bottom first.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        public override void Update(GameTime gameTime)
        {
            input.Update();
            Update(gameTime, input);
        }

        /// <summary>
        /// Walks a copy of the stack from the top: a screen added during the walk waits for the
        /// next frame, and one removed during it is skipped.
        /// </summary>
        public void Update(GameTime gameTime, InputState input)
        {
            List<GameScreen> screensToUpdate = new List<GameScreen>(screens);
            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            for (int i = screensToUpdate.Count - 1; i >= 0; i--)
            {
                GameScreen screen = screensToUpdate[i];
                if (!screens.Contains(screen))
                    continue;

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (!otherScreenHasFocus && screens.Contains(screen))
                    screen.HandleInput(gameTime, input);

                otherScreenHasFocus = true;
                if (!screen.IsPopup)
                    coveredByOtherScreen = true;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            GameScreen[] screensToDraw = GetScreens();
            int first = screensToDraw.Length - 1;
            while (first > 0 && screensToDraw[first].IsPopup)
                first--;

            for (int i = Math.Max(first, 0); i < screensToDraw.Length; i++)
                screensToDraw[i].Draw(gameTime);
        }

        /// <summary>
        /// Records the type of each screen on the stack, bottom first.
        /// </summary>
        public void Deactivate()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            using (StreamWriter writer = new StreamWriter(storage.CreateFile(StateFileName)))
            {
                foreach (GameScreen screen in screens)
                    writer.WriteLine(screen.GetType().AssemblyQualifiedName);
            }
        }

        /// <summary>
        /// Rebuilds the screens recorded by Deactivate through the game's IScreenFactory and
        /// deletes the record. True when a screen was restored.
        /// </summary>
        public bool Activate(bool instancePreserved)
        {
            if (instancePreserved)
                return false;

            List<string> typeNames = new List<string>();
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!storage.FileExists(StateFileName))
                    return false;

                using (StreamReader reader = new StreamReader(storage.OpenFile(StateFileName, FileMode.Open)))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                        typeNames.Add(line);
                }
                storage.DeleteFile(StateFileName);
            }

            IScreenFactory factory = (IScreenFactory)Game.Services.GetService(typeof(IScreenFactory));
            foreach (string typeName in typeNames)
                AddScreen(factory.CreateScreen(Type.GetType(typeName)), null);

            return screens.Count > 0;
        }
    }
}
