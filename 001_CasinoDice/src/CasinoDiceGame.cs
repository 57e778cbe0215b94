using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;

using CasinoDice.Helpers;
using CasinoDice.Objects;
using CasinoDice.Screens;

namespace CasinoDice
{
    /// <summary>
    /// The game: loads the content one step a frame, then hands over to the screens. Saves the
    /// game in progress and the settings in isolated storage.
    /// </summary>
    public class CasinoDiceGame : Game
    {
        #region Private Variables
        /// <summary>
        /// No file name may start with "Player": PlayerManager counts those as saved profiles.
        /// </summary>
        const string SaveGameFileName = "SavedGame.xml";
        const string SettingsFileName = "GameSettings.xml";

        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        #endregion

        #region Initialization
        public CasinoDiceGame()
        {
            // The phone's portrait screen, at its 30 frames a second.
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 800;
            Content.RootDirectory = "Content";
            TargetElapsedTime = TimeSpan.FromTicks(333333);
            IsMouseVisible = true;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
            Services.AddService(typeof(IScreenFactory), new ScreenFactory());
        }

        protected override void LoadContent()
        {
            // Player photos are decoded with this device.
            GameState.GraphicsDevice = GraphicsDevice;

            LoadGameSetting();

            // The ad SDK's test ids, since the real ones are not known.
            AdHelper.InitializeAds(this, "test_client", "Image480_80", "0");

            base.LoadContent();
        }
        #endregion

        #region Update and Draw
        protected override void Update(GameTime gameTime)
        {
            // One load step a frame, so the loading count is redrawn between steps.
            if (!AssetHelper.Loaded)
            {
                AssetHelper.LoadOne(this);
                if (AssetHelper.Loaded)
                {
                    LoadSavedGame();
                    if (!screenManager.Activate(false))
                        screenManager.AddScreen(new MenuScreen(), null);
                }
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // The first step loads the fonts, so the count shows from then on.
            if (!AssetHelper.Loaded && AssetHelper.PercentLoaded > 0)
            {
                screenManager.SpriteBatch.Begin();
                screenManager.SpriteBatch.DrawString(AssetHelper.Get<SpriteFont>("MainFont"),
                    "Loading " + AssetHelper.PercentLoaded + "%", new Vector2(160, 380), Color.Yellow);
                screenManager.SpriteBatch.End();
            }

            base.Draw(gameTime);
        }

        /// <summary>
        /// A game in progress is saved first, so the gameplay screen the next start rebuilds
        /// resumes this very game; then the screens on the stack are recorded. Closed anywhere
        /// else, nothing is recorded: the other screens depend on what is in memory.
        /// </summary>
        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            foreach (GameScreen screen in screenManager.GetScreens())
            {
                if (screen is ClassicGameplayScreen || screen is CasinoGameplayScreen)
                {
                    SaveGame();
                    screenManager.Deactivate();
                    break;
                }
            }

            base.OnExiting(sender, args);
        }
        #endregion

        #region Saved Game
        /// <summary>
        /// Sets GameState.SaveState to the saved game, or null when there is none.
        /// </summary>
        public static void LoadSavedGame()
        {
            GameState.SaveState = (SaveState)Read(SaveGameFileName, typeof(SaveState));
        }

        /// <summary>
        /// Writes the game in progress from GameState and keeps it in GameState.SaveState.
        /// </summary>
        public static void SaveGame()
        {
            SaveState saveState = new SaveState();
            saveState.CurrentPlayer = GameState.CurrentPlayer;
            saveState.CasinoMode = GameState.GameMode == GameMode.CasinoGame;
            saveState.CurrentRollState = GameState.CurrentRollState;
            saveState.MovingToNextPlayer = GameState.MovingToNextPlayer;

            saveState.DiceValueList = new List<SaveDice>();
            foreach (Dice dice in GameState.DiceList)
            {
                SaveDice saveDice = new SaveDice();
                saveDice.CurrentValue = dice.CurrentValue;
                saveDice.Held = dice.Held;
                saveState.DiceValueList.Add(saveDice);
            }

            saveState.PlayerIDs = new List<string>();
            saveState.PlayerScores = new List<PlayerScore>();
            for (int i = 0; GameState.PlayerManager.GetPlayer(i) != null; i++)
            {
                saveState.PlayerIDs.Add(GameState.PlayerManager.GetPlayer(i).ID);
                saveState.PlayerScores.Add(ToPlayerScore(GameState.m_ScoreBoardList[i]));
            }

            Write(SaveGameFileName, typeof(SaveState), saveState);
            GameState.SaveState = saveState;
        }

        static PlayerScore ToPlayerScore(ScoreBoard board)
        {
            PlayerScore score = new PlayerScore();
            score.One = board.One;
            score.OneTaken = board.OneTaken;
            score.Two = board.Two;
            score.TwoTaken = board.TwoTaken;
            score.Three = board.Three;
            score.ThreeTaken = board.ThreeTaken;
            score.Four = board.Four;
            score.FourTaken = board.FourTaken;
            score.Five = board.Five;
            score.FiveTaken = board.FiveTaken;
            score.Six = board.Six;
            score.SixTaken = board.SixTaken;
            score.ThreeOfAKind = board.ThreeOfAKind;
            score.ThreeOfAKindTaken = board.ThreeOfAKindTaken;
            score.FourOfAKind = board.FourOfAKind;
            score.FourOfAKindTaken = board.FourOfAKindTaken;
            score.FullHouse = board.FullHouse;
            score.FullHouseTaken = board.FullHouseTaken;
            score.Straight = board.Straight;
            score.StraightTaken = board.StraightTaken;
            score.SmallStraight = board.SmallStraight;
            score.SmallStraightTaken = board.SmallStraightTaken;
            score.LargeStraight = board.LargeStraight;
            score.LargeStraightTaken = board.LargeStraightTaken;
            score.Chance = board.Chance;
            score.ChanceTaken = board.ChanceTaken;
            score.Dice = board.Dice;
            score.DiceTaken = board.DiceTaken;
            score.DiceBonus = board.DiceBonus;
            score.UpperBonus = board.UpperSectionBonus;
            return score;
        }

        public static void DeleteSavedGame()
        {
            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isolatedStorage.FileExists(SaveGameFileName))
                    isolatedStorage.DeleteFile(SaveGameFileName);
            }
        }
        #endregion

        #region Settings
        public static void SaveGameSetting()
        {
            Write(SettingsFileName, typeof(GameSettings), GameState.GameSettings);
        }

        /// <summary>
        /// Sets GameState.GameSettings to the saved settings, or else to sound on and the die
        /// colours Dice falls back to.
        /// </summary>
        public static void LoadGameSetting()
        {
            GameState.GameSettings = (GameSettings)Read(SettingsFileName, typeof(GameSettings));
            if (GameState.GameSettings == null)
            {
                GameState.GameSettings = new GameSettings();
                GameState.GameSettings.SoundOn = true;
                GameState.GameSettings.DieColor = Color.BlueViolet;
                GameState.GameSettings.DieHeldColor = Color.White;
            }
        }
        #endregion

        /// <summary>
        /// The object stored in the file, or null when there is no such file.
        /// </summary>
        static object Read(string fileName, Type type)
        {
            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isolatedStorage.FileExists(fileName))
                    return null;
                using (IsolatedStorageFileStream stream = isolatedStorage.OpenFile(fileName, FileMode.Open))
                {
                    XmlSerializer serializer = new XmlSerializer(type);
                    return serializer.Deserialize(stream);
                }
            }
        }

        static void Write(string fileName, Type type, object value)
        {
            using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForApplication())
            using (IsolatedStorageFileStream stream = isolatedStorage.CreateFile(fileName))
            {
                XmlSerializer serializer = new XmlSerializer(type);
                serializer.Serialize(stream, value);
            }
        }
    }
}
