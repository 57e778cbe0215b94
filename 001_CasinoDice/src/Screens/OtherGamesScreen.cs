using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;
using CasinoDice.Helpers;

namespace CasinoDice.Screens
{
    /// <summary>
    /// Shows the other-games page; Back returns to the main menu.
    /// </summary>
    public class OtherGamesScreen : GameScreen
    {
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            // Back replaces this screen with a new menu screen, as the other screens do.
            if (input.IsPauseGame(null))
            {
                ExitScreen();
                ScreenManager.AddScreen(new MenuScreen(), null);
            }
            base.HandleInput(gameTime, input);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            ScreenManager.GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            spriteBatch.Draw(AssetHelper.Get<Texture2D>("OtherGames"), new Rectangle(0, 0, 480, 800), Color.White);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
