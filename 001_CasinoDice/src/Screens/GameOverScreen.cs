using System;
using System.Collections.Generic;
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
    /// A screen to display the player's(s') scores after the game ends 
    /// </summary>
    public class GameOverScreen : GameScreen
    {
        //Variables
        #region Private Variables
        Dictionary<int, int> m_SortOrder;
        Button m_PlayAgainButton;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructs a new <see cref="GameOverScreen">GameOverScreen</see>
        /// </summary>
        public GameOverScreen()
        {
            //Creates a new dictionary, adds the players and sorts them in decending order
            m_SortOrder = new Dictionary<int, int>();

            // All four slots are always added. An empty slot scores 0, which lets the ranking run
            // without checking the player count.
            if (GameState.PlayerManager.GetPlayer(0) != null)
                m_SortOrder.Add(0, GameState.m_ScoreBoardList[0].TotalScore);
            else
                m_SortOrder.Add(0, 0);
            if (GameState.PlayerManager.GetPlayer(1) != null)
                m_SortOrder.Add(1, GameState.m_ScoreBoardList[1].TotalScore);
            else
                m_SortOrder.Add(1, 0);
            if (GameState.PlayerManager.GetPlayer(2) != null)
                m_SortOrder.Add(2, GameState.m_ScoreBoardList[2].TotalScore);
            else
                m_SortOrder.Add(2, 0);
            if (GameState.PlayerManager.GetPlayer(3) != null)
                m_SortOrder.Add(3, GameState.m_ScoreBoardList[3].TotalScore);
            else
                m_SortOrder.Add(3, 0);

            //Orders the dictionary
            m_SortOrder = m_SortOrder.OrderBy(key => key.Value).ToDictionary(x => x.Key, x => x.Value);
            // OrderBy is stable and sorts ascending, so reversing gives the highest score first,
            // with tied scores in descending slot order. Example: scores 120, 200 and two empty
            // slots give the order 1, 0, 3, 2.
            m_SortOrder = m_SortOrder.Reverse().ToDictionary(x => x.Key, x => x.Value);

            //Resets the game state, and deletes the last game state
            GameState.SaveState = null;
            // The save is cleared once the game is over, so a finished game cannot be resumed.
            CasinoDiceGame.DeleteSavedGame();

            //Initializes the buttons
            InitializePlayAgainButton();
        }

        /// <summary>
        /// Initializes the Play Again button
        /// </summary>
        private void InitializePlayAgainButton()
        {
            m_PlayAgainButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"), new Vector2(20, 720));
            m_PlayAgainButton.ClickedEvent += new Button.Clicked(m_PlayAgainButton_ClickedEvent);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the Play Again button is clicked
        /// </summary>
        /// <param name="button"> <see cref="Button">Button</see> that was clicked </param>
        /// <param name="e"> <see cref="EventArgs">EventArgs</see> containing event data </param>
        void m_PlayAgainButton_ClickedEvent(Button button, EventArgs e)
        {
            ExitScreen();

            // Replay starts a new gameplay screen of the same mode. The false argument is passed
            // as is.
            if (GameState.GameMode == GameMode.CasinoGame)
                ScreenManager.AddScreen(new CasinoGameplayScreen(false), null);
            else
                ScreenManager.AddScreen(new ClassicGameplayScreen(false), null);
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
            //Handle the input of the buttons
            m_PlayAgainButton.HandleInput(input);

            if (input.IsPauseGame(null))
            {
                ExitScreen();
                ScreenManager.AddScreen(new MenuScreen(), null);
            }

            base.HandleInput(gameTime, input);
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
            m_PlayAgainButton.Update(gameTime);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Draws the objects on the XNA screen. Overrided from <see cref="GameScreen">GameScreen</see>
        /// </summary>
        /// <param name="gameTime"> Snapshot of the current game time values </param>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sb = ScreenManager.SpriteBatch;

            //Clear the graphics
            ScreenManager.GraphicsDevice.Clear(Color.Black);
            sb.Begin();

            //Draw the logo
            sb.Draw(AssetHelper.Get<Texture2D>("Logo"), Vector2.Zero, Color.White);

            //Draw the Play Again button
            m_PlayAgainButton.Draw(sb);
            Vector2 size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Play Again");
            sb.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Play Again", new Vector2(240, 753), Color.Yellow, 0, new Vector2(size.X / 2, size.Y / 2), 1f, SpriteEffects.None, 0);

            //Draws the players ordered by their total scores
            int rank = 0;
            foreach (int i in m_SortOrder.Keys)
            {
                // Empty slots draw nothing but still advance rank. A gap is only left when an
                // empty slot ranks above a real player.
                if (GameState.PlayerManager.GetPlayer(i) != null)
                {
                    // Each rank takes a 100-pixel row starting at y 300. For example, the third
                    // entry (rank = 2) is drawn at y 500, and its score 50 pixels lower.
                    sb.Draw(GameState.PlayerManager.GetPlayer(i).Photo, new Vector2(20, rank * 100 + 300), Color.White);
                    sb.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.PlayerManager.GetPlayer(i).Name, new Vector2(120, rank * 100 + 300), Color.Gold);
                    sb.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), m_SortOrder[i], new Vector2(120, rank * 100 + 350), Color.Red);
                }
                rank++;
            }
            sb.End();
            base.Draw(gameTime);
        }
        #endregion
    }
}
