using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

using CasinoDice.Helpers;
using CasinoDice.Player;
using CasinoDice.Screens;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CasinoDice.Tests
{
    /// <summary>
    /// MonoGame runs every graphics call on the thread that made the Game, so the real
    /// CasinoDiceGame lives on one thread of its own and every test body runs there.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;

        public CasinoDiceGame Game;
        public ScreenManager ScreenManager;
        public Type[] StartScreens;
        public int LoadSteps;

        public GameFixture()
        {
            thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.Start();
            Run(() =>
            {
                ClearStorage();
                Game = new CasinoDiceGame();
                ScreenManager = Game.Components.OfType<ScreenManager>().Single();
                while (!AssetHelper.Loaded)
                {
                    Game.RunOneFrame();
                    LoadSteps++;
                }
                StartScreens = ScreenManager.GetScreens().Select(s => s.GetType()).ToArray();
            });
        }

        public void Run(Action body)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { failure = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null)
                throw new AggregateException(failure);
        }

        public static void ClearStorage()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                foreach (string file in storage.GetFileNames("*"))
                    storage.DeleteFile(file);
            }
        }

        public void Dispose()
        {
            work.CompleteAdding();
            thread.Join();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// Steps the real game and feeds its screens input as InputState gives it: touches and
    /// gestures at screen positions, and the Back button.
    /// </summary>
    [Collection("Game")]
    public abstract class GameTestBase
    {
        protected readonly GameFixture Fixture;
        static readonly GameTime FrameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromTicks(333333));

        protected GameTestBase(GameFixture fixture)
        {
            Fixture = fixture;
        }

        protected ScreenManager Screens { get { return Fixture.ScreenManager; } }

        protected GameScreen Top { get { return Screens.GetScreens().Last(); } }

        protected void OnGame(Action body)
        {
            Fixture.Run(body);
        }

        protected void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Fixture.Game.RunOneFrame();
        }

        protected void Input(InputState input)
        {
            Screens.Update(FrameTime, input);
        }

        protected void Tap(int x, int y)
        {
            InputState input = new InputState();
            input.TouchState = new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Released, new Vector2(x, y)) });
            input.Gestures.Add(new GestureSample(GestureType.Tap, TimeSpan.Zero, new Vector2(x, y), Vector2.Zero, Vector2.Zero, Vector2.Zero));
            Input(input);
        }

        /// <summary>
        /// The finger going down, the frame before a Tap.
        /// </summary>
        protected void Press(int x, int y)
        {
            InputState input = new InputState();
            input.TouchState = new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Pressed, new Vector2(x, y)) });
            Input(input);
        }

        protected void Hold(int x, int y)
        {
            InputState input = new InputState();
            input.TouchState = new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Moved, new Vector2(x, y)) });
            input.Gestures.Add(new GestureSample(GestureType.Hold, TimeSpan.Zero, new Vector2(x, y), Vector2.Zero, Vector2.Zero, Vector2.Zero));
            Input(input);
        }

        /// <summary>
        /// Empties the stack and the storage, as on a first start, and opens the main menu.
        /// </summary>
        protected void Reset()
        {
            foreach (GameScreen screen in Screens.GetScreens())
                screen.ExitScreen();
            GameFixture.ClearStorage();
            GameState.PlayerManager = new PlayerManager();
            GameState.SaveState = null;
            CasinoDiceGame.LoadGameSetting();
            Screens.AddScreen(new MenuScreen(), null);
        }

        /// <summary>
        /// A saved player whose photo is one plain colour.
        /// </summary>
        protected PlayerProfile SavedPlayer(string name, Color color)
        {
            PlayerProfile player = new PlayerProfile();
            player.Name = name;
            player.Photo = new Texture2D(Fixture.Game.GraphicsDevice, 80, 80);
            player.Photo.SetData(Enumerable.Repeat(color, 80 * 80).ToArray());
            GameState.PlayerManager.SavePlayer(player);
            return player;
        }

        /// <summary>
        /// From the menu: New Game, the mode, the players seated, Play Game.
        /// </summary>
        protected void Play(bool casino, params PlayerProfile[] players)
        {
            Tap(240, 333);
            Tap(240, casino ? 533 : 433);
            foreach (PlayerProfile player in players)
                GameState.PlayerManager.AddPlayer(player);
            Tap(240, 763);
        }

        /// <summary>
        /// Taps the roll chips and waits until the spent chip has rolled away.
        /// </summary>
        protected void Roll()
        {
            Tap(250, 656);
            Frames(40);
        }

        protected static void SetDice(params int[] values)
        {
            for (int i = 0; i < values.Length; i++)
                GameState.DiceList[i].CurrentValue = values[i];
        }

        /// <summary>
        /// Taps die i of the row at the bottom.
        /// </summary>
        protected void TapDie(int i)
        {
            Tap(52 + 90 * i, 752);
        }

        /// <summary>
        /// The colour at a point of the screens as they draw now.
        /// </summary>
        protected Color Pixel(int x, int y)
        {
            GraphicsDevice device = Fixture.Game.GraphicsDevice;
            using (RenderTarget2D target = new RenderTarget2D(device, 480, 800))
            {
                device.SetRenderTarget(target);
                Screens.Draw(FrameTime);
                device.SetRenderTarget(null);
                Color[] pixel = new Color[1];
                target.GetData(0, new Rectangle(x, y, 1, 1), pixel, 0, 1);
                return pixel[0];
            }
        }

        /// <summary>
        /// How many instances of a loaded sound are playing, from MonoGame's instance pool.
        /// </summary>
        protected static int Playing(string soundKey)
        {
            SoundEffect effect = AssetHelper.Get<SoundEffect>(soundKey);
            Type pool = typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.SoundEffectInstancePool");
            FieldInfo playing = pool.GetField("_playingInstances", BindingFlags.Static | BindingFlags.NonPublic);
            FieldInfo parent = typeof(SoundEffectInstance).GetField("_effect", BindingFlags.Instance | BindingFlags.NonPublic);
            return ((List<SoundEffectInstance>)playing.GetValue(null)).Count(i => parent.GetValue(i) == effect);
        }

        protected void Back()
        {
            InputState input = new InputState();
            input.TouchState = new TouchCollection(new TouchLocation[0]);
            input.CurrentKeyboardState = new KeyboardState(Keys.Escape);
            Input(input);
        }
    }
}
