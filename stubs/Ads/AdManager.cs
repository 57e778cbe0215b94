// Stand-in for the AdDuplex SDK for XNA. No ad network is reachable here: it keeps the settings
// it is given and draws nothing.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AdDuplex.Xna
{
    public class AdManager
    {
        public int RefreshInterval { get; set; }
        public bool IsTest { get; set; }
        public bool Visible { get; set; }

        public AdManager(Game game, string appId)
        {
        }

        public void LoadContent()
        {
        }

        public void Update(GameTime gameTime)
        {
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, bool isPortrait)
        {
        }
    }
}
