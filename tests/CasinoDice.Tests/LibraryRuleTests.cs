/*
 * Steps the particle engine, ColorChanger and ZoomSprite by fixed 0.1-second updates without
 * rendering. It checks how particles age and die, how a system timer stops births, and how colours
 * blend and scales turn. System builds a particle system that goes from white to black, opacity 1
 * to 0 and size 2 to 1. Each value at a given fraction of life is then easy to work out.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

using CasinoDice.Helpers;
using ParticleEngine;

namespace CasinoDice.Tests
{
    /// <summary>
    /// The particle system's timing and ageing, and the colour changer and zoom that the buttons
    /// and boards rely on.
    /// </summary>
    public class LibraryRuleTests
    {
        /// <summary>
        /// Every Update with Tenth advances 0.1 s, so ages and counts follow from the number of
        /// calls.
        /// </summary>
        static readonly GameTime Tenth = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.1));

        static ParticleSystem System(float longevity)
        {
            ParticleSystem system = new ParticleSystem();
            system.BirthRate = 10;
            system.ParticleLongevity = longevity;
            system.BirthColor = Color.White.ToVector4();
            system.DeathColor = Color.Black.ToVector4();
            system.BirthOpacity = 1f;
            system.DeathOpacity = 0f;
            system.BirthSize = 2f;
            system.DeathSize = 1f;
            system.Emitter = new Emitter();
            system.Initialize();
            return system;
        }

        [Fact]
        public void ParticlesAgeFromBirthToDeathAndAreRemovedAfterTheirLongevity()
        {
            ParticleSystem system = System(1f);
            system.Update(Tenth);
            Particle first = system.Particles[0];
            for (int i = 0; i < 5; i++)
                system.Update(Tenth);
            // The first particle is born on the first update and ages 0.5 s over the next five,
            // half of its 1 s life. Size is 2 → 1.5, red 255 → about 128, alpha about 128.
            Assert.Equal(1.5f, first.Size, 3);
            Assert.InRange(first.Color.R, 120, 135);
            Assert.InRange(first.Color.A, 120, 135);

            // Ten more updates take it past 1 s and remove it. Births at 10 a second keep about 10
            // alive.
            for (int i = 0; i < 10; i++)
                system.Update(Tenth);
            Assert.DoesNotContain(first, system.Particles);
            Assert.InRange(system.Particles.Count, 9, 11);
        }

        [Fact]
        public void SystemTimerStopsBirthsAndTheSystemGoesQuietWhenTheLastParticleDies()
        {
            ParticleSystem system = System(0.5f);
            // Births stop after 0.25 s, so five updates leave 2 particles. With a 0.5 s life all
            // are gone within ten more, and Active turns false.
            system.SystemTimer = 0.25f;
            for (int i = 0; i < 5; i++)
                system.Update(Tenth);
            Assert.Equal(2, system.Particles.Count);
            for (int i = 0; i < 10; i++)
                system.Update(Tenth);
            Assert.False(system.Active);

            // Reset lets the same system become active and emit again.
            system.Reset();
            system.Update(Tenth);
            Assert.True(system.Active);
            Assert.NotEmpty(system.Particles);
        }

        [Fact]
        public void ColorChangerBlendsTowardTheNextColourAndWraps()
        {
            ColorChanger idle = new ColorChanger(1f, false, Color.Red, Color.Blue);
            idle.Update(Tenth);
            // Not started, the changer reports White even after an update, rather than its first
            // colour.
            Assert.Equal(Color.White, idle.CurrentColor);

            ColorChanger changer = new ColorChanger(0.2f, true, Color.Red, Color.Blue, Color.Lime);
            Assert.Equal(Color.Red, changer.CurrentColor);
            changer.Update(Tenth);
            // With 0.2 s per blend, one tenth gives the halfway Red-to-Blue colour, and the second
            // update shows the same value.
            Assert.Equal(Color.Lerp(Color.Red, Color.Blue, 0.5f), changer.CurrentColor);
            changer.Update(Tenth);
            Assert.Equal(Color.Lerp(Color.Red, Color.Blue, 0.5f), changer.CurrentColor);
            changer.Update(Tenth);
            changer.Update(Tenth);
            Color reached = changer.CurrentColor;
            changer.Update(Tenth);
            // The fifth update blends halfway from the colour reached after the fourth toward Red,
            // so the cycle comes back round to the first colour.
            Assert.Equal(Color.Lerp(reached, Color.Red, 0.5f), changer.CurrentColor);
        }

        [Fact]
        public void ZoomSpriteGrowsToItsMaximumTurnsAndShrinksToItsMinimum()
        {
            ZoomSprite sprite = new ZoomSprite(Vector2.One, new Vector2(1.05f, 1.05f), 0f, false);
            sprite.Zoom(0.02f);
            for (int i = 0; i < 3; i++)
                sprite.Update(Tenth);
            // Three updates after Zoom(0.02) reach the 1.05 maximum, and the direction turns to
            // −0.02.
            Assert.True(sprite.Scale.X >= 1.05f);
            Assert.Equal(-0.02f, sprite.ZoomDirection);
            for (int i = 0; i < 10; i++)
                sprite.Update(Tenth);
            // Ten more updates bring the scale to at most 1 but above 0.97, and the direction is
            // still −0.02.
            Assert.True(sprite.Scale.X <= 1f && sprite.Scale.X > 0.97f);
            Assert.Equal(-0.02f, sprite.ZoomDirection);
        }
    }
}
