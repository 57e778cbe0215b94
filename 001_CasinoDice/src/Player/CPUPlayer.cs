using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace CasinoDice.Player
{
    /// <summary>
    /// A computer-controlled player
    /// </summary>
    class CPUPlayer
    {
        /// <summary>
        /// Constructs a new <see cref="CPUPlayer">CPUPlayer</see>
        /// </summary>
        public CPUPlayer()
        {
        }
    }
}
