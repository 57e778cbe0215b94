using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using CasinoDice.Helpers;
using GameStateManagement;
using CasinoDice.Extensions;

namespace CasinoDice.Screens
{
    /// <summary>
    /// A <see cref="GameScreen">GameScreen</see> that pauses the game
    /// </summary>
    public class PauseScreen : GameScreen
    {
        //Variables
        #region Private Variables
        Button m_ResumeGameButton, m_ExitGameButton;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructs the <see cref="PauseScreen">PauseScreen</see>
        /// </summary>
        public PauseScreen()
        {
            // As a popup, it is drawn over the gameplay screen without clearing it, so the paused
            // game stays visible under the overlay.
            IsPopup = true;

            //Resume Game button
            m_ResumeGameButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"), new Vector2(20, 190));
            m_ResumeGameButton.DisabledTexture = AssetHelper.Get<Texture2D>("DisabledEmptyGameButton");
            m_ResumeGameButton.ClickedEvent += new Button.Clicked(m_ResumeGameButton_ClickedEvent);

            //Exit Game button
            m_ExitGameButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"), new Vector2(20, 290));
            m_ExitGameButton.DisabledTexture = AssetHelper.Get<Texture2D>("DisabledEmptyGameButton");
            m_ExitGameButton.ClickedEvent += new Button.Clicked(m_ExitGameButton_ClickedEvent);
        }
        #endregion

        #region Button Events
        /// <summary>
        /// Occurs when the Exit Game button is clicked
        /// </summary>
        /// <param name="button"> <see cref="Button">Button</see> that was clicked </param>
        /// <param name="e"> <see cref="EventArgs">EventArgs</see> containing event data </param>
        void m_ExitGameButton_ClickedEvent(Button button, EventArgs e)
        {
            // The game is saved here, before the screens are torn down.
            ExitScreen();
            CasinoDiceGame.SaveGame();
            // The first screen in the manager's list sits under this popup; exiting it ends the
            // paused game.
            ScreenManager.GetScreens()[0].ExitScreen();
            // A new menu is added because the screens underneath are being removed.
            ScreenManager.AddScreen(new MenuScreen(), null);
        }

        /// <summary>
        /// Occurs when the Resume Game button is clicked
        /// </summary>
        /// <param name="button"> <see cref="Button">Button</see> that was clicked </param>
        /// <param name="e"> <see cref="EventArgs">EventArgs</see> containing event data </param>
        void m_ResumeGameButton_ClickedEvent(Button button, EventArgs e)
        {
            // Resuming only removes the popup, so the screen underneath carries on from where it
            // stopped.
            ExitScreen();
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Handles any user input on the screen. Overrided from <see cref="GameScreen">GameScreen</see>
        /// </summary>
        /// <param name="gameTime"> Snapshot of the current game time values </param>
        /// <param name="input"> <see cref="InputState">InputState</see> object to handle input from the player. </param>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            //Handle the input for the buttons
            m_ResumeGameButton.HandleInput(input);
            m_ExitGameButton.HandleInput(input);

            // Back acts the same as Resume.
            if (input.IsPauseGame(null))
                ExitScreen();

            base.HandleInput(gameTime, input);
        }

        /// <summary>
        /// Updates the buttons. Overrided from <see cref="GameScreen">GameScreen</see>
        /// </summary>
        /// <param name="gameTime"> Snapshot of the current game time values </param>
        /// <param name="otherScreenHasFocus"> Boolean signifying if another screen has focus</param>
        /// <param name="coveredByOtherScreen"> Boolean signifying if the screen is covered by another screen</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            //Update the buttons
            m_ResumeGameButton.Update(gameTime);
            m_ExitGameButton.Update(gameTime);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Draws the objects on the screen. Overrided from <see cref="GameScreen">GameScreen</see>
        /// </summary>
        /// <param name="gameTime"> Snapshot of the current game time values </param>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = ScreenManager.SpriteBatch;
            sb.Begin();

            //Draw the black overlay
            sb.Draw(AssetHelper.Get<Texture2D>("BlackOverlay"), new Rectangle(0, 0, 480, 800), Color.White);

            //Draw the Exit button
            m_ExitGameButton.Draw(sb);
            Vector2 size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Exit");
            // The text sits at 33 pixels below each button's top (290 and 190), centred on x 240.
            sb.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Exit", new Vector2(240, 323), Color.Yellow, 0, new Vector2(size.X / 2, size.Y / 2), 1f, SpriteEffects.None, 0);

            //Draw the Resume button
            m_ResumeGameButton.Draw(sb);
            size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Resume Game");
            sb.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Resume Game", new Vector2(240, 223), Color.Yellow, 0, new Vector2(size.X / 2, size.Y / 2), 1f, SpriteEffects.None, 0);

            sb.End();
            base.Draw(gameTime);
        }
        #endregion
    }
}
