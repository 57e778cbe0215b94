using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using CasinoDice.Player;
using CasinoDice.Helpers;
using GameStateManagement;

namespace CasinoDice.Screens
{
    /// <summary>
    /// A popup to ask the player if they are sure they want to delete the player
    /// </summary>
    public class ConfirmDeletePopup : GameScreen
    {
        #region Private Variables
        /// <summary>
        /// The profile is kept so its photo and name can be drawn and its ID passed on when
        /// deleting.
        /// </summary>
        PlayerProfile player;
        Button m_YesButton, m_NoButton;
        #endregion

        #region Public Variables
        /// <summary>
        /// Raised after the player is removed from disk, so the caller can refresh its list.
        /// </summary>
        public delegate void Deleted();
        public event Deleted DeletedEvent;
        public EventArgs e;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructs a new <see cref="ConfirmDeletePopup">ConfirmDeletePopup</see>
        /// </summary>
        /// <param name="player"> <see cref="PlayerProfile">PlayerProfile</see> of the player to be deleted </param>
        public ConfirmDeletePopup(PlayerProfile player)
        {
            this.player = player;

            //Initializes the buttons
            m_NoButton = new Button(AssetHelper.Get<Texture2D>("SmallEmptyButton"), new Vector2(20, 720));
            m_NoButton.ClickedEvent += new Button.Clicked(m_NoButton_ClickedEvent);

            m_YesButton = new Button(AssetHelper.Get<Texture2D>("SmallEmptyButton"), new Vector2(300, 720));
            m_YesButton.ClickedEvent += new Button.Clicked(m_YesButton_ClickedEvent);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the Yes button is clicked
        /// </summary>
        /// <param name="button"> <see cref="Button">Button</see> that was clicked </param>
        /// <param name="e"> <see cref="EventArgs">EventArgs</see> containing event data </param>
        void m_YesButton_ClickedEvent(Button button, EventArgs e)
        {
            //Deletes the player, invokes the event and exits the screen
            GameState.PlayerManager.DeletePlayerFromDisk(player.ID);
            // The profile is removed from disk first, so handlers of this event see it already
            // deleted.
            DeletedEvent.Invoke();
            // The popup closes only after the event, whichever way the user answers.
            ExitScreen();
        }

        /// <summary>
        /// Occurs when the No button is clicked
        /// </summary>
        /// <param name="button"> <see cref="Button">Button</see> that was clicked </param>
        /// <param name="e"> <see cref="EventArgs">EventArgs</see> containing event data </param>
        void m_NoButton_ClickedEvent(Button button, EventArgs e)
        {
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
            //Handles the input of the buttons
            m_NoButton.HandleInput(input);
            m_YesButton.HandleInput(input);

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
            m_NoButton.Update(gameTime);
            m_YesButton.Update(gameTime);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Draws the objects on the screen. Overrided from <see cref="GameScreen">GameScreen</see>
        /// </summary>
        /// <param name="gameTime"> Snapshot of the current game time values </param>
        public override void Draw(GameTime gameTime)
        {
            // The screen is cleared, so this popup fully hides whatever is underneath.
            ScreenManager.GraphicsDevice.Clear(Color.Black);
            SpriteBatch sb = ScreenManager.SpriteBatch;
            sb.Begin();

            //Draw up the prompt and players information
            sb.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Delete Player?", new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Delete Player?").X / 2, 50), Color.Gold);
            // The photo is drawn at twice its size, starting at x 160 (480 / 3).
            sb.Draw(player.Photo, new Vector2(480 / 3, 90), null, Color.White, 0, Vector2.Zero, 2f, SpriteEffects.None, 0);
            sb.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), player.Name, new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString(player.Name).X / 2, 270), Color.Gold);

            //Draws the buttons
            m_NoButton.Draw(sb);
            // The labels are placed by fixed offsets inside buttons at x 20 and x 300.
            sb.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "No", new Vector2(85, 740), Color.Gold);
            m_YesButton.Draw(sb);
            sb.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Yes", new Vector2(360, 740), Color.Gold);

            sb.End();
            base.Draw(gameTime);
        }
        #endregion
    }
}
