#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace ParticleEngine
{
    /// <summary>
    /// Represents a individual particle
    /// </summary>
    public class Particle
    {
        // The active status of the particle
        bool active = true;

        // Texture for this particle
        Texture2D texture;

        // Position of the particle
        private Vector2 position = Vector2.Zero;

        // Velocity of the particle
        private Vector2 velocity = Vector2.Zero;

        // Acceleration of the particle
        private Vector2 acceleration = Vector2.Zero;

        // Color of the particle, kept in floats so that a slow fade is not lost to byte rounding
        private Vector4 color = Color.White.ToVector4();

        // Opacity of the particle
        private float opacity = 1f;

        // Current longevity of the particle
        private float lifetime;

        // Maximum longevity of the particle
        private float maxLifeTime;

        // Current rotation of the particle
        private float rotation;

        // The angular velocity of the particle
        private float angularVelocity;

        // Size of the particle
        private float size = 1f;

        /// <summary>
        /// Update clears this once lifetime reaches MaxLifeTime. The owning system removes inactive
        /// particles.
        /// </summary>
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// Gets or sets the texture
        /// </summary>
        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        /// <summary>
        /// Gets or sets the current longevity of the particle
        /// </summary>
        public float LifeTime
        {
            get { return lifetime; }
            set { lifetime = value; }
        }

        /// <summary>
        /// Gets or sets the maximum longevity of the particle
        /// </summary>
        public float MaxLifeTime
        {
            get { return maxLifeTime; }
            set { maxLifeTime = value; }
        }

        /// <summary>
        /// Gets or sets the position of the particle
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Gets or sets the velocity of the particle
        /// </summary>
        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        /// <summary>
        /// Gets or sets the acceleration of the particle
        /// </summary>
        public Vector2 Acceleration
        {
            get { return acceleration; }
            set { acceleration = value; }
        }

        /// <summary>
        /// Gets or sets the color of the particle
        /// </summary>
        public Color Color
        {
            get { return new Color(color); }
            set { color = value.ToVector4(); }
        }

        /// <summary>
        /// Gets or sets the opacity of the particle
        /// </summary>
        public float Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }

        /// <summary>
        /// Gets or sets the rotation of the particle in degrees
        /// </summary>
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// Gets or sets the angular velocity of the particle in degrees
        /// </summary>
        public float AngularVelocity
        {
            get { return angularVelocity; }
            set { angularVelocity = value; }
        }

        /// <summary>
        /// Gets or sets the size of the particle
        /// </summary>
        public float Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Particle()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="texture">Texture for this particle</param>
        public Particle(Texture2D texture)
        {
            this.texture = texture;
        }

        /// <summary>
        /// Initializes a particle
        /// </summary>
        /// <param name="lifetime">How long the particle should live</param>
        public virtual void Initialize(float lifetime)
        {
            // Only the limit is set. Current lifetime is left as it is, so the particle starts at
            // zero only if LifeTime was not set earlier.
            this.maxLifeTime = lifetime;
        }

        /// <summary>
        /// Updates the particle
        /// </summary>
        /// <param name="gameTime">The current GameTime</param>
        public virtual void Update(GameTime gameTime, Vector4 deltaColor, float deltaSize)
        {
            // Elapsed seconds of this frame. Every rate below is per second, so each change is
            // scaled by this value.
            float time = (float)gameTime.ElapsedGameTime.TotalSeconds;

            lifetime += time;

            // Once lifetime reaches maxLifeTime the particle is only flagged inactive. Nothing
            // moves or changes on that frame, and the owning system removes it on its next update.
            if (lifetime >= maxLifeTime)
                active = false;
            else
            {
                // Velocity is updated before position, so this frame's acceleration already
                // affects this frame's movement. Example: velocity 0, acceleration 10 and time 0.1
                // give velocity 1 and a move of 0.1.
                velocity = velocity + acceleration * time;

                position = position + velocity * time;

                // Colour drifts by deltaColor per second. The fourth component is alpha, so fading
                // comes from here. Building a Color from a Vector4 clamps each channel to 0..1, so
                // overshooting a birth or death value saturates when drawn.
                color = Vector4.Add(color, Vector4.Multiply(deltaColor, time));

                rotation += angularVelocity * time;

                // Size changes linearly. For example, deltaSize -1.3 per second over one second
                // takes 1.5 to 0.2.
                size += deltaSize * time;
            }
        }

        /// <summary>
        /// Updates the particle
        /// </summary>
        /// <param name="gameTime">The current GameTime</param>
        public virtual void Update(GameTime gameTime, ParticleSystem system)
        {
            // Takes the per-second deltas from the system, so every particle of one system changes
            // at the same rates.
            Update(gameTime, system.DeltaColor, system.DeltaSize);
        }

        /// <summary>
        /// Draws the particle
        /// </summary>
        /// <param name="gameTime">The current GameTime</param>
        /// <param name="spriteBatch">The spriteBatch</param>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The origin is the texture centre, so rotation and scaling happen around the middle.
            // Integer division drops the half pixel for odd sizes. The texture must be set before
            // drawing.
            spriteBatch.Draw(texture, position, null, new Color(color), rotation, new Vector2(texture.Width / 2, texture.Height / 2), size, SpriteEffects.None, 0);
        }
    }
}
