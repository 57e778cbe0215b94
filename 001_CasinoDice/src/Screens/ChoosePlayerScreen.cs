/*
 * Runs the player-selection screen around the shared GameState.PlayerManager, whose seat counts
 * set the buttons' enabled state each Update and whose slot list is drawn and hit-tested. Adding a
 * player spans two asynchronous callbacks: camera_Completed builds a profile with the photo in
 * m_NewlyAddedPlayer, then OnEndShowKeyboardInput names it, seats it if room remains, saves it and
 * clears the field. Tapping an occupied slot removes that player, the select button opens a popup
 * over this screen, and the play button swaps this screen for the gameplay screen of the current
 * mode.
 */
using System;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;
using ParticleEngine;

namespace CasinoDice.Screens
{
    /// <summary>
    /// Player-selection screen. It seats up to four players, creates new players from a photo and
    /// a typed name, and starts the game for the chosen mode.
    /// </summary>
    class ChoosePlayerScreen: GameScreen
    {
        #region Private Variables

        private CasinoDice.Helpers.Button m_AddPlayerButton;
        private CasinoDice.Helpers.Button m_SelectPlayerButton;
        private CasinoDice.Helpers.Button m_PlayGameButton;

        /// <summary>
        /// Created and subscribed once in the constructor, so every Show reuses the same task and
        /// the same Completed handler.
        /// </summary>
        private CameraCaptureTask camera;

        private ParticleSystem m_PS;

        /// <summary>
        /// Carries the half-built profile from the camera callback to the keyboard callback and is
        /// null between additions.
        /// </summary>
        private CasinoDice.Player.PlayerProfile m_NewlyAddedPlayer;

        #endregion

        #region Constructor

        public ChoosePlayerScreen()
        {
            camera = new CameraCaptureTask();
            camera.Completed += new EventHandler<PhotoResult>(camera_Completed);

            // Only taps are enabled, and HandleInput acts only on Tap gestures.
            this.EnabledGestures = GestureType.Tap;

            InitializeAddPlayersButton();
            InitializeSelectPlayerButton();
            InitializePlayGameButton();

            InitializeDiceParticles();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initialize our dice background particles
        /// </summary>
        private void InitializeDiceParticles()
        {
            // Dice particles start at (240, 600) and stay white because birth and death colours
            // match. Their size shrinks from 0.2 to 0.1 and their angle is spread between 1 and
            // 360.
            m_PS = new ParticleSystem();
            m_PS.Active = true;
            m_PS.BirthColor = Color.White.ToVector4();
            m_PS.BirthRate = 20;
            m_PS.BirthSize = 0.2f;
            m_PS.BlendMode = BlendState.AlphaBlend;
            m_PS.DeathColor = Color.White.ToVector4();
            m_PS.DeathSize = 0.1f;

            m_PS.Emitter = new Emitter(CasinoDice.Helpers.AssetHelper.Get<Texture2D>("DiceRed6"));
            m_PS.Emitter.Velocity = new Vector2(50.0f, 0.0f);
            m_PS.VelocityMaximum = new Vector2(50.0f, 0.0f);
            m_PS.VelocityMinimum = new Vector2(20.0f, 0.0f);
            m_PS.Emitter.MaximumParticleAngle = 360.0f;
            m_PS.Emitter.MinimumParticleAngle = 1.0f;
            m_PS.Emitter.Position = new Vector2(240.0f, 600.0f);

            m_PS.Initialize();
        }


        /// <summary>
        /// Initialize the Play Game Button
        /// </summary>
        private void InitializePlayGameButton()
        {
            // The buttons sit at y 260 (add), 340 (select) and 730 (play). Draw centres each label
            // 33 below its button's top, at 293, 373 and 763.
            m_PlayGameButton = new CasinoDice.Helpers.Button(CasinoDice.Helpers.AssetHelper.Get<Texture2D>("EmptyGameButton"), new Vector2(20.0f, 730.0f));
            m_PlayGameButton.DisabledTexture = CasinoDice.Helpers.AssetHelper.Get<Texture2D>("DisabledEmptyGameButton");
            m_PlayGameButton.ClickedEvent += new Helpers.Button.Clicked(m_PlayGameButton_ClickedEvent);
        }


        /// <summary>
        /// Event handler for PlayGameButton Being clicked
        /// </summary>
        /// <param name="button"></param>
        /// <param name="e"></param>
        private void m_PlayGameButton_ClickedEvent(CasinoDice.Helpers.Button button, EventArgs e)
        {
            // The screen exits before its replacement is added. ClassicGame gets
            // ClassicGameplayScreen and every other mode falls through to CasinoGameplayScreen.
            this.ExitScreen();
            if (GameState.GameMode == GameMode.ClassicGame)
            {
                ScreenManager.AddScreen(new ClassicGameplayScreen(false), null);
                return;
            }
            ScreenManager.AddScreen(new CasinoGameplayScreen(false), null);
        }


        /// <summary>
        /// Initialize the Select Player Button
        /// </summary>
        private void InitializeSelectPlayerButton()
        {
            m_SelectPlayerButton = new CasinoDice.Helpers.Button(CasinoDice.Helpers.AssetHelper.Get<Texture2D>("EmptyGameButton"), new Vector2(20.0f, 340.0f));
            m_SelectPlayerButton.DisabledTexture = CasinoDice.Helpers.AssetHelper.Get<Texture2D>("DisabledEmptyGameButton");
            m_SelectPlayerButton.ClickedEvent += new Helpers.Button.Clicked(m_SelectPlayerButton_ClickedEvent);
        }


        /// <summary>
        /// Event handler for the select player button being clicked
        /// </summary>
        /// <param name="button"></param>
        /// <param name="e"></param>
        private void m_SelectPlayerButton_ClickedEvent(CasinoDice.Helpers.Button button, EventArgs e)
        {
            // The popup is added without exiting this screen, so the selection screen stays
            // underneath it.
            ScreenManager.AddScreen(new ChooseExistingPopup(), null);
        }

        /// <summary>
        /// Initialize the Add Player Button
        /// </summary>
        private void InitializeAddPlayersButton()
        {
            m_AddPlayerButton = new CasinoDice.Helpers.Button(CasinoDice.Helpers.AssetHelper.Get<Texture2D>("EmptyGameButton"), new Vector2(20.0f, 260.0f));
            m_AddPlayerButton.DisabledTexture = CasinoDice.Helpers.AssetHelper.Get<Texture2D>("DisabledEmptyGameButton");
            m_AddPlayerButton.ClickedEvent += new Helpers.Button.Clicked(m_AddPlayerButton_ClickedEvent);
        }


        /// <summary>
        /// Event handler for the add players button being clicked
        /// </summary>
        /// <param name="button"></param>
        /// <param name="e"></param>
        private void m_AddPlayerButton_ClickedEvent(CasinoDice.Helpers.Button button, EventArgs e) { camera.Show(); }
        
        // Event handler for the camera picture having been snapped
        void camera_Completed(object sender, PhotoResult e)
        {
            // Any result other than OK, such as a cancelled capture, ends the flow here: no
            // profile is made and no keyboard is shown.
            if (e.TaskResult == TaskResult.OK)
            {
                m_NewlyAddedPlayer = new CasinoDice.Player.PlayerProfile();
                // The photo is decoded straight to 80 by 80 with zoom on, matching the size of
                // PlayerSlot.Rectangle.
                m_NewlyAddedPlayer.Photo = Texture2D.FromStream(this.ScreenManager.GraphicsDevice, e.ChosenPhoto, 80, 80, true);
                // The stream is closed once the texture has been built from it, because nothing
                // reads it afterward.
                e.ChosenPhoto.Close();

                // The keyboard opens asynchronously with empty default text, and
                // OnEndShowKeyboardInput continues the flow with m_NewlyAddedPlayer.
                Guide.BeginShowKeyboardInput(PlayerIndex.One, "Create Player", "Please enter the player name", "", OnEndShowKeyboardInput, null);
            }
        }

        // Event handler for keyboard input callback
        void OnEndShowKeyboardInput(IAsyncResult result)
        {
            if (result.IsCompleted)
            {
                String name = Guide.EndShowKeyboardInput(result);

                // A null result or one made only of whitespace becomes "Nameless"; for example, "
                // " trims to length 0. Names that pass are stored untrimmed.
                if (name == null || name.Trim().Length == 0)
                    name = "Nameless";

                m_NewlyAddedPlayer.Name = name;

                // The player takes a seat only while fewer than four are seated (PlayerCount is the
                // highest seated index). It is saved either way, so it can be picked later as an
                // existing player.
                if (GameState.PlayerManager.PlayerCount < 3)
                    GameState.PlayerManager.AddPlayer(m_NewlyAddedPlayer);

                // Saving runs whether or not a seat was taken, so with four seated the new player
                // exists only in the saved list.
                GameState.PlayerManager.SavePlayer(m_NewlyAddedPlayer);

                // Cleared so that the next capture starts with a new profile.
                m_NewlyAddedPlayer = null;
            }
        }

        #endregion

        #region Update & Draw

        public override void HandleInput(GameTime gameTime, InputState input)
        {
            // The buttons take their input before the slot taps below are checked.
            m_AddPlayerButton.HandleInput(input);
            m_SelectPlayerButton.HandleInput(input);
            m_PlayGameButton.HandleInput(input);

            foreach (GestureSample gesture in input.Gestures)
            {
                // A 10 by 10 box with its top-left at the touch point. A tap at (95, 95) still
                // reaches a slot at (90, 90), whose box spans 90 to 170.
                Rectangle TouchRectangle = new Rectangle((int)gesture.Position.X, (int)gesture.Position.Y, 10, 10);

                if (gesture.GestureType == GestureType.Tap)
                {
                    // The loop stops at the first match, so one tap removes at most one player.
                    for (int i = 0; i <= GameState.PlayerManager.PlayerSlotList.Count - 1; i++)
                    {
                        // Empty slots are skipped, so tapping a free seat does nothing.
                        if (GameState.PlayerManager.PlayerSlotList[i].PlayerProfile != null && TouchRectangle.Intersects(GameState.PlayerManager.PlayerSlotList[i].Rectangle))
                        {
                            GameState.PlayerManager.RemovePlayer(GameState.PlayerManager.PlayerSlotList[i].PlayerProfile.ID);

                            break;
                        }
                    }
                }
            }

            // Back opens the main menu and exits this screen.
            if (input.IsPauseGame(null))
            {
                ScreenManager.AddScreen(new MenuScreen(), null);
                this.ExitScreen();
            }

            base.HandleInput(gameTime, input);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The particles advance every frame, whether or not this screen has focus.
            m_PS.Update(gameTime);

            // Once four players are seated, both the add and the select actions are turned off.
            if (GameState.PlayerManager.PlayerCount >= 3)
            {
                m_SelectPlayerButton.Enabled = false;
                m_AddPlayerButton.Enabled = false;
            }
            else
            {
                m_SelectPlayerButton.Enabled = true;
                m_AddPlayerButton.Enabled = true;
            }
            // With 12 or more saved players the add button is disabled. Because this check runs
            // after the seat check, it sets the add button's final state for the frame.
            if (GameState.PlayerManager.TotalPlayerCount >= 12)
            {
                m_AddPlayerButton.Enabled = false;
            }
            else
            {
                m_AddPlayerButton.Enabled = true;
            }

            // By the meaning of PlayerCount given above, -1 means no one is seated, so play is
            // enabled once at least one player is seated.
            if (GameState.PlayerManager.PlayerCount < 0)
                m_PlayGameButton.Enabled = false;
            else
                m_PlayGameButton.Enabled = true;

            // The buttons update after their Enabled flags are set, so each one works with this
            // frame's state.
            m_AddPlayerButton.Update(gameTime);
            m_SelectPlayerButton.Update(gameTime);
            m_PlayGameButton.Update(gameTime);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(Color.Black);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            // Slots are drawn first so the particles, buttons and labels draw over them.
            foreach (CasinoDice.Objects.PlayerSlot slot in GameState.PlayerManager.PlayerSlotList)
            {
                slot.Draw(spriteBatch);
            }

            // Ending the batch here and beginning a new one after the particle draw hands m_PS a
            // batch that is not open.
            spriteBatch.End();

            m_PS.Draw(gameTime, spriteBatch);

            spriteBatch.Begin();
            
            m_AddPlayerButton.Draw(spriteBatch);
            // Using half the measured size as the origin centres the text on (240, 293). The same
            // approach is repeated for the other two labels.
            Vector2 size = CasinoDice.Helpers.AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Add New Player");
            spriteBatch.DrawString
            (
                CasinoDice.Helpers.AssetHelper.Get<SpriteFont>("GameMenuFont"),
                "Add New Player",
                new Vector2(240.0f, 293.0f),
                Color.Gold,
                0.0f,
                new Vector2(size.X / 2.0f, size.Y / 2.0f),
                1.0f,
                SpriteEffects.None,
                0.0f
            );
            m_SelectPlayerButton.Draw(spriteBatch);
            size = CasinoDice.Helpers.AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Existing Player");
            spriteBatch.DrawString(
                CasinoDice.Helpers.AssetHelper.Get<SpriteFont>("GameMenuFont"),
                "Existing Player",
                new Vector2(240.0f, 373.0f),
                Color.Gold,
                0.0f,
                new Vector2(size.X / 2.0f, size.Y / 2.0f),
                1.0f,
                SpriteEffects.None,
                0.0f
            );
            m_PlayGameButton.Draw(spriteBatch);
            size = CasinoDice.Helpers.AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Play Game");
            spriteBatch.DrawString(
                CasinoDice.Helpers.AssetHelper.Get<SpriteFont>("GameMenuFont"),
                "Play Game",
                new Vector2(240.0f, 763.0f),
                Color.Gold,
                0.0f,
                new Vector2(size.X / 2.0f, size.Y / 2.0f),
                1.0f,
                SpriteEffects.None,
                0.0f
            );

            spriteBatch.End();

            // Runs after the second batch ends, so the base draw happens outside this screen's
            // batches.
            base.Draw(gameTime);
        }

        #endregion
    }
}
