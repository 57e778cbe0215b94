using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using CasinoDice.Helpers;
using GameStateManagement;

namespace CasinoDice.Screens
{
    /// <summary>
    /// A screen to choose the game, Classic or Casino
    /// </summary>
    class ChooseGameScreen : GameScreen
    {
        //Variables
        #region Protected Variables
        Button m_ClassicGameButton, m_CasinoGameButton;
        #endregion

        /// <summary>
        /// Constructs our new <see cref="ChooseGameScreen">ChooseGameScreen</see>
        /// </summary>
        public ChooseGameScreen()
        {
            //Initiliaze the buttons
            InitializeButtons();
        }

        #region Initialization
        /// <summary>
        /// Initializes all of the buttons on the screen
        /// </summary>
        private void InitializeButtons()
        {
            //Classic Game Button
            m_ClassicGameButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"), new Vector2(20, 400));
            // Both buttons share one texture and differ only in position, 100 pixels apart
            // vertically.
            m_ClassicGameButton.ClickedEvent += new Button.Clicked(m_ClassicGameButton_ClickedEvent);

            //Casino Game Button
            m_CasinoGameButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"), new Vector2(20, 500));
            m_CasinoGameButton.ClickedEvent += new Button.Clicked(m_CasinoGameButton_ClickedEvent);
        }
        #endregion

        #region ButtonEvents
        /// <summary>
        /// Occurs when the Casino Game button is clicked
        /// </summary>
        /// <param name="button"> <see cref="Button">Button</see> that was clicked </param>
        /// <param name="e"> <see cref="EventArgs">EventArgs</see> containing event data </param>
        private void m_CasinoGameButton_ClickedEvent(Button button, EventArgs e)
        {
            //Sets the game state, then exits the current screen and moves on to the choose player screen
            GameState.GameMode = GameMode.CasinoGame;
            // The mode is set before the player screen is created, so later screens can read
            // GameState.GameMode to know which game to start.
            ExitScreen();
            // This screen exits before the next one is added, so it does not stay on the stack.
            ScreenManager.AddScreen(new ChoosePlayerScreen(), null);
        }

        /// <summary>
        /// Occurs when the Classic Game button is clicked
        /// </summary>
        /// <param name="button"> <see cref="Button">Button</see> that was clicked </param>
        /// <param name="e"> <see cref="EventArgs">EventArgs</see> containing event data </param>
        private void m_ClassicGameButton_ClickedEvent(Button button, EventArgs e)
        {
            //Sets the game state, then exits the current screen and moves on to the choose player screen
            GameState.GameMode = GameMode.ClassicGame;
            ExitScreen();
            ScreenManager.AddScreen(new ChoosePlayerScreen(), null);
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Draws the objects on the XNA screen. Overrided from <see cref="GameScreen">GameScreen</see>
        /// </summary>
        /// <param name="gameTime"> Snapshot of the current game time values </param>
        public override void Draw(GameTime gameTime)
        {
            //Clear the graphics device
            ScreenManager.GraphicsDevice.Clear(Color.Black);

            //Spritebatch to add the textures to the screen
            SpriteBatch sb = ScreenManager.SpriteBatch;
            sb.Begin();

            //Draw the logo
            sb.Draw(AssetHelper.Get<Texture2D>("Logo"), Vector2.Zero, Color.White);

            //Draw the classic game button
            m_ClassicGameButton.Draw(sb);
            // The label is measured so that its centre can be used as the draw origin, which
            // centres the text on the given point.
            Vector2 size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Classic Game");
            // The point 240 is half of the 480-pixel width used elsewhere, and 433 is 33 pixels
            // below the button's top at 400, so the label sits over the button.
            sb.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Classic Game", new Vector2(240, 433), Color.Gold, 0f, new Vector2(size.X / 2, size.Y / 2), 1f, SpriteEffects.None, 0);

            //Draw the casino game button
            m_CasinoGameButton.Draw(sb);
            size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Casino Game");
            // Same layout as above, 100 pixels lower to match the casino button at 500.
            sb.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Casino Game", new Vector2(240, 533), Color.Gold, 0f, new Vector2(size.X / 2, size.Y / 2), 1f, SpriteEffects.None, 0);

            //End the spritebatch and draw the base
            sb.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Updates the buttons on the screen. Overrided from <see cref="GameScreen">GameScreen</see>
        /// </summary>
        /// <param name="gameTime"> Snapshot of the current game time values </param>
        /// <param name="otherScreenHasFocus"> Boolean signifying if another screen has focus</param>
        /// <param name="coveredByOtherScreen"> Boolean signifying if the screen is covered by another screen</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            //Update the buttons
            m_ClassicGameButton.Update(gameTime);
            m_CasinoGameButton.Update(gameTime);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Handles any user input on the screen. Overrided from <see cref="GameScreen">GameScreen</see>
        /// </summary>
        /// <param name="gameTime"> Snapshot of the current game time values </param>
        /// <param name="input"> <see cref="InputState">InputState</see> object to handle input from the player. </param>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            //Handle the input of the buttons
            m_ClassicGameButton.HandleInput(input);
            // Button input is handled before the back check, so a tap and a back press in the same
            // frame both take effect.
            m_CasinoGameButton.HandleInput(input);

            //If escape or the back button is pressed, goes back to the main menu
            if (input.IsPauseGame(null))
            {
                // Back replaces this screen with a new menu screen instead of revealing a screen
                // underneath.
                ExitScreen();
                ScreenManager.AddScreen(new MenuScreen(), null);
            }

            base.HandleInput(gameTime, input);
        }
        #endregion
    }
}
