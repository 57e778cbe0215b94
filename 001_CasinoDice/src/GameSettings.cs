/*
 * Plain holder for three settable values: a sound on/off flag and two die tint colors.
 */
using Microsoft.Xna.Framework;
using CasinoDice.Helpers;

namespace CasinoDice
{
    public class GameSettings
    {
        public bool SoundOn { get; set; }
        public Color DieColor { get; set; }
        public Color DieHeldColor { get; set; }
    }
}
