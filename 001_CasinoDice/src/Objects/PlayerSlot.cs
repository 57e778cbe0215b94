/*
 * Holds one seat on the player screen: an optional profile, a top-left position and an 80 by 80
 * hit box. Draw shows the profile's photo with its name underneath, or the placeholder texture
 * when the seat is empty. The static comparison orders occupied seats ahead of empty ones.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CasinoDice.Helpers;
using CasinoDice.Player;

namespace CasinoDice.Objects
{
    public class PlayerSlot
    {
        #region Private Variables

        private PlayerProfile m_PlayerProfile;
        private Vector2 m_Position;
        
        private SpriteFont m_NamesFont;
        private Texture2D m_Texture;

        #endregion

        #region Public Getters / Setters

        public Texture2D Texture
        { get { return m_Texture; } set { m_Texture = value; } }

        public Vector2 Position
        { get { return m_Position; } set { m_Position = value; } }

        public PlayerProfile PlayerProfile
        { get { return m_PlayerProfile; } set { m_PlayerProfile = value; } }

        /// <summary>
        /// Built again on each read from Position, truncating to int. The 80 by 80 size matches the
        /// size that camera photos are decoded to, so the tap area covers the drawn photo.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return new Rectangle((int)Position.X, (int)Position.Y, 80, 80);
            }
        }
        #endregion

        public PlayerSlot()
        {
            m_Texture = AssetHelper.Get<Texture2D>("PlaceHolder");
            m_NamesFont = AssetHelper.Get<SpriteFont>("PlayerSlotFont");
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (m_PlayerProfile != null)
            {
                spriteBatch.Draw(m_PlayerProfile.Photo, m_Position, Color.White);

                // Names longer than seven characters are cut to their first seven, so "Champion1"
                // shows as "Champio". The text sits 100 below the slot's top, clear of the 80-high
                // photo.
                if (m_PlayerProfile.Name.Length > 7)
                    spriteBatch.DrawString(m_NamesFont, m_PlayerProfile.Name.Substring(0, 7), new Vector2(m_Position.X, m_Position.Y + 100.0f), Color.Gold);
                else
                    spriteBatch.DrawString(m_NamesFont, m_PlayerProfile.Name, new Vector2(m_Position.X, m_Position.Y + 100.0f), Color.Gold);
            }
            else
            {
                spriteBatch.Draw(m_Texture, m_Position, Color.White);
            }
        }

        /// <summary>
        /// Returns -1 when only A has a profile and 1 when only B has one, so occupied seats sort
        /// first. Two occupied or two empty seats compare as equal, which leaves their relative
        /// order to the sort.
        /// </summary>
        public static int PlayerSlotProfileSort(PlayerSlot slotA, PlayerSlot slotB)
        {
            if (slotA.PlayerProfile == null)
            {
                if (slotB.PlayerProfile == null)
                    return 0;
                else
                    return 1;
            }
            else if (slotB.PlayerProfile == null)
            {
                return -1;
            }

            return 0;
        }
    }
}
