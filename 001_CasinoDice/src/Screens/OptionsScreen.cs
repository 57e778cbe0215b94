/*
 * A settings screen with two copies of a colour spectrum: touching or dragging on one sets the
 * normal die colour, on the other the held die colour, in GameState.GameSettings. A chip button
 * toggles sound. Save writes the settings and returns to a new MenuScreen. Activate copies the
 * spectrum's pixels into an [x, y] array once. HandleInput then turns a touch into a colour by
 * subtracting the picker's top-left offset and indexing that array. Two sample dice, one held, are
 * drawn next to the pickers. The pause input also returns to the menu but does not call
 * SaveGameSetting, although the in-memory setting changes stay.
 */
#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using GameStateManagement;
using CasinoDice.Objects;
using CasinoDice.Helpers;
#endregion Using Statements

namespace CasinoDice.Screens
{
    class OptionsScreen : GameScreen
    {
        private Texture2D colorPickerTexture;
        /// <summary>
        /// Pixel colours of the spectrum texture, indexed [x, y] from its top-left corner.
        /// </summary>
        private Color[,] colorPicker2DColors;
        private Dice die;
        private Dice dieHeld;
        private Button saveSettingsButton;
        private Button m_SoundOnOffButton;
        public TouchLocationState TouchLocationStates = TouchLocationState.Pressed | TouchLocationState.Moved;

        public override void Activate(bool instancePreserved)
        {
            GameState.GameMode = GameMode.ClassicGame;

            colorPickerTexture = AssetHelper.Get<Texture2D>("ColorSpectrum");
            // Converted once per activation, so reading a colour on touch is a single array lookup
            // instead of a texture read.
            colorPicker2DColors = this.TextureTo2DArray(colorPickerTexture);

            // A sample die showing six, placed at x 350 beside the normal-colour picker that
            // starts at y 100.
            die = new Dice(0);
            die.CurrentValue = 6;
            die.Position = new Vector2(350, 135);

            dieHeld = new Dice(0);
            // The second sample is marked held and placed beside the held-colour picker at y 300.
            dieHeld.Held = true;
            dieHeld.CurrentValue = 6;
            dieHeld.Position = new Vector2(350, 335);

            // Placed at (20, 700); its label is centred on (240, 733) in Draw.
            saveSettingsButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"), new Vector2(20, 700));
            saveSettingsButton.ClickedEvent +=new Button.Clicked(saveSettingsButton_ClickedEvent);

            InitializeSoundOnOffButton();

            base.Activate(instancePreserved);
        }

        private void InitializeSoundOnOffButton()
        {
            m_SoundOnOffButton = new Button(AssetHelper.Get<Texture2D>("SoundChip"), new Vector2(180, 500));
            // The chip starts at 0.75 scale, with zoom limits set between 0.75 and 0.85.
            m_SoundOnOffButton.Sprite.Scale = new Vector2(.75f, .75f);
            m_SoundOnOffButton.Sprite.MinZoomSize = new Vector2(.75f, .75f);
            m_SoundOnOffButton.Sprite.MaxZoomSize = new Vector2(.85f, .85f);
            m_SoundOnOffButton.ClickedEvent += new Button.Clicked(m_SoundOnOffButton_ClickedEvent);

            // When sound is already off on activation, the muted chip texture is shown, so the
            // button matches the stored setting.
            if (!GameState.GameSettings.SoundOn)
            {
                m_SoundOnOffButton.EnabledTexture = AssetHelper.Get<Texture2D>("NoSoundChip2");
            }
        }

        /// <summary>
        /// Flips SoundOn and swaps the chip texture to match. The change stays in memory until Save
        /// calls SaveGameSetting.
        /// </summary>
        void m_SoundOnOffButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.GameSettings.SoundOn)
            {
                GameState.GameSettings.SoundOn = false;
                m_SoundOnOffButton.EnabledTexture = AssetHelper.Get<Texture2D>("NoSoundChip2");
            }
            else
            {
                GameState.GameSettings.SoundOn = true;
                m_SoundOnOffButton.EnabledTexture = AssetHelper.Get<Texture2D>("SoundChip");
            }
        }

        private void saveSettingsButton_ClickedEvent(Button button, EventArgs e)
        {
            // Settings are written before leaving, and the menu is added as a new screen rather
            // than uncovered.
            CasinoDiceGame.SaveGameSetting();
            this.ExitScreen();
            this.ScreenManager.AddScreen(new MenuScreen(), null);
        }

        public override void Draw(GameTime gameTime)
        {
			//Clear the background to black before drawing the screen.
			ScreenManager.GraphicsDevice.Clear(Color.Black);
            try
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                spriteBatch.Begin();
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Die Color", new Vector2(10, 80), Color.White);
                // The picker is drawn at (10, 100); HandleInput builds its hit rectangle from the
                // same offset.
                spriteBatch.Draw(colorPickerTexture, new Vector2(10, 100), Color.White);

                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Held Die Color", new Vector2(10, 280), Color.White);
                // The same texture is drawn again at (10, 300) for the held-die colour; this
                // offset also has to match HandleInput.
                spriteBatch.Draw(colorPickerTexture, new Vector2(10, 300), Color.White);

                die.Draw(spriteBatch);
                dieHeld.Draw(spriteBatch);

                Vector2 size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("SETTINGS");
                // The half-size origin centres the title on (240, 40).
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "SETTINGS", new Vector2(240, 40), Color.Gold, 0, new Vector2(size.X / 2, size.Y / 2), 1f, SpriteEffects.None, 0);

                saveSettingsButton.Draw(spriteBatch);
                size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Save Settings");
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Save Settings", new Vector2(240, 733), Color.Yellow, 0, new Vector2(size.X / 2, size.Y / 2), 1f, SpriteEffects.None, 0);

                m_SoundOnOffButton.Draw(spriteBatch);

                spriteBatch.End();
            }
            catch (Exception ex)
            {
                dosomethingwithex(ex);
            }
		}

        private void dosomethingwithex(Exception ex)
        {
            
        }

        public override void HandleInput(GameTime gameTime, InputState input)
        {
           // These rectangles must match the draw positions in Draw, or touches would pick colours
           // from the wrong pixels.
           Rectangle dieColorRectangle = new Rectangle(10, 100, colorPickerTexture.Width, colorPickerTexture.Height);
           Rectangle heldDieColorRectangle = new Rectangle(10, 300, colorPickerTexture.Width, colorPickerTexture.Height);

            foreach (TouchLocation tl in input.TouchState)
            {
                // Only pressed and moved contacts count, so dragging across a picker keeps
                // updating the colour while a released touch is ignored.
                if (tl.State != TouchLocationState.Pressed && tl.State != TouchLocationState.Moved)
                    continue;

                // A 1x1 rectangle makes the hit test equal to testing whether the touch point lies
                // inside the picker.
                var TouchRect = new Rectangle((int)tl.Position.X, (int)tl.Position.Y, 1, 1);
                if (TouchRect.Intersects(dieColorRectangle))
                {
                    // Subtracting the picker's (10, 100) origin gives pixel coordinates; a touch
                    // at (60, 150) selects colorPicker2DColors[50, 50]. The point is inside the
                    // rectangle, so the truncated indices fall within the texture.
                    Vector2 selectCoords = new Vector2(-10 + tl.Position.X, -100 + tl.Position.Y);
                    //Set the selected color
                    GameState.GameSettings.DieColor = colorPicker2DColors[(int)selectCoords.X, (int)selectCoords.Y];
                }

                if (TouchRect.Intersects(heldDieColorRectangle))
                {
                    // Same mapping with the (10, 300) origin; a touch at (60, 340) selects [50,
                    // 40].
                    Vector2 selectCoords = new Vector2(-10 + tl.Position.X, -300 + tl.Position.Y);
                    //Set the selected color
                    GameState.GameSettings.DieHeldColor = colorPicker2DColors[(int)selectCoords.X, (int)selectCoords.Y];
                }
            }

            // Leaving through pause goes back to the menu without saving to storage.
            if (input.IsPauseGame(null))
            {
                this.ExitScreen();
                this.ScreenManager.AddScreen(new MenuScreen(), null);
            }

            // The buttons get the input after the colour pickers, in the same frame.
            saveSettingsButton.HandleInput(input);
            m_SoundOnOffButton.HandleInput(input);
            base.HandleInput(gameTime, input);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            saveSettingsButton.Update(gameTime);

            m_SoundOnOffButton.Update(gameTime);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// GetData returns the pixels row by row, so pixel (x, y) is at x + y * Width in the flat
        /// array. For a 200-pixel-wide texture, (3, 2) comes from index 3 + 2 * 200 = 403. The
        /// result is indexed [horizontal, vertical], which is the order HandleInput uses.
        /// </summary>
        private Color[,] TextureTo2DArray(Texture2D Texture)
        {
            Color[] colorsTextureArray = new Color[Texture.Width * Texture.Height];
            // Extract the 1D color array that represents the texture
            Texture.GetData(colorsTextureArray);
            // Create the 2D output array (format: output[horizontal, vertical])
            Color[,] output = new Color[Texture.Width, Texture.Height];
            // Iterate through the color array, placing each element at the correct 2D position.
            for (int horizontal = 0; horizontal < Texture.Width; horizontal++)
            {
                for (int vertical = 0; vertical < Texture.Height; vertical++)
                {
                    output[horizontal, vertical] = colorsTextureArray[horizontal + vertical * Texture.Width];
                }
            }
            // Return the output array that holds the 2D texture data.
            return output;
        }
    }
}
