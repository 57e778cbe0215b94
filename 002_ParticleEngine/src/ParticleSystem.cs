#region Using Statements

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace ParticleEngine
{
    /// <summary>
    /// Represents a particle system
    /// </summary>
    public class ParticleSystem
    {
        #region Fields

        bool active;
        string name;
        string textureName;
        Emitter emitter;
        List<Particle> particlesToUpdate;
        List<Particle> particles;
        float releaseTimer;
        bool randomColors;

        // Particle settings
        private Vector2 origin = Vector2.Zero;
        private BlendState blendMode = BlendState.AlphaBlend;
        /// <summary>
        /// float.MaxValue keeps the system emitting until SystemTimer is set lower.
        /// </summary>
        private float systemTimer = float.MaxValue;
        private int birthRate = 2;
        private float releaseRate = 0.5f;
        private float particleLongevity = 5f;
        private Vector4 birthColor = Color.White.ToVector4();
        private Vector4 deathColor = Color.White.ToVector4();
        private float birthSize = 1f;
        private float deathSize = 1f;
        private float birthOpacity = 1f;
        private float deathOpacity = 1f;
        private float birthRevolutions = 0f;
        private float deathRevolutions = 0f;
        private Vector2 velocityMinimum = Vector2.Zero;
        private Vector2 velocityMaximum = Vector2.Zero;
        private Vector4 deltaColor = Vector4.Zero;
        private float deltaOpacity = 0f;
        private float deltaRotation = 0f;
        private float deltaSize = 0f; 

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets if the particle system is active
        /// </summary>
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// Gets or sets the name of the particle system
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the texture name
        /// </summary>
        public string TextureName
        {
            get { return textureName; }
            set { textureName = value; }
        }

        /// <summary>
        /// Gets or sets the origin
        /// </summary>
        public Vector2 Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        /// <summary>
        /// Gets or sets the blend mode
        /// </summary>
        public BlendState BlendMode
        {
            get { return blendMode; }
            set { blendMode = value; }
        }

        /// <summary>
        /// Gets or sets the emitter
        /// </summary>
        public Emitter Emitter
        {
            get { return emitter; }
            set { emitter = value; }
        }

        /// <summary>
        /// Gets or sets the particles
        /// </summary>
        public List<Particle> Particles
        {
            get { return particles; }
            set { particles = value; }
        }

        /// <summary>
        /// Gets or sets the system timer
        /// </summary>
        public float SystemTimer
        {
            get { return systemTimer; }
            set { systemTimer = value; }
        }

        /// <summary>
        /// Gets or sets the number of particles that should be birthed per second
        /// </summary>
        public int BirthRate
        {
            get { return birthRate; }
            set
            {
                birthRate = value;
                // The seconds between births follow the rate. Zero or a negative rate gives 0,
                // which stops emission in Update.
                if (value > 0)
                    releaseRate = 1f / birthRate;
                else
                    releaseRate = 0f;
            }
        }

        /// <summary>
        /// Gets or sets the longevity of the particles
        /// </summary>
        public float ParticleLongevity
        {
            get { return particleLongevity; }
            set { particleLongevity = value; }
        }

        /// <summary>
        /// Gets or sets the birth color of the particles
        /// </summary>
        public Vector4 BirthColor
        {
            get { return birthColor; }
            set { birthColor = value; }
        }

        /// <summary>
        /// Gets or sets if the birth color is overriden by random colors
        /// </summary>
        public bool RandomColors
        {
            get { return randomColors; }
            set { randomColors = value; }
        }

        /// <summary>
        /// Gets or sets the death color of the particles
        /// </summary>
        public Vector4 DeathColor
        {
            get { return deathColor; }
            set { deathColor = value; }
        }

        /// <summary>
        /// Gets or sets the birth size of the particles
        /// </summary>
        public float BirthSize
        {
            get { return birthSize; }
            set { birthSize = value; }
        }

        /// <summary>
        /// Gets or sets the death size of the particles
        /// </summary>
        public float DeathSize
        {
            get { return deathSize; }
            set { deathSize = value; }
        }

        /// <summary>
        /// Gets or sets the birth opacity of the particles
        /// </summary>
        public float BirthOpacity
        {
            get { return birthOpacity; }
            set { birthOpacity = value; }
        }

        /// <summary>
        /// Gets or sets the death opacity of the particles
        /// </summary>
        public float DeathOpacity
        {
            get { return deathOpacity; }
            set { deathOpacity = value; }
        }

        /// <summary>
        /// Gets or sets the birth revolutions of the particles
        /// </summary>
        public float BirthRevolutions
        {
            get { return birthRevolutions; }
            set { birthRevolutions = value; }
        }

        /// <summary>
        /// Gets or sets the death revolutions of the particles
        /// </summary>
        public float DeathRevolutions
        {
            get { return deathRevolutions; }
            set { deathRevolutions = value; }
        }

        /// <summary>
        /// Gets or sets the velocity minimum of the particles
        /// </summary>
        public Vector2 VelocityMinimum
        {
            get { return velocityMinimum; }
            set { velocityMinimum = value; }
        }

        /// <summary>
        /// Gets or sets the velocity maximum of the particles
        /// </summary>
        public Vector2 VelocityMaximum
        {
            get { return velocityMaximum; }
            set { velocityMaximum = value; }
        }

        /// <summary>
        /// Gets or sets the delta color of the particles
        /// </summary>
        public Vector4 DeltaColor
        {
            get { return deltaColor; }
            set { deltaColor = value; }
        }

        /// <summary>
        /// Gets or sets the delta opacity of the particles
        /// </summary>
        public float DeltaOpacity
        {
            get { return deltaOpacity; }
            set { deltaOpacity = value; }
        }

        /// <summary>
        /// Gets or sets the delta rotation of the particles
        /// </summary>
        public float DeltaRotation
        {
            get { return deltaRotation; }
            set { deltaRotation = value; }
        }

        /// <summary>
        /// Gets or sets the delta size of the particles
        /// </summary>
        public float DeltaSize
        {
            get { return deltaSize; }
            set { deltaSize = value; }
        } 

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ParticleSystem()
        {
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public virtual void Initialize()
        {
            // Caps the rate at 500 per second. releaseRate becomes the seconds between births, so
            // 10 per second gives 0.1.
            if (birthRate > 500)
                birthRate = 500;

            releaseRate = 1f / birthRate;
            
            // The lists are created here, so Initialize must run before Update or Draw.
            particles = new List<Particle>();
            particlesToUpdate = new List<Particle>();

            // Per-second change from birth to death colour, with opacity as the fourth component.
            // A particle reaches the death values when its lifetime equals ParticleLongevity.
            // Example: opacity 1 to 0 over 1 second gives -1 per second.
            deltaColor = Vector4.Multiply(new Vector4(
            deathColor.X - birthColor.X,
            deathColor.Y - birthColor.Y,
            deathColor.Z - birthColor.Z,
            deathOpacity - birthOpacity), 1 / particleLongevity);
            deltaOpacity = (deathOpacity - birthOpacity) / particleLongevity;
        	deltaRotation = (deathRevolutions - birthRevolutions) / particleLongevity;
        	// Example from the explosion: (0.2 - 1.5) / 1 = -1.3 per second.
        	deltaSize = (deathSize - birthSize) / particleLongevity;

            active = true;
        }

        /// <summary>
        /// Load content
        /// </summary>
        public virtual void LoadContent()
        {
        }

        /// <summary>
        /// Updates the particle system
        /// </summary>
        /// <param name="gameTime">The current GameTime</param>
        public virtual void Update(GameTime gameTime)
        {
            if (!active)
                return;

            // Counts down. At or below zero no new particles are released, and the system
            // deactivates once the remaining ones are gone.
            systemTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (systemTimer <= 0.0f)
            {
                if (this.particles.Count == 0)
                {
                    active = false;
                    return;
                }
            }

            // The loop runs over a copy, because removing from particles while enumerating it
            // would throw.
            particlesToUpdate.Clear();

            foreach (Particle particle in particles)
            {
                particlesToUpdate.Add(particle);
            }

            foreach (Particle particle in particlesToUpdate)
            {
                // Expired particles are removed one update after they go inactive, so they are
                // still drawn in the frame between.
                if (!particle.Active)
                    particles.Remove(particle);
                else
                    particle.Update(gameTime, this);
            }
            
            // Accumulated time keeps births at the set rate whatever the frame length. For
            // example, releaseRate 0.1 and a 0.25 s frame release two particles and carry 0.05
            // over.
            releaseTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // With a zero release rate the loop below would never end, so emission is skipped
            // instead.
            if (releaseRate > 0f)
            {
                while (releaseTimer >= releaseRate && systemTimer > 0f)
                {
                    particles.Add(emitter.GenerateParticle(this));
                    releaseTimer -= releaseRate;
                }
            }
        }

        /// <summary>
        /// Resets the system timer
        /// </summary>
        public virtual void Reset()
        {
            // Restarts emission and keeps the existing particles.
            active = true;
            SystemTimer = float.MaxValue;
        }
        
        /// <summary>
        /// Draws the particle system
        /// </summary>
        /// <param name="gameTime">The current GameTime</param>
        /// <param name="spriteBatch">The spritebatch</param>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool beginSpriteBatch) {
        
            // true opens and closes its own batch with blendMode. false draws into a batch the
            // caller has already begun.
            if (beginSpriteBatch) {
                Draw(gameTime, spriteBatch);
                return;
            }
            
            foreach (Particle particle in particles) {
            	particle.Draw(gameTime, spriteBatch);
            }    
            
        }
        
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
        	spriteBatch.Begin(SpriteSortMode.Deferred, blendMode);
        	
        	foreach (Particle particle in particles) {
            	particle.Draw(gameTime, spriteBatch);
            }    
            
            spriteBatch.End();

        }
        
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch, Matrix transform) {
        	// Same as the overload above, but applies a transform matrix to every particle.
        	spriteBatch.Begin(SpriteSortMode.Deferred, blendMode, SamplerState.AnisotropicClamp, DepthStencilState.Default, RasterizerState.CullCounterClockwise, null, transform);
        	
        	foreach (Particle particle in particles) {
            	particle.Draw(gameTime, spriteBatch);
            }    
            
            spriteBatch.End();
        }
    }
}
