#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace ParticleEngine
{
    /// <summary>
    /// Creates particles around Position with a random offset, direction, speed and spin.
    /// </summary>
    public class Emitter
    {
        // The name of the emitter
        private string name;

        // The position of the emitter
        private Vector2 position = Vector2.Zero;

        // The texture for the particles
        private Texture2D texture;

        // Starting offset range for each particle
        private Vector2 radius = Vector2.Zero;

        // Starting velocity for each particle
        private Vector2 velocity = Vector2.Zero;

        // The gravity multiplier for each particle
        private Vector2 gravity = Vector2.Zero;

        // Minimum particle angle in degrees
        private float minimumParticleAngle = 0;

        // Maximum particle angle in degrees
        private float maximumParticleAngle = 355;

        // Minimum emission angle in radians
        private float minimumAngle = MathHelper.ToRadians(0);

        // Maximum emission angle in radians
        private float maximumAngle = MathHelper.ToRadians(359);

        // Used for generate particles in the emitter
        private Random randomizer;

        /// <summary>
        /// Gets or sets the name of the emitter
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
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
        /// Gets or sets the position of the emitter
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Gets or sets the radius of the emitter
        /// </summary>
        public Vector2 Radius
        {
            get { return radius; }
            set { radius = value; }
        }

        /// <summary>
        /// Gets or sets the velocity of the particles
        /// </summary>
        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        /// <summary>
        /// Gets or sets the gravity of the particles
        /// </summary>
        public Vector2 Gravity
        {
            get { return gravity; }
            set { gravity = value; }
        }

        /// <summary>
        /// Gets or sets the minimum angle of the particles
        /// </summary>
        public float MinimumParticleAngle
        {
            get { return minimumParticleAngle; }
            set { minimumParticleAngle = value; }
        }

        /// <summary>
        /// Gets or sets the maximum angle of the particles
        /// </summary>
        public float MaximumParticleAngle
        {
            get { return maximumParticleAngle; }
            set { maximumParticleAngle = value; }
        }

        /// <summary>
        /// Gets or sets the minimum angle of the emitter
        /// </summary>
        public float MinimumAngle
        {
            get { return minimumAngle; }
            set { minimumAngle = value; }
        }

        /// <summary>
        /// Gets or sets the maximum of the emitter
        /// </summary>
        public float MaximumAngle
        {
            get { return maximumAngle; }
            set { maximumAngle = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Emitter()
        {
            // The seed comes from the system clock, so emitters created in the same tick can
            // produce identical sequences.
            randomizer = new Random();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="texture">The texture</param>
        public Emitter(Texture2D texture)
            : this()
        {
            this.texture = texture;
        }

        /// <summary>
        /// Generates a particle
        /// </summary>
        /// <param name="system">The system to generate it from</param>
        /// <returns>Returns the generated particle</returns>
        public virtual Particle GenerateParticle(ParticleSystem system)
        {
            Particle particle = new Particle(texture);

            // Offset is uniform in -radius..+radius on each axis, covering a rectangle. A radius
            // of (20, 20) allows up to 20 units each way.
            Vector2 randomRadius = new Vector2(radius.X * (float)(randomizer.NextDouble() * 2 - 1),
                                               radius.Y * (float)(randomizer.NextDouble() * 2 - 1));

            particle.Position = position + randomRadius;

            particle.MaxLifeTime = system.ParticleLongevity;

            // The angle lies between MinimumAngle and MaximumAngle and is passed to Math.Cos and
            // Math.Sin, which take radians.
            float angle = minimumAngle + (float)randomizer.NextDouble() * (maximumAngle - minimumAngle);

            // Speed is a random fraction of the length of Velocity. (4, 4) gives 0 to about 5.66.
            float speed = (float)(velocity.Length() * randomizer.NextDouble());

            
            particle.Velocity = new Vector2((float)Math.Cos(angle) * speed, (float)Math.Sin(angle) * speed);

            // Gravity becomes a constant acceleration for the particle's whole life.
            particle.Acceleration = new Vector2(gravity.X, gravity.Y);
            if (system.RandomColors)
            {
            	particle.Color = PickRandomColor();
            }
            else
            {
            	particle.Color = new Color(system.BirthColor);
            }
            
            particle.Opacity = system.BirthOpacity;

            // Whole numbers from the minimum up to, but not including, the maximum, because Next
            // excludes its upper bound. Next throws if the minimum exceeds the maximum.
            particle.Rotation = randomizer.Next((int)this.minimumParticleAngle, (int)this.maximumParticleAngle);
            
            particle.Size = system.BirthSize;

            // Spin is random in -DeltaRotation..+DeltaRotation per second, so particles turn
            // either way.
            particle.AngularVelocity = system.DeltaRotation * (float)(randomizer.NextDouble()*2-1);
            
            // Sets the same limit as MaxLifeTime above.
            particle.Initialize(system.ParticleLongevity);

            return particle;
        }

        private Color PickRandomColor()
        {
            // The upper bound is exclusive, so the pick is 0..15, and each value has its own case.
            int randomPick = randomizer.Next(0, 16);
            switch (randomPick)
            {
                case 0:
                    return Color.White;
                case 1:
                    return Color.Blue;
                case 2:
                    return Color.Aqua;
                case 3:
                    return Color.BlueViolet;
                case 4:
                    return Color.Lime;
                case 5:
                    return Color.DeepPink;
                case 6:
                    return Color.Fuchsia;
                case 7:
                    return Color.Gold;
                case 8:
                    return Color.Indigo;
                case 9:
                    return Color.Magenta;
                case 10:
                    return Color.OrangeRed;
                case 11:
                    return Color.Lime;
                case 12:
                    return Color.Firebrick;
                case 13:
                    return Color.DodgerBlue;
                case 14:
                    return Color.DeepSkyBlue;
                case 15:
                    return Color.Red;
                default:
                    return Color.Red;
            }
        }
    }
}
