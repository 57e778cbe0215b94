/*
 * Draws a slot that shows a player's photo and name, or a placeholder texture when no profile is
 * set, and keeps a bounds rectangle at its position. Update must run before Rectangle is read,
 * since it recomputes the bounds from Position on each call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Phone.Tasks;

using CasinoDice.Helpers;
using CasinoDice.Player;

namespace CasinoDice.Objects
{
  public class ChooseExistingPlayerSlot
  {
    #region Fields

    PlayerProfile m_PlayerProfile;
    Texture2D     m_Texture;
    Vector2       m_Position;
    Rectangle     m_Rectangle;
    SpriteFont    m_NamesFont;

    #endregion

    #region Public Methods

    public Rectangle Rectangle
    {
      get { return m_Rectangle; }
      set { m_Rectangle = value; }
    }

    public Texture2D Texture
    {
      get { return m_Texture; }
      set { m_Texture = value; }
    }

    public Vector2 Position
    {
      get { return m_Position; }
      set { m_Position = value; }
    }

    public PlayerProfile PlayerProfile
    {
      get { return m_PlayerProfile; }
      set { m_PlayerProfile = value; }

    }

    #endregion

    #region Constructors
    /// <summary>
    /// Loads the placeholder texture and the name font through AssetHelper; the placeholder's size
    /// also sets the slot's bounds.
    /// </summary>
    public ChooseExistingPlayerSlot()
    {
      m_Texture = AssetHelper.Get<Texture2D>("PlaceHolder");
      m_NamesFont = AssetHelper.Get<SpriteFont>("PlayerSlotFont");
    }
    #endregion

    #region Update
    public void Update(GameTime gameTime)
    {
      // Bounds always use the placeholder's width and height, even when a profile photo is drawn
      // instead. A value set through Rectangle is overwritten here.
      m_Rectangle = new Rectangle((int)Position.X, (int)Position.Y, m_Texture.Width, m_Texture.Height);
    }
    #endregion

    #region Draw

    public void Draw(SpriteBatch spriteBatch)
    {

      if (m_PlayerProfile != null)
      {
        spriteBatch.Draw(m_PlayerProfile.Photo, m_Position, Color.White);



        // Names longer than seven characters are cut to their first seven. The name is drawn in
        // gold 90 pixels below the slot's top, so a nine-letter name shows only its first seven
        // letters.
        if (m_PlayerProfile.Name.Length > 7)
        {
          spriteBatch.DrawString(
            m_NamesFont,
            m_PlayerProfile.Name.Substring(0, 7),
            new Vector2(m_Position.X, m_Position.Y + 90),
            Color.Gold);
        }
        else
        {
          spriteBatch.DrawString(
            m_NamesFont,
            m_PlayerProfile.Name,
            new Vector2(m_Position.X, m_Position.Y + 90),
            Color.Gold);
        }
      }
      else
      {
        spriteBatch.Draw(m_Texture, m_Position, Color.White);
      }

      
    }

    #endregion






  }
}
