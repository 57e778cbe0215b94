/*
 * Sets up a white particle burst that fades out and shrinks over one second. The constructor
 * configures a ParticleSystem and an Emitter, then calls Initialize. Position passes through to
 * the emitter, so moving it changes where new particles spawn. Update and Draw hand off to the
 * particle system.
 */
#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using ParticleEngine;

#endregion

namespace ParticleEngine
{
    public class ParticleExplosion
    {
        private ParticleSystem particleSystem;
        private Emitter emitter;
        private Texture2D explosionTexture;

        public TimeSpan BeginTime;
        public TimeSpan EndTime;

        private bool active;

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public Vector2 Position
        {
            get { return emitter.Position; }
            set { emitter.Position = value; }
        }

        public ParticleExplosion(Texture2D texture)
        {
            particleSystem = new ParticleSystem();
            particleSystem.Active = true;
            particleSystem.BirthColor = Color.White.ToVector4();
            particleSystem.BirthOpacity = 1f;
            particleSystem.BirthRate = 10;
            particleSystem.BirthSize = 1.5f;
            particleSystem.BlendMode = BlendState.Additive;
            particleSystem.DeathColor = Color.White.ToVector4();
            particleSystem.DeathOpacity = 0f;
            particleSystem.DeathSize = 0.2f;
            particleSystem.VelocityMinimum = new Vector2(0, 0);
            particleSystem.VelocityMaximum = new Vector2(10, 10);
            particleSystem.ParticleLongevity = 1f;

            emitter = new ParticleEngine.Emitter();
            emitter.Radius = new Vector2(20, 20);
            emitter.Gravity = new Vector2(0, 0);
            emitter.MaximumAngle = 360;
            emitter.MaximumParticleAngle = 360;
            emitter.MinimumAngle = 0;
            emitter.MinimumParticleAngle = 0;
            emitter.Position = new Vector2(357, 108);
            emitter.Velocity = new Vector2(4, 4);
            particleSystem.Emitter = emitter;
            emitter.Texture = texture;

            explosionTexture = texture;

            // Must follow the settings above. It turns them into per-second rates: size falls by
            // (0.2 - 1.5) / 1 = 1.3, alpha falls by 1, and a particle is released every 1 / 10 =
            // 0.1 seconds.
            particleSystem.Initialize();

            // Replaces the emitter position set above with the origin.
            Position = Vector2.Zero;
        }

        /// <summary>
        /// The particle system begins and ends its own SpriteBatch here, so don't call this inside
        /// an open Begin/End pair.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            particleSystem.Draw(gameTime, spriteBatch);
        }
        public void Update(GameTime gameTime)
        {
            particleSystem.Update(gameTime);
        }
    }
}
