/*
 * Touch button drawn through a ZoomSprite that is centered on its texture. The constructor turns
 * the given top-left position into a center point and builds the hit Rectangle from it.
 * HandleInput tests each touch against that rectangle. A touch in the TouchLocationStates state
 * raises ClickedEvent if it is inside and shrinks the sprite if it is outside, while a Pressed
 * touch inside enlarges the sprite. Disabled or hidden buttons ignore input.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using GameStateManagement;

#endregion

namespace CasinoDice.Helpers
{
	public class Button
	{
		public delegate void Clicked(Button button, EventArgs e);
		public event Clicked ClickedEvent;
        public EventArgs e;

		Rectangle GestureRectangle;
        bool enabled;

        public bool Enabled 
        {
            get { return enabled; }
            set 
            {
                enabled = value;
                if (enabled) Sprite.Texture = EnabledTexture;
                else Sprite.Texture = DisabledTexture;
            }
        }

        public Texture2D DisabledTexture { get; set; }
        Texture2D m_enabledTexture;
        public Texture2D EnabledTexture 
        {
            get { return m_enabledTexture; }
            set 
            {
                // The texture reaches the sprite only while enabled, so a disabled button keeps
                // showing DisabledTexture until Enabled is set true.
                if (enabled) Sprite.Texture = value;
                m_enabledTexture = value;
            }
        }
        public bool Visible { get; set; }
        public ZoomSprite Sprite { get; set; }
        public Rectangle Rectangle { get; set; }
        public Vector2 Position { get; set; }
        /// <summary>
        /// Touch state that counts as a click; with the default Released, the event fires when a
        /// finger lifts inside the rectangle.
        /// </summary>
        public TouchLocationState TouchLocationStates = TouchLocationState.Released;

		public Button(Texture2D texture, Vector2 position)
		{
            Sprite = new ZoomSprite(new Vector2(1.0F, 1.0F), new Vector2(1.05F, 1.05F), 0.0F, false);
            Sprite.Texture = texture;
            Sprite.Origin = new Vector2(texture.Width / 2, texture.Height / 2);
            // Origin is half the texture size by integer division, so Position becomes the center:
            // a 100x50 texture at (10,20) gives origin (50,25), Position (60,45) and Rectangle
            // (10,20,100,50).
            this.Position = position + Sprite.Origin;
			Rectangle = new Rectangle((int)(Position.X - Sprite.Origin.X), 
                (int)(Position.Y - Sprite.Origin.Y),
                texture.Width,
                texture.Height);

            Sprite.Position = Position;
            // EnabledTexture must be set before Enabled, because the Enabled setter copies
            // EnabledTexture into the sprite, and it would still be null.
            EnabledTexture = texture;
            Enabled = true;
            Visible = true;
		}
		public void Draw(SpriteBatch spriteBatch)
		{
            if (Visible)
            {
                Sprite.Draw(spriteBatch);
            }
		}
        public void Update(GameTime gameTime)
        {
            Sprite.Update(gameTime);
        }
		public void HandleInput(InputState input)
		{
            if (Enabled && Visible)
            {
                foreach (TouchLocation touchLocation in input.TouchState)
                {
                    // A 10x10 box with its top-left corner at the touch point, so a touch up to 9
                    // pixels left of or above the button still hits.
                    GestureRectangle = new Rectangle((int)touchLocation.Position.X, 
                        (int)touchLocation.Position.Y, 10, 10);

                    if (touchLocation.State == TouchLocationStates)
                    {
                        if (GestureRectangle.Intersects(Rectangle))
                        {
                            ClickedEvent(this, e);
                        }
                        else Sprite.Zoom(-0.02F);
                    }
                    if (touchLocation.State == TouchLocationState.Pressed)
                    {
                        if (GestureRectangle.Intersects(Rectangle))
                        {
                            Sprite.Zoom(0.02F);
                        }
                    }
                }
            }
		}
	}
}
