using Microsoft.Xna.Framework;

namespace CasinoDice.Helpers
{
    /// <summary>
    /// Steps through a set of colors in a loop, blending toward the next one over timeBetweenColors
    /// seconds.
    /// </summary>
    public sealed class ColorChanger
    {
        private readonly Color[] colors;

        private float elapsed = 0;
        
        private readonly float timeBetweenColors;

        private int nextColorIndex = 1;

        /// <summary>
        /// Gets the current color of the color changer.
        /// </summary>
        public Color CurrentColor { get; private set; }

        /// <summary>
        /// Indicates if the hue is changing or not.
        /// </summary>
        public bool IsActive { get; set; }
        
        /// <param name="timeBetweenColors">Time between color changes in seconds.</param>
        /// <param name="isActive">True if the color will change at startup.  Otherwise false.</param>
        /// <param name="colors">The colors to use in the color changer.  Must have at least 1.</param>
        public ColorChanger(float timeBetweenColors, bool isActive, params Color[] colors)
        {
            this.colors = colors;
            this.timeBetweenColors = timeBetweenColors;
            IsActive = isActive;

            Reset(IsActive);
        }
        
        /// <summary>
        /// Resets the color changer to its initial state.
        /// </summary>
        /// <param name="isActive">True if the color will change at startup.  Otherwise false.</param>
        public void Reset(bool isActive)
        {
            if (!isActive || colors.Length <= 0)
            {
                CurrentColor = Color.White;
            }
            else 
            {
                CurrentColor = colors[0];
            }
            
            nextColorIndex = 1;
            elapsed = 0;
            IsActive = isActive;
        }

        public void Update(GameTime gameTime)
        {
            // A single color has nothing to blend toward. An empty array passes this check and
            // would fail on colors[nextColorIndex].
            if (!IsActive || colors.Length == 1)
            {
                return;
            }

            elapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // When a period ends the target moves on and wraps: with 3 colors it goes 1, 2, 0, 1.
            if (elapsed >= timeBetweenColors)
            {
                nextColorIndex += 1;

                if (nextColorIndex >= colors.Length)
                {
                    nextColorIndex = 0;
                }

                elapsed = 0;
            }

            // Each frame lerps from the color already reached, so the blend eases in, and it
            // resets when elapsed returns to 0.
            CurrentColor = Color.Lerp(CurrentColor, colors[nextColorIndex], elapsed / timeBetweenColors);
        }
    }
}
