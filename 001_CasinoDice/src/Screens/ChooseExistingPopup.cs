/*
 * A popup screen that lists saved player profiles not already in play as slots on a fixed grid.
 * Tapping a slot adds that profile to the game while fewer than three players are in it. Holding a
 * slot opens a delete confirmation on top of this screen. Construction loads the profiles through
 * GameState.PlayerManager and builds the slots. The grid positions are recomputed whenever the
 * slot list shrinks. A confirmed delete reloads the whole list from the player manager. The Back
 * button or the pause input closes the popup.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input.Touch;
using GameStateManagement;
using CasinoDice.Objects;
using CasinoDice.Helpers;
using CasinoDice.Player;
using Microsoft.Devices;
#endregion

namespace CasinoDice.Screens
{
    public class ChooseExistingPopup : GameScreen
    {
        #region Fields
        private Texture2D m_BackGroundTexture;
        /// <summary>
        /// The slots that are shown; each slot's index in this list decides its cell in the grid.
        /// </summary>
        private List<ChooseExistingPlayerSlot> m_ExistingPlayerSlotList;
        /// <summary>
        /// The full list of loaded profiles, including current players; slots are built only from
        /// the ones that pass the filter.
        /// </summary>
        private List<PlayerProfile> m_PlayerList;
        private Button m_BackButton;
        #endregion

        #region Initialization
        public ChooseExistingPopup()
        {
            // As a popup, the screen manager keeps the screens underneath instead of transitioning
            // them off.
            IsPopup = true;
            // Only taps and holds are enabled, which are the two gesture types HandleInput checks.
            EnabledGestures = GestureType.Tap | GestureType.Hold;
            InitializeBackButton();
            m_BackGroundTexture = AssetHelper.Get<Texture2D>("PopupBackground");
            InitExistingPlayers();
        }

        private void InitExistingPlayers()
        {
            // A new list is created on every call, so a reload after a delete discards all old
            // slots rather than appending to them.
            m_ExistingPlayerSlotList = new List<ChooseExistingPlayerSlot>();
            
            m_PlayerList = GameState.PlayerManager.LoadPlayers();
            foreach (PlayerProfile playerProfile in m_PlayerList)
            {
                // Profiles for which IsCurrentPlayer returns true are skipped, so a profile
                // already in the game is not offered again.
                if (GameState.PlayerManager.IsCurrentPlayer(playerProfile.ID) == false)
                {
                    ChooseExistingPlayerSlot playerSlot = new ChooseExistingPlayerSlot();
                    playerSlot.PlayerProfile = playerProfile;
                    m_ExistingPlayerSlotList.Add(playerSlot);
                }
            }

            CreatePlayerProfileGrid();
        }

        /// <summary>
        /// Lays slots out four per row at x 40, 150, 260, 370 and rows at y 224, 360, 496. For
        /// example, index 5 goes to column 5 % 4 = 1 and row 5 / 4 = 1, giving (150, 360). Slots
        /// past the twelfth are not positioned here. Rerunning this after a removal shifts later
        /// slots back to close the gap.
        /// </summary>
        private void CreatePlayerProfileGrid()
        {
            if (m_ExistingPlayerSlotList.Count >= 1)
            {
                m_ExistingPlayerSlotList[0].Position = new Vector2(40, 224);
            }
            if (m_ExistingPlayerSlotList.Count >= 2)
            {
                m_ExistingPlayerSlotList[1].Position = new Vector2(150, 224);
            }
            if (m_ExistingPlayerSlotList.Count >= 3)
            {
                m_ExistingPlayerSlotList[2].Position = new Vector2(260, 224);
            }
            if (m_ExistingPlayerSlotList.Count >= 4)
            {
                m_ExistingPlayerSlotList[3].Position = new Vector2(370, 224);
            }
            if (m_ExistingPlayerSlotList.Count >= 5)
            {
                m_ExistingPlayerSlotList[4].Position = new Vector2(40, 360);
            }
            if (m_ExistingPlayerSlotList.Count >= 6)
            {
                m_ExistingPlayerSlotList[5].Position = new Vector2(150, 360);
            }
            if (m_ExistingPlayerSlotList.Count >= 7)
            {
                m_ExistingPlayerSlotList[6].Position = new Vector2(260, 360);
            }
            if (m_ExistingPlayerSlotList.Count >= 8)
            {
                m_ExistingPlayerSlotList[7].Position = new Vector2(370, 360);
            }
            if (m_ExistingPlayerSlotList.Count >= 9)
            {
                m_ExistingPlayerSlotList[8].Position = new Vector2(40, 496);
            }
            if (m_ExistingPlayerSlotList.Count >= 10)
            {
                m_ExistingPlayerSlotList[9].Position = new Vector2(150, 496);
            }
            if (m_ExistingPlayerSlotList.Count >= 11)
            {
                m_ExistingPlayerSlotList[10].Position = new Vector2(260, 496);
            }
            if (m_ExistingPlayerSlotList.Count >= 12)
            {
                m_ExistingPlayerSlotList[11].Position = new Vector2(370, 496);
            }
        }

        private void InitializeBackButton()
        {
            // Positioned at (20, 720); its "Back" label is drawn separately in Draw, centred at
            // (240, 753).
            m_BackButton = new Button(AssetHelper.Get<Texture2D>("EmptyGameButton"), new Vector2(20, 720));
            m_BackButton.ClickedEvent += new Button.Clicked(m_BackButton_ClickedEvent);
        }
        #endregion

        #region Button Events

        private void m_BackButton_ClickedEvent(Button button, EventArgs e)
        {
            this.ExitScreen();
        }

        #endregion

        #region HandleInput
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            foreach (GestureSample gs in input.Gestures)
            {
                // A 10x10 hit box whose top-left corner is the gesture point, tested against each
                // slot's rectangle.
                Rectangle TouchRectangle = new Rectangle((int)gs.Position.X, (int)gs.Position.Y, 10, 10);
                //Tap a Player Profile to Add it to the game
                if (gs.GestureType == GestureType.Tap && GameState.PlayerManager.PlayerCount < 3)
                {
                    // The player-count check runs once per gesture, before this loop starts.
                    for (int i = 0; i < m_ExistingPlayerSlotList.Count; i++)
                    {
                        if (TouchRectangle.Intersects(m_ExistingPlayerSlotList[i].Rectangle))
                        {
                            GameState.PlayerManager.AddPlayer(m_ExistingPlayerSlotList[i].PlayerProfile);
                            this.m_ExistingPlayerSlotList.RemoveAt(i);
                            // RemoveAt moves the next slot down into index i, so i is stepped back
                            // to test that slot as well rather than skip it.
                            i--;
                            // Regridding right after the removal puts the remaining slots in their
                            // new cells within the same frame.
                            CreatePlayerProfileGrid();
                        }
                    }
                }
                
                if (gs.GestureType == GestureType.Hold)
                {
                    // Only the first slot under the hold is used; the break stops a second
                    // confirmation popup from opening for the same gesture.
                    for (int i = 0; i < m_ExistingPlayerSlotList.Count; i++)
                    {
                        if (TouchRectangle.Intersects(m_ExistingPlayerSlotList[i].Rectangle))
                        {
                            ConfirmDeletePopup popup = new ConfirmDeletePopup(m_ExistingPlayerSlotList[i].PlayerProfile);
                            // The subscription lets this popup rebuild its list once the profile
                            // is deleted.
                            popup.DeletedEvent+=new ConfirmDeletePopup.Deleted(popup_DeletedEvent);
                            // A 100 ms vibration confirms the hold before the confirmation popup
                            // appears.
                            VibrateController.Default.Start(TimeSpan.FromMilliseconds(100));
                            this.ScreenManager.AddScreen(popup, null);

                            break;
                        }
                    }
                }
            }

            // The Back button gets the same input after the gestures have been processed.
            m_BackButton.HandleInput(input);

            // Passing null checks the pause input from any player, which closes the popup just
            // like the Back button.
            if (input.IsPauseGame(null))
            {
                this.ExitScreen();
            }

            base.HandleInput(gameTime, input);
        }

        /// <summary>
        /// Reloads from the player manager, so the deleted profile drops out and current players
        /// stay filtered out.
        /// </summary>
        private void popup_DeletedEvent()
        {
            InitExistingPlayers();
        }
        #endregion

        #region Update
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            foreach (ChooseExistingPlayerSlot playerSlot in m_ExistingPlayerSlotList)
            {
                playerSlot.Update(gameTime);
            }
            m_BackButton.Update(gameTime);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            // The background is stretched over the full 480x800 screen before anything else is
            // drawn.
            spriteBatch.Draw(m_BackGroundTexture, new Rectangle(0, 0, 480, 800), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0f);

            m_BackButton.Draw(spriteBatch);

            // The measured size is used as the origin at half width and half height, which centres
            // the label on (240, 753).
            Vector2 size = AssetHelper.Get<SpriteFont>("GameMenuFont").MeasureString("Back");
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), "Back", new Vector2(240, 753), Color.Yellow, 0, new Vector2(size.X / 2, size.Y / 2), 1f, SpriteEffects.None, 0);


            // With no slots left, whether none were loaded or all were added, a three-line message
            // is drawn instead of the grid.
            if (m_ExistingPlayerSlotList.Count == 0)
            {
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("MainFont"), "No existing players exists.", new Vector2(25, 210), Color.Yellow);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("MainFont"), "Added players will be", new Vector2(25, 240), Color.Yellow);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("MainFont"), "displayed here.", new Vector2(25, 270), Color.Yellow);
            }
            else
            {
                foreach (ChooseExistingPlayerSlot playerSlot in m_ExistingPlayerSlotList)
                {
                    playerSlot.Draw(spriteBatch);
                }
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }
        #endregion
    }
}
