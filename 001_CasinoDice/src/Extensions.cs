/*
 * Draws an int on a SpriteBatch as its ToString text, through an extension method that takes the
 * font, position and colour as DrawString does.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CasinoDice.Extensions
{
    /// <summary>
    /// Drawing helpers for the scores.
    /// </summary>
    public static class SpriteBatchExtensions
    {
        public static void DrawInt32(this SpriteBatch spriteBatch, SpriteFont font, int value, Vector2 position, Color color)
        {
            spriteBatch.DrawString(font, value.ToString(), position, color);
        }
    }
}
