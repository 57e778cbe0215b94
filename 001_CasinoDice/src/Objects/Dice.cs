/*
 * One die: a face value, a held flag toggled by tapping its button, and a fixed screen slot. Roll
 * picks the face from a random number and sizes the button to the drawn sprite. Update keeps the
 * hit area in step with Position, and Draw picks the sprite set and tint from the current game
 * mode. It reads textures through AssetHelper, so a die must be created only after loading has
 * finished.
 */
using CasinoDice.Helpers;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System;

namespace CasinoDice.Objects
{
    public class Dice
    {
        /// <summary>
        /// 0 means not rolled yet; Draw and Update treat only 1 to 6 as a face.
        /// </summary>
        public int CurrentValue;
        public bool Held;
        public Button DiceButton;
        public Vector2 Position;
        public Vector2 RolledPosition;

        int Index;
        Color m_normalColor;
        Color m_heldColor;

        /// <summary>
        /// A zero alpha counts as unset, so the default (transparent) colour, or any fully
        /// transparent colour assigned, is replaced by White on read.
        /// </summary>
        public Color HeldColor
        {
            get
            {
                if (m_heldColor.A == 0)
                {
                    m_heldColor = Color.White;
                }
                return m_heldColor;
            }
            set
            {
                m_heldColor = value;
            }
        }

        /// <summary>
        /// Same zero-alpha rule as HeldColor, falling back to BlueViolet.
        /// </summary>
        public Color NormalColor
        {
            get
            {
                if (m_normalColor.A == 0)
                {
                    m_normalColor = Color.BlueViolet;
                }
                return m_normalColor;
            }
            set
            {
                m_normalColor = value;
            }
        }

        /// <summary>
        /// Needs the "Blank" texture already loaded. Dice are laid out in one row: index 0 sits at
        /// x=20 and index 4 at x=20+360=380, all at y=720.
        /// </summary>
        public Dice(int index)
        {
            DiceButton = new Button(AssetHelper.Get<Texture2D>("Blank"), Vector2.Zero);
            DiceButton.ClickedEvent += new Button.Clicked(DiceButton_ClickedEvent);
            Index = index;
            Position = new Vector2(20 + (90 * index), 720);
        }

        /// <summary>
        /// Tapping a die flips its held state.
        /// </summary>
        void DiceButton_ClickedEvent(Button button, EventArgs e)
        {
            if (Held)
            {
                Held = false;
            }
            else
            {
                Held = true;
            }
        }

        public void Roll()
        {

            // The value is cast to int and mapped in bands of 100, for example 347 gives 3.
            // Anything from 600 upward, or outside the 100 to 599 bands, falls through to 6.
            int randomIndex = (int)GameState.RandomBetween(100, 699);

            if (randomIndex >= 100 && randomIndex <= 199)
            {
                CurrentValue = 1;
            }
            else if (randomIndex >= 200 && randomIndex <= 299)
            {
                CurrentValue = 2;

            }
            else if (randomIndex >= 300 && randomIndex <= 399)
            {
                CurrentValue = 3;

            }
            else if (randomIndex >= 400 && randomIndex <= 499)
            {
                CurrentValue = 4;

            }
            else if (randomIndex >= 500 && randomIndex <= 599)
            {
                CurrentValue = 5;
            }
            else
            {
                CurrentValue = 6;
            }

            DiceButton.Position = Position;
            // The hit rectangle is half the texture's size because Draw renders at scale 0.5. It
            // is always measured from the red texture, whichever colour is drawn.
            DiceButton.Rectangle = new Rectangle((int)Position.X, (int)Position.Y, (AssetHelper.Get<Texture2D>("DiceRed" + CurrentValue.ToString())).Width / 2, (AssetHelper.Get<Texture2D>("DiceRed" + CurrentValue.ToString())).Height / 2);
        }

        /// <summary>
        /// Returns the die to the unrolled state so it is hidden and no longer held.
        /// </summary>
        public void ResetDice()
        {
            CurrentValue = 0;
            Held = false;
            DiceButton.Enabled = true;
        }

        internal void Update(GameTime gameTime)
        {
            if (CurrentValue > 0)
            {
                // Rebuilding the rectangle each frame keeps the hit area on the die if Position
                // changes after a roll.
                DiceButton.Rectangle = new Rectangle((int)Position.X, (int)Position.Y, (AssetHelper.Get<Texture2D>("DiceRed" + CurrentValue.ToString())).Width / 2, (AssetHelper.Get<Texture2D>("DiceRed" + CurrentValue.ToString())).Height / 2);
            }
            DiceButton.Update(gameTime);
        }

        internal void Draw(SpriteBatch spriteBatch)
        {
            // Unrolled dice (value 0) draw nothing, including their button.
            if (CurrentValue > 0 && CurrentValue < 7)
            {
                if (Held)
                {
                    // Casino mode uses separate yellow (held) and red textures, untinted. Classic
                    // mode uses white textures tinted with the settings' held and normal colours.
                    if (GameState.GameMode == GameMode.CasinoGame)
                    {
                        spriteBatch.Draw(
                            AssetHelper.Get<Texture2D>("DiceYellow" + CurrentValue.ToString()),
                            Position, null, Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(
                           AssetHelper.Get<Texture2D>("DiceWhite" + CurrentValue.ToString()),
                           Position, null, GameState.GameSettings.DieHeldColor, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                    }
                }
                else
                {
                    if (GameState.GameMode == GameMode.CasinoGame)
                    {
                        spriteBatch.Draw(
                            AssetHelper.Get<Texture2D>("DiceRed" + CurrentValue.ToString()),
                            Position, null, Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(
                           AssetHelper.Get<Texture2D>("DiceWhite" + CurrentValue.ToString()),
                          Position, null, GameState.GameSettings.DieColor, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                    }
                }
                DiceButton.Draw(spriteBatch);
            }
        }

        internal void HandleInput(GameStateManagement.InputState input)
        {
            DiceButton.HandleInput(input);
        }
    }
}
