/*
 * Bundles every argument of the full SpriteBatch.Draw overload as public fields, so callers set
 * position, source rectangle, tint, rotation, origin, scale, effects and depth directly and then
 * draw with a single call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace CasinoDice.Helpers
{
    public class Sprite
    {
        public Texture2D Texture = null;
        public Vector2 Position = Vector2.Zero;
        public Rectangle? SourceRect = null;
        public Color Color = Color.White;
        public float Rotation = 0f;
        public Vector2 Origin = Vector2.Zero;
        public Vector2 Scale = new Vector2(1, 1);
        public SpriteEffects Effects = SpriteEffects.None;
        public float LayerDepth = 0f;


        public void Draw(SpriteBatch spriteBatch)
        {
            // A sprite with no texture draws nothing, so it can exist before its texture is
            // assigned.
            if (Texture == null) return;

               
            spriteBatch.Draw(Texture, Position, SourceRect, Color, Rotation, Origin, Scale, Effects, LayerDepth);

        }

        internal static void Update(GameTime gameTime)
        {
        }
    }
}
