using System;
using Microsoft.Xna.Framework.Graphics;

namespace CasinoDice.Player
{
    /// <summary>
    /// A player: the name and photo shown in the slots and the lifetime stats. PlayerManager stores
    /// it in isolated storage under its ID.
    /// </summary>
    public class PlayerProfile
    {
        public PlayerProfile()
        {
            // A new profile gets a fresh GUID as its ID, as PlayerProfileSerializable does, and
            // empty stats.
            ID = Guid.NewGuid().ToString();
            PlayerStats = new PlayerStats();
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public Texture2D Photo { get; set; }
        public PlayerStats PlayerStats { get; set; }
    }
}
