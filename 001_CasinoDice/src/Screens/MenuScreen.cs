/*
 * Builds the main menu: the constructor loads the saved game, then creates six buttons in a
 * column, each wired to its own click handler. Most handlers call ExitScreen and add the next
 * screen (game choice, resumed casino or classic gameplay, stats, options or other games), while
 * Exit and the pause input close the game. Each frame HandleInput, Update and Draw forward to
 * every button in the same order. Update disables Resume Game when there is no saved state, and
 * Draw paints the logo followed by each button with a centred yellow label.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;


using CasinoDice.Helpers;
using CasinoDice.Player;
namespace CasinoDice.Screens
{
    public class MenuScreen : GameScreen
    {
        /// <summary>
        /// Each of these is created in the constructor and must also appear in HandleInput, Update
        /// and Draw below; a button left out of one of those would not respond, animate or appear.
        /// </summary>
        Button m_NewGameButton;
        Button m_ResumeGameButton;
        Button m_PlayerStatsButton;
        Button m_SettingsButton;
        Button m_OtherGamesButton;
        Button m_ExitButton;

        public MenuScreen()
            : base()
        {
            // Runs once per MenuScreen instance, so every new menu, such as the one StatsScreen
            // adds on pause, reloads the saved game before any button is built.
            CasinoDiceGame.LoadSavedGame();

            InitializeNewGameButton();
            InitializeResumeGameButton();
            InitializePlayerStatsButton();
            InitializeSettingsButton();
            InitializeOtherGamesButton();
            InitializeExitButton();

        }

        void InitializeResumeGameButton()
        {
            // Button Y positions step by 80 from 300 (New Game) to 700 (Exit); Draw centres each
            // label 33 px below its button's Y, so moving a button means moving its label in Draw
            // as well.
            m_ResumeGameButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"),
                new Vector2(20, 380));
            // Only this button gets a disabled texture, matching Update, the only place on this
            // screen that disables a button.
            m_ResumeGameButton.DisabledTexture = AssetHelper.Get<Texture2D>("DisabledEmptyGameButton");
            m_ResumeGameButton.ClickedEvent += new Button.Clicked(m_ResumeGameButton_ClickedEvent);
        }

        void m_ResumeGameButton_ClickedEvent(Button button, EventArgs e)
        {
            ExitScreen();
            // Reads CasinoMode from the saved state, so this handler needs GameState.SaveState to
            // be non-null; both branches pass true to their gameplay screen and differ only in
            // which screen they add.
            if (GameState.SaveState.CasinoMode)
            {
                ScreenManager.AddScreen(new CasinoGameplayScreen(true), null);
            }
            else
            {
                ScreenManager.AddScreen(new ClassicGameplayScreen(true), null);
            }

        }

        void InitializeExitButton()
        {
            m_ExitButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"),
                new Vector2(20, 700));
            m_ExitButton.ClickedEvent += new Button.Clicked(m_ExitButton_ClickedEvent);
        }

        void m_ExitButton_ClickedEvent(Button button, EventArgs e)
        {
            // Closes the whole game rather than returning to another screen.
            ScreenManager.Game.Exit();
        }

        void InitializeOtherGamesButton()
        {
            m_OtherGamesButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"),
                new Vector2(20, 620));
            m_OtherGamesButton.ClickedEvent += new Button.Clicked(m_OtherGamesButton_ClickedEvent);
        }

        void m_OtherGamesButton_ClickedEvent(Button button, EventArgs e)
        {
            // Passing null as the controlling player lets input from any player drive the new
            // screen, as in every AddScreen call here.
            ScreenManager.AddScreen(new OtherGamesScreen(), null);
            ExitScreen();
        }

        /// <summary>
        /// Sets up the button labelled Settings, which opens OptionsScreen.
        /// </summary>
        void InitializeSettingsButton()
        {
            m_SettingsButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"),
                new Vector2(20, 540));
            m_SettingsButton.ClickedEvent += new Button.Clicked(m_SettingsButton_ClickedEvent);
        }

        void m_SettingsButton_ClickedEvent(Button button, EventArgs e)
        {
            ExitScreen();
            ScreenManager.AddScreen(new OptionsScreen(), null);
        }

        void InitializePlayerStatsButton()
        {
            m_PlayerStatsButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"),
                new Vector2(20, 460));
            m_PlayerStatsButton.ClickedEvent += new Button.Clicked(m_PlayerStatsButton_ClickedEvent);
        }

        void m_PlayerStatsButton_ClickedEvent(Button button, EventArgs e)
        {
            ExitScreen();
            ScreenManager.AddScreen(new StatsScreen(), null);
        }

        void InitializeNewGameButton()
        {
            m_NewGameButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"),
                new Vector2(20, 300));
            m_NewGameButton.ClickedEvent += new Button.Clicked(m_NewGameButton_ClickedEvent);
        }

        void m_NewGameButton_ClickedEvent(Button button, EventArgs e)
        {
            ScreenManager.AddScreen(new ChooseGameScreen(), null);
            ExitScreen();
        }

        public override void HandleInput(GameTime gameTime, InputState input)
        {
            m_NewGameButton.HandleInput(input);
            m_ResumeGameButton.HandleInput(input);
            m_PlayerStatsButton.HandleInput(input);
            m_SettingsButton.HandleInput(input);
            m_OtherGamesButton.HandleInput(input);
            m_ExitButton.HandleInput(input);
            // On the menu the pause/back input ends the game, the same as the Exit button.
            if (input.IsPauseGame(null))
            {
                ScreenManager.Game.Exit();
            }
            base.HandleInput(gameTime, input);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Nothing on this screen sets Enabled back to true, so once disabled, Resume Game
            // stays disabled for this MenuScreen instance.
            if (GameState.SaveState == null)
            {
                m_ResumeGameButton.Enabled = false;

            }

            m_NewGameButton.Update(gameTime);
            m_ResumeGameButton.Update(gameTime);
            m_PlayerStatsButton.Update(gameTime);
            m_SettingsButton.Update(gameTime);
            m_OtherGamesButton.Update(gameTime);
            m_ExitButton.Update(gameTime);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Clears to black every frame, then draws the logo at the top-left before the buttons
            // so the buttons and labels land on top of it.
            ScreenManager.GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            spriteBatch.Draw(AssetHelper.Get<Texture2D>("Logo"), Vector2.Zero, Color.White);
            m_NewGameButton.Draw(spriteBatch);
            Vector2 size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("New Game");
            // The origin is half the measured text size, so the label's centre lands on (240, 333)
            // whatever its length; New Game's button is at Y 300 and its label centre is 33 px
            // lower.
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"),
                "New Game", new Vector2(240, 333), Color.Yellow,
                0, new Vector2(size.X / 2f, size.Y / 2f), 1f, SpriteEffects.None, 0);
            m_ResumeGameButton.Draw(spriteBatch);
            size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Resume Game");
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Resume Game",
                new Vector2(240, 413), Color.Yellow,
                0, new Vector2(size.X / 2f, size.Y / 2f), 1f, SpriteEffects.None, 0);
            m_PlayerStatsButton.Draw(spriteBatch);
            size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Classic Player Stats");
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Classic Player Stats",
                new Vector2(240, 493), Color.Yellow,
                0, new Vector2(size.X / 2f, size.Y / 2f), 1f, SpriteEffects.None, 0);

            m_SettingsButton.Draw(spriteBatch);
            size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Settings");
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Settings",
                new Vector2(240, 573), Color.Yellow,
                0, new Vector2(size.X / 2f, size.Y / 2f), 1f, SpriteEffects.None, 0);
            m_OtherGamesButton.Draw(spriteBatch);
            size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Other Games");
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Other Games",
                new Vector2(240, 653), Color.Yellow,
                0, new Vector2(size.X / 2f, size.Y / 2f), 1f, SpriteEffects.None, 0);
            m_ExitButton.Draw(spriteBatch);
            size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Exit");
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Exit",
                new Vector2(240, 733), Color.Yellow, 0, new Vector2(size.X / 2f, size.Y / 2f), 1f, SpriteEffects.None, 0);

            spriteBatch.End();
            base.Draw(gameTime);
        }


    }
}
