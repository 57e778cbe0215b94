/*
 * Runs the game screen of a turn-based dice game for up to four score boards. It builds category
 * buttons with blank textures and a roll button, passes touch input to the dice and buttons, and
 * draws the current player's portrait, board and scores beside a live leaderboard. A turn goes
 * like this: a roll click advances the shared roll state, sends a casino chip rolling off and
 * rolls the unheld dice; a category tap then writes a score into the current player's ScoreBoard
 * and calls MoveToNextPlayer. That method disables all input and either raises
 * GameState.MovingToNextPlayer, so Update runs FadeOut until SetNextPlayer resets chips, dice and
 * buttons, or resets at once in a single-player game. Turn state (current player, roll state,
 * dice, boards) lives in the static GameState, which lets Activate rebuild a resumed game from it.
 * Game over is checked on every Update and on each player change, and it replaces this screen with
 * GameOverScreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using GameStateManagement;
using CasinoDice.Objects;
using CasinoDice.Helpers;
using CasinoDice.Extensions;
namespace CasinoDice.Screens
{
    /// <summary>
    /// Screen objects live here, but the turn itself (player index, roll number, dice, boards) is
    /// kept in GameState, so anything changed there is seen by the next Update and Draw.
    /// </summary>
    class CasinoGameplayScreen : GameScreen
    {
        #region Private fields

        /// <summary>
        /// Drawn stretched over the full 480x800 area, under everything else.
        /// </summary>
        private Texture2D m_BackGroundTexture;

        /// <summary>
        /// Disabled on every click. The red and blue chips leaving the screen re-enable it, and so
        /// does SetNextPlayer at the start of each turn.
        /// </summary>
        private Button m_RollButton;

        private Texture2D m_RollButtonBlankTexture;

        /// <summary>
        /// The red chip rolls off on the first roll. Its rotation is in radians and its position is
        /// the chip's centre, because DrawRollChips uses a half-size origin.
        /// </summary>
        private Texture2D m_RollButtonRedChip;
        private float m_RedChipRotation = 0;
        private bool m_RedChipRolling = false;
        private Vector2 m_RedChipPosition;

        /// <summary>
        /// The blue chip rolls off on the second roll; once it has left it re-enables the roll
        /// button, as the red chip does.
        /// </summary>
        private Texture2D m_RollButtonBlueChip;
        private float m_BlueChipRotation = 0;
        private bool m_BlueChipRolling = false;
        private Vector2 m_BlueChipPosition;

        /// <summary>
        /// The green chip rolls off on the third roll, and leaving does not re-enable the roll
        /// button.
        /// </summary>
        private Texture2D m_RollButtonGreenChip;
        private float m_GreenChipRotation = 0;
        private bool m_GreenChipRolling = false;
        private Vector2 m_GreenChipPosition;

        /// <summary>
        /// Both textures are created with only a size, and no pixel data is set on them in this
        /// class. The disabled texture is the same object, so enabled and disabled buttons draw
        /// alike.
        /// </summary>
        private Texture2D m_ButtonTexture;
        private Texture2D m_DiceButtonTexture;
        /// <summary>
        /// One button per score category, plus the wider dice category. Each one is enabled only
        /// while the current player has not taken that category.
        /// </summary>
        private Button m_OneButton;
        private Button m_TwoButton;
        private Button m_ThreeButton;
        private Button m_FourButton;
        private Button m_FiveButton;
        private Button m_SixButton;
        private Button m_ThreeOfAKindButton;
        private Button m_FourOfAKindButton;
        private Button m_FullHouseButton;
        private Button m_StraightButton;
        private Button m_ChanceButton;
        private Button m_DiceButton;

        /// <summary>
        /// Grey level from 0 to 255, used as the RGB tint of the current player's portrait, name
        /// and total. Lowering it darkens them during a player change.
        /// </summary>
        private float m_AlphaValue = 255;
        
        /// <summary>
        /// Step per fade tick. From 255 the level reaches 0 or below after 32 ticks, because 255 −
        /// 8×32 = −1.
        /// </summary>
        private float m_FadeIncrement = -8;
        /// <summary>
        /// Seconds left until the next fade tick. It is reset to 0.015 rather than carrying the
        /// remainder, so at most one step happens per Update.
        /// </summary>
        private double m_FadeDelay = 0.015;

        /// <summary>
        /// Set in the constructor and read in Activate, which then either creates fresh dice and
        /// boards or restores button states from the saved game.
        /// </summary>
        private bool IsResume = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Turn state is set up here. Buttons and textures wait for Activate, which needs
        /// ScreenManager's graphics device.
        /// </summary>
        public CasinoGameplayScreen(bool resume)
        {
            GameState.GameMode = GameMode.CasinoGame;
            IsResume = resume;
            if (!resume)
                NewGame();
            else
                GameState.ResumeGame(GameState.SaveState);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// A category is enabled only if the current player's saved score shows it untaken. This
        /// must run after InitializeButtons, because it writes to those buttons.
        /// </summary>
        private void InitializeScreenFromResume(SaveState saveState)
        {
            m_OneButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].OneTaken;
            m_TwoButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].TwoTaken;
            m_ThreeButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].ThreeTaken;
            m_FourButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].FourTaken;
            m_FiveButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].FiveTaken;
            m_SixButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].SixTaken;
            m_ThreeOfAKindButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].ThreeOfAKindTaken;
            m_FourOfAKindButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].FourOfAKindTaken;
            m_FullHouseButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].FullHouseTaken;
            m_StraightButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].StraightTaken;
            m_ChanceButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].ChanceTaken;
            m_DiceButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].DiceTaken;
        }

        /// <summary>
        /// The six number buttons sit on a row at y=230, 70 px apart from x=30. The five
        /// combination buttons are on a row at y=370, and the dice button is at (160,500). The
        /// score texts in DrawCurrentPlayerScore are placed inside these areas.
        /// </summary>
        private void InitializeButtons()
        {
            m_ButtonTexture = new Texture2D(ScreenManager.GraphicsDevice, 52, 106);
            m_DiceButtonTexture = new Texture2D(ScreenManager.GraphicsDevice, 160, 84);
            m_OneButton = new Button(m_ButtonTexture, new Vector2(30, 230));
            m_OneButton.DisabledTexture = m_ButtonTexture;
            m_OneButton.ClickedEvent += new Button.Clicked(m_OneButton_ClickedEvent);
            m_TwoButton = new Button(m_ButtonTexture, new Vector2(100, 230));
            m_TwoButton.DisabledTexture = m_ButtonTexture;
            m_TwoButton.ClickedEvent += new Button.Clicked(m_TwoButton_ClickedEvent);
            m_ThreeButton = new Button(m_ButtonTexture, new Vector2(170, 230));
            m_ThreeButton.DisabledTexture = m_ButtonTexture; m_ThreeButton.ClickedEvent += new Button.Clicked(m_ThreeButton_ClickedEvent);
            m_FourButton = new Button(m_ButtonTexture, new Vector2(240, 230));
            m_FourButton.DisabledTexture = m_ButtonTexture; m_FourButton.ClickedEvent += new Button.Clicked(m_FourButton_ClickedEvent);
            m_FiveButton = new Button(m_ButtonTexture, new Vector2(310, 230));
            m_FiveButton.DisabledTexture = m_ButtonTexture; m_FiveButton.ClickedEvent += new Button.Clicked(m_FiveButton_ClickedEvent);
            m_SixButton = new Button(m_ButtonTexture, new Vector2(380, 230));
            m_SixButton.DisabledTexture = m_ButtonTexture;
            m_SixButton.ClickedEvent += new Button.Clicked(m_SixButton_ClickedEvent);

            m_ThreeOfAKindButton = new Button(m_ButtonTexture, new Vector2(50, 370));
            m_ThreeOfAKindButton.DisabledTexture = m_ButtonTexture;
            m_ThreeOfAKindButton.ClickedEvent += new Button.Clicked(m_ThreeOfAKindButton_ClickedEvent);
            m_FourOfAKindButton = new Button(m_ButtonTexture, new Vector2(130, 370));
            m_FourOfAKindButton.DisabledTexture = m_ButtonTexture;
            m_FourOfAKindButton.ClickedEvent += new Button.Clicked(m_FourOfAKindButton_ClickedEvent);
            m_FullHouseButton = new Button(m_ButtonTexture, new Vector2(200, 370));
            m_FullHouseButton.DisabledTexture = m_ButtonTexture;
            m_FullHouseButton.ClickedEvent += new Button.Clicked(m_FullHouseButton_ClickedEvent);
            m_StraightButton = new Button(m_ButtonTexture, new Vector2(280, 370));
            m_StraightButton.DisabledTexture = m_ButtonTexture;
            m_StraightButton.ClickedEvent += new Button.Clicked(m_StraightButton_ClickedEvent);
            m_ChanceButton = new Button(m_ButtonTexture, new Vector2(370, 370));
            m_ChanceButton.DisabledTexture = m_ButtonTexture;
            m_ChanceButton.ClickedEvent += new Button.Clicked(m_ChanceButton_ClickedEvent);
            m_DiceButton = new Button(m_DiceButtonTexture, new Vector2(160, 500));
            m_DiceButton.DisabledTexture = m_DiceButtonTexture;
            m_DiceButton.ClickedEvent += new Button.Clicked(m_DiceButton_ClickedEvent);
        }

        /// <summary>
        /// Every category handler follows the same pattern. It ignores taps at Roll0, when nothing
        /// has been rolled this turn. It disables its own button so the category cannot be picked
        /// again, writes the score for the current dice into the current player's board, plays a
        /// sound chosen by that score, and hands over to MoveToNextPlayer.
        /// </summary>
        private void m_DiceButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_DiceButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice = Scoring.GetYScore(GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice);
                MoveToNextPlayer();
            } 
        }

        private void m_ChanceButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_ChanceButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Chance = Scoring.GetDiceScore(GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Chance);
                MoveToNextPlayer();
            }
        }

        private void m_StraightButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_StraightButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Straight = Scoring.GetStraightScore(GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Straight);
                MoveToNextPlayer();
            }
        }

        private void m_FullHouseButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_FullHouseButton.Enabled = false;
                // Full house is stored as a fixed 25 whenever Scoring reports any score above zero
                // for these dice, and as 0 otherwise.
                if (Scoring.GetFullHouseScore(GameState.DiceList) > 0)
                    GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouse = 25;
                else
                    GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouse = 0;
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouse);
                MoveToNextPlayer();
            }
        }

        private void m_FourOfAKindButton_ClickedEvent(Button button, EventArgs e)
        {
            if(GameState.CurrentRollState != RollState.Roll0)
            {
                m_FourOfAKindButton.Enabled = false;
                // The first argument is how many matching dice are required: 4 here, 3 in the
                // three-of-a-kind handler.
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKind = Scoring.GetNumOfAKindScore(4,GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKind);
                MoveToNextPlayer();
            }
        }

        private void m_ThreeOfAKindButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_ThreeOfAKindButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKind = Scoring.GetNumOfAKindScore(3, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKind);
                MoveToNextPlayer();
            }
        }

        private void m_SixButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_SixButton.Enabled = false;
                // The first argument is the face value being counted: 6 here, down to 1 in the one
                // handler.
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Six = Scoring.GetDiceNumberScore(6, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Six);
                MoveToNextPlayer();
            }
        }

        private void m_FiveButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_FiveButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Five = Scoring.GetDiceNumberScore(5, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Five);
                MoveToNextPlayer();
            }
        }

        private void m_FourButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_FourButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Four = Scoring.GetDiceNumberScore(4, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Four);
                MoveToNextPlayer();
            }
        }

        private void m_ThreeButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_ThreeButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Three = Scoring.GetDiceNumberScore(3, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Three);
                MoveToNextPlayer();
            }
        }

        private void m_TwoButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_TwoButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Two = Scoring.GetDiceNumberScore(2, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Two);
                MoveToNextPlayer();
            }
        }

        private void m_OneButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_OneButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].One = Scoring.GetDiceNumberScore(1, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].One);
                MoveToNextPlayer();
            }
        }

        /// <summary>
        /// Nothing plays while sound is off. A zero score plays "Click", and any other score plays
        /// "ScoreSound", so the player can hear whether the pick scored.
        /// </summary>
        private void PlayClickSound(int score)
        {
            if (GameState.GameSettings.SoundOn)
            {
                if (score == 0)
                    AssetHelper.Get<SoundEffect>("Click").Play();
                else
                    AssetHelper.Get<SoundEffect>("ScoreSound").Play();
            }
        }

        /// <summary>
        /// Runs only while MovingToNextPlayer is set. At 60 frames per second each frame lasts
        /// about 0.0167 s, which is more than the 0.015 s delay. That gives one step per frame, so
        /// the fade takes 32 frames, about 0.53 s.
        /// </summary>
        private void FadeOut(GameTime gameTime)
        { 
                m_FadeDelay -= gameTime.ElapsedGameTime.TotalSeconds;
                if (m_FadeDelay <= 0)
                {
                    m_FadeDelay = 0.015;
                    m_AlphaValue += m_FadeIncrement;
                    // When the fade ends, the flag is cleared first so Update stops calling
                    // FadeOut. The level goes back to 255 so the next player is drawn at full
                    // brightness, and only then does SetNextPlayer change the player.
                    if ((m_AlphaValue > 255f)||(m_AlphaValue<=0))
                    {
                        GameState.MovingToNextPlayer = false;
                        m_AlphaValue = 255;
                        SetNextPlayer();
                    }
                }
        }


        /// <summary>
        /// Moves to the next player and resets a whole turn: roll state, chips, dice, category
        /// buttons and the roll button.
        /// </summary>
        private void SetNextPlayer()
        {
            // Checked before the player index changes, so a game where every board is full leaves
            // for GameOverScreen at the end of the last turn.
            CheckForGameOver();
            // PlayerCount is treated as the highest player index. With PlayerCount 2, players 0, 1
            // and 2 take turns, and from player 2 the test 3 > 2 wraps back to 0.
            if (GameState.CurrentPlayer+1 > GameState.PlayerManager.PlayerCount)
                GameState.CurrentPlayer = 0;
            else
                GameState.CurrentPlayer += 1;
            // Roll0 makes the category handlers ignore taps and stops the dice from taking input
            // until the new player's first roll.
            GameState.CurrentRollState = RollState.Roll0;
            m_RedChipRolling = false;
            m_BlueChipRolling = false;
            m_GreenChipRolling = false;
            m_RedChipRotation = 0;
            m_BlueChipRotation = 0;
            m_GreenChipRotation = 0;
            // The same home positions that InitializeRollButton sets, so the chips are back on the
            // roll button, unrotated and still.
            m_RedChipPosition = new Vector2(180, 650);
            m_BlueChipPosition = new Vector2(240, 650);
            m_GreenChipPosition = new Vector2(310, 650);


            foreach (Dice dice in GameState.DiceList)
            {
                dice.ResetDice();
            }

            // Button states come from the new current player's Taken flags. The previous player's
            // choices do not carry over, because MoveToNextPlayer disabled everything.
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].OneTaken)
                m_OneButton.Enabled = false;
            else
                m_OneButton.Enabled = true;

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].TwoTaken)
                m_TwoButton.Enabled = false;
            else
                m_TwoButton.Enabled = true;

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeTaken)
                m_ThreeButton.Enabled = false;
            else
                m_ThreeButton.Enabled = true;

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourTaken)
                m_FourButton.Enabled = false;
            else
                m_FourButton.Enabled = true;
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FiveTaken)
                m_FiveButton.Enabled = false;
            else
                m_FiveButton.Enabled = true;
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].SixTaken)
                m_SixButton.Enabled = false;
            else
                m_SixButton.Enabled = true;
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKindTaken)
                m_ThreeOfAKindButton.Enabled = false;
            else
                m_ThreeOfAKindButton.Enabled = true;
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKindTaken)
                m_FourOfAKindButton.Enabled = false;
            else
                m_FourOfAKindButton.Enabled = true;
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouseTaken)
                m_FullHouseButton.Enabled = false;
            else
                m_FullHouseButton.Enabled = true;
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].StraightTaken)
                m_StraightButton.Enabled = false;
            else
                m_StraightButton.Enabled = true;
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].ChanceTaken)
                m_ChanceButton.Enabled = false;
            else
                m_ChanceButton.Enabled = true;
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
                m_DiceButton.Enabled = false;
            else
                m_DiceButton.Enabled = true;
            // Enabled so the new player can make a first roll.
            m_RollButton.Enabled = true;
        }


        /// <summary>
        /// Finishes the game only when every player's board has all categories taken. It runs from
        /// Update on every frame, as well as from SetNextPlayer.
        /// </summary>
        private void CheckForGameOver()
        {
                if (GameOver(true))
                {
                    ExitScreen();
                    ScreenManager.AddScreen(new GameOverScreen(), null);
                }
        }

        /// <summary>
        /// Disables every category button, every die and the roll button, so nothing can change
        /// while the fade runs or before the next reset.
        /// </summary>
        private void MoveToNextPlayer()
        {
            m_OneButton.Enabled = false;
            m_TwoButton.Enabled = false;
            m_ThreeButton.Enabled = false;
            m_FourButton.Enabled = false;
            m_FiveButton.Enabled = false;
            m_SixButton.Enabled = false;
            m_ThreeOfAKindButton.Enabled = false;
            m_FourOfAKindButton.Enabled = false;
            m_FullHouseButton.Enabled = false;
            m_StraightButton.Enabled = false;
            m_ChanceButton.Enabled = false;
            m_DiceButton.Enabled = false;
            foreach (Dice die in GameState.DiceList)
            {
                die.DiceButton.Enabled = false;
            }
            m_RollButton.Enabled = false;
            // With more than one player, the change always goes through the fade. A single player
            // gets the fade only when their own board is complete: SetNextPlayer then runs at the
            // end of the fade and its game-over check ends the game. Otherwise the turn resets
            // immediately.
            if (GameState.PlayerManager.PlayerCount > 0)
                GameState.MovingToNextPlayer = true;
            else
            {
                if(GameOver(false))
                    GameState.MovingToNextPlayer = true;
                else
                    SetNextPlayer();
            }
        }

        /// <summary>
        /// Returns false at the first untaken category it finds. With checkAllPlayers, it scans
        /// boards 0 through PlayerCount inclusive. Without it, it looks only at the current
        /// player's board, and only when that player holds the highest index.
        /// </summary>
        private bool GameOver(bool checkAllPlayers)
        {
            if (checkAllPlayers)
            {
                for (int i = 0; i <= GameState.PlayerManager.PlayerCount; i++)
                {
                    if (!GameState.m_ScoreBoardList[i].OneTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].TwoTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].ThreeTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].FourTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].FiveTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].SixTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].ThreeOfAKindTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].FourOfAKindTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].FullHouseTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].StraightTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].ChanceTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].DiceTaken)
                        return false;
                }
                return true;
            }
            else
            {
                // Only MoveToNextPlayer's single-player branch calls this form. There PlayerCount
                // is 0, so the current player is 0 and this test passes.
                if (GameState.CurrentPlayer == GameState.PlayerManager.PlayerCount)
                {
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].OneTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].TwoTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].FiveTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].SixTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKindTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKindTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouseTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].StraightTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].ChanceTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
                        return false;
                    return true;
                }
                return false; 
            }

        }

        /// <summary>
        /// Resets only the shared turn values. Dice and score boards are created later, in
        /// Activate.
        /// </summary>
        private void NewGame()
        {
            GameState.CurrentRollState = RollState.Roll0;
            GameState.CurrentPlayer = 0;
            GameState.MovingToNextPlayer = false;
        }

        /// <summary>
        /// Setup runs only when the screen is not a preserved instance. The buttons and roll button
        /// are created first, because both the resume path and MoveToNextPlayer write to them and
        /// to the chip state.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                GameState.GameMode = GameMode.CasinoGame;
                InitializeButtons();
                InitializeRollButton();
                if (!IsResume)
                {
                    
                    // A new game gets five fresh dice and four empty boards.
                    InitializeDices();
                    InitializeScoreBoardList();
                }
                else
                {
                    // A resumed game restores category buttons from the save. It restarts a player
                    // change that was in progress, since MoveToNextPlayer raises the flag again.
                    // The chips have just been put at their home positions, so RollAway sends off
                    // every chip the saved roll state has used; a save at Roll2, for example,
                    // rolls both red and blue away.
                    InitializeScreenFromResume(GameState.SaveState);
                    if (GameState.MovingToNextPlayer)
                        MoveToNextPlayer();
                    RollAway();
                }
                
                m_BackGroundTexture = AssetHelper.Get<Texture2D>("Background");
            }
            base.Activate(instancePreserved);
        }

        
        /// <summary>
        /// Always four boards, indices 0 to 3, whatever the player count. DrawInGameLeaderBoard
        /// reads all four indices.
        /// </summary>
        private void InitializeScoreBoardList()
        {
            GameState.m_ScoreBoardList = new List<ScoreBoard>();
            GameState.m_ScoreBoardList.Add(new ScoreBoard());
            GameState.m_ScoreBoardList.Add(new ScoreBoard());
            GameState.m_ScoreBoardList.Add(new ScoreBoard());
            GameState.m_ScoreBoardList.Add(new ScoreBoard());
        }

        /// <summary>
        /// The roll button is a 200x112 area at (150,600). The three chips start around y=650 on
        /// top of it, and they share its screen position but are drawn separately.
        /// </summary>
        private void InitializeRollButton()
        {
            m_RollButtonBlankTexture = new Texture2D(ScreenManager.GraphicsDevice, 200, 112);
            m_RollButton = new Button(m_RollButtonBlankTexture, new Vector2(150, 600));
            m_RollButton.DisabledTexture = m_RollButtonBlankTexture; m_RollButton.ClickedEvent += new Button.Clicked(m_RollButton_ClickedEvent);
            m_RollButtonGreenChip = AssetHelper.Get<Texture2D>("GreenChip");
            m_GreenChipPosition = new Vector2(310, 650); m_RollButtonBlueChip = AssetHelper.Get<Texture2D>("BlueChip");
            m_BlueChipPosition = new Vector2(240, 650);
            m_RollButtonRedChip = AssetHelper.Get<Texture2D>("RedChip");
            m_RedChipPosition = new Vector2(180, 650);
        }

        /// <summary>
        /// Handles a roll click: plays the shake sound if sound is on, disables the button until a
        /// chip has left, then advances the roll state.
        /// </summary>
        void m_RollButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.GameSettings.SoundOn)
            {
                AssetHelper.Get<SoundEffect>("DiceShake2").Play();
            }
            m_RollButton.Enabled = false;
            // The state moves up before RollAway so the right chips start for this roll: Roll0
            // becomes Roll1, which starts the red chip.
            GameState.CurrentRollState++;

            RollAway();
            // Held dice keep their values. Only the other dice get new ones.
            foreach (Dice dice in GameState.DiceList)
            {
                if (!dice.Held)
                {
                    dice.Roll();
                }
            }
        }

        /// <summary>
        /// At Roll1 the red chip goes, at Roll2 the red and blue, and at Roll3 all three. A chip
        /// whose X is already negative has left or is leaving, so it is not started again.
        /// </summary>
        private void RollAway()
        {
            if (GameState.CurrentRollState == RollState.Roll1)
                m_RedChipRolling = true;

            if (GameState.CurrentRollState == RollState.Roll2)
            {
                if (m_RedChipPosition.X >= 0)
                    m_RedChipRolling = true;
                m_BlueChipRolling = true;
            }
            if (GameState.CurrentRollState == RollState.Roll3)
            {
                if (m_RedChipPosition.X >= 0)
                    m_RedChipRolling = true;
                if (m_BlueChipPosition.X >= 0)
                    m_BlueChipRolling = true;
                m_GreenChipRolling = true;
            }
        }

        /// <summary>
        /// Five dice, numbered 0 to 4 by their constructor argument.
        /// </summary>
        private void InitializeDices()
        {
            GameState.DiceList = new List<Dice>();
           GameState.DiceList.Add(new Dice(0));
            GameState.DiceList.Add(new Dice(1));
            GameState.DiceList.Add(new Dice(2));
            GameState.DiceList.Add(new Dice(3));
            GameState.DiceList.Add(new Dice(4));

        }
        #endregion

        #region Public methods

        /// <summary>
        /// Dice take input from the first roll on, before the buttons, and the pause check comes
        /// after all buttons have had the input.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {

            if (GameState.CurrentRollState >= RollState.Roll1)
            {
                foreach (Dice dice in GameState.DiceList)
                {
                    dice.HandleInput(input);
                }
            }

            m_OneButton.HandleInput(input);
            m_TwoButton.HandleInput(input);
            m_ThreeButton.HandleInput(input);
            m_FourButton.HandleInput(input);
            m_FiveButton.HandleInput(input);
            m_SixButton.HandleInput(input);
            m_ThreeOfAKindButton.HandleInput(input);
            m_FourOfAKindButton.HandleInput(input);
            m_FullHouseButton.HandleInput(input);
            m_StraightButton.HandleInput(input);
            m_ChanceButton.HandleInput(input);
            m_DiceButton.HandleInput(input);
            m_RollButton.HandleInput(input);
            // Input has already gone to every button this frame when the pause check runs. It
            // pushes PauseScreen on top of this screen.
            if (input.IsPauseGame(null))
            {
                ScreenManager.AddScreen(new PauseScreen(), null);
            }
            base.HandleInput(gameTime, input);
        }

        /// <summary>
        /// Each frame checks for game over, moves the chips, updates dice and buttons, runs the
        /// fade during a player change, then updates ads and the roll button.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Runs every frame. A finished game therefore leaves even when no player change is
            // running.
            CheckForGameOver();
            // Chip movement is counted per frame rather than per elapsed second, so the chips'
            // speed depends on the frame rate.
            RollChips();

            foreach (Dice dice in GameState.DiceList)
            {
                dice.Update(gameTime);
            }

            m_OneButton.Update(gameTime);
            m_TwoButton.Update(gameTime);
            m_ThreeButton.Update(gameTime);
            m_FourButton.Update(gameTime);
            m_FiveButton.Update(gameTime);
            m_SixButton.Update(gameTime);
            m_ThreeOfAKindButton.Update(gameTime);
            m_FourOfAKindButton.Update(gameTime);
            m_FullHouseButton.Update(gameTime);
            m_StraightButton.Update(gameTime);
            m_ChanceButton.Update(gameTime);
            m_DiceButton.Update(gameTime);
            if (GameState.MovingToNextPlayer)
                FadeOut(gameTime);
            AdHelper.Update(gameTime);
            m_RollButton.Update(gameTime);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Each rolling chip moves 10 px left and turns 0.1 rad back on every frame until its
        /// centre passes x = −100. The red chip starts at x=180 and stops after 29 frames, at −110.
        /// Blue starts at 240 and takes 35 frames; green starts at 310 and takes 42.
        /// </summary>
        private void RollChips()
        {
            if (m_RedChipRolling)
            {
                m_RedChipRotation -= 0.1f;
                m_RedChipPosition = new Vector2(m_RedChipPosition.X-10, m_RedChipPosition.Y);
                if (m_RedChipPosition.X < -100)
                {
                    // The red chip leaving makes the second roll possible.
                    m_RollButton.Enabled = true;
                    m_RedChipRolling = false;
                }
            }

            if (m_BlueChipRolling)
            {
                m_BlueChipRotation -= 0.1f;
                m_BlueChipPosition = new Vector2(m_BlueChipPosition.X - 10, m_BlueChipPosition.Y); 
                if (m_BlueChipPosition.X < -100)
                {
                    m_RollButton.Enabled = true;
                    m_BlueChipRolling = false;
                }
            }

            if (m_GreenChipRolling)
            {
                m_GreenChipRotation -= 0.1f;
                m_GreenChipPosition = new Vector2(m_GreenChipPosition.X - 10, m_GreenChipPosition.Y);
                if (m_GreenChipPosition.X < -100)
                {
                    // Unlike red and blue, the green chip's exit does not re-enable the roll
                    // button. After the third roll in normal play the button stays disabled until
                    // SetNextPlayer.
                    m_GreenChipRolling = false;
                }
            }
        }

        /// <summary>
        /// Draws back to front: background, the current player's tinted header, dice, board, roll
        /// button, chips, taken scores and leaderboard. Everything goes in one SpriteBatch pass,
        /// with ads drawn after it.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;


            spriteBatch.Begin();

            spriteBatch.Draw(m_BackGroundTexture, new Rectangle(0, 0, 480, 800), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0);
            
            // The tint is built with Color's three-int constructor, which makes it opaque. A lower
            // fade level therefore darkens the portrait, name and total rather than making them
            // see-through. The clamp keeps the negative last fade step inside 0–255.
            spriteBatch.Draw(GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).Photo, new Vector2(10, 90), null, new Color((int)MathHelper.Clamp(m_AlphaValue, 0, 255), (int)MathHelper.Clamp(m_AlphaValue, 0, 255), (int)MathHelper.Clamp(m_AlphaValue, 0, 255)), 0f, Vector2.Zero, 1, SpriteEffects.None, 0);
            
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).Name, new Vector2(110, 90), new Color((int)MathHelper.Clamp(m_AlphaValue, 0, 255), (int)MathHelper.Clamp(m_AlphaValue, 0, 255), (int)MathHelper.Clamp(m_AlphaValue, 0, 255)));
            spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].TotalScore, new Vector2(110, 130), new Color((int)MathHelper.Clamp(m_AlphaValue, 0, 255), (int)MathHelper.Clamp(m_AlphaValue, 0, 255), (int)MathHelper.Clamp(m_AlphaValue, 0, 255)));


            foreach (Dice dice in GameState.DiceList)
            {
                dice.Draw(spriteBatch);
            }
            // Only the current player's board is drawn. The others appear only as leaderboard
            // rows.
            GameState.m_ScoreBoardList[GameState.CurrentPlayer].Draw(spriteBatch);
            m_RollButton.Draw(spriteBatch);
            DrawRollChips(spriteBatch);
            DrawCurrentPlayerScore(spriteBatch);
            DrawInGameLeaderBoard(spriteBatch);
            // The batch is ended before AdHelper.Draw, which receives the same SpriteBatch.
            spriteBatch.End();
            AdHelper.Draw(gameTime, spriteBatch);
            base.Draw(gameTime);
        }

        /// <summary>
        /// Builds the ranking from all four board slots. A slot without a player counts as score 0
        /// so that all four keys exist.
        /// </summary>
        private void DrawInGameLeaderBoard(SpriteBatch spriteBatch)
        {
            Dictionary<int,int> sortOrder = new Dictionary<int,int>();
            if(GameState.PlayerManager.GetPlayer(0) != null)
                sortOrder.Add(0, GameState.m_ScoreBoardList[0].TotalScore);
            else
                sortOrder.Add(0, 0);
            if(GameState.PlayerManager.GetPlayer(1) != null)
                sortOrder.Add(1, GameState.m_ScoreBoardList[1].TotalScore);
            else
                sortOrder.Add(1, 0);
            if(GameState.PlayerManager.GetPlayer(2) != null)
                sortOrder.Add(2, GameState.m_ScoreBoardList[2].TotalScore);
            else
                sortOrder.Add(2, 0);
            if(GameState.PlayerManager.GetPlayer(3) != null)
                sortOrder.Add(3, GameState.m_ScoreBoardList[3].TotalScore);
            else
                sortOrder.Add(3, 0);
            // Sorts ascending and then reverses, so the highest score comes first. The code takes
            // the rebuilt dictionary's enumeration order as the ranking.
            sortOrder = sortOrder
               .OrderBy(key => key.Value)
               .ToDictionary(x => x.Key, x => x.Value);
            sortOrder = sortOrder.Reverse().ToDictionary(x => x.Key, x => x.Value);
            int rank = 0;
            // For example, with scores 40 and 75 for players 0 and 1 and players 2 and 3 absent:
            // ascending order is 2, 3, 0, 1 and reversed it is 1, 0, 3, 2. Player 1 is drawn at
            // y=90, player 0 at y=110, and the ranks for 3 and 2 draw nothing.
            foreach (int i in sortOrder.Keys)
            {
                if (GameState.PlayerManager.GetPlayer(i) != null)
                {
                    if (rank == 0)
                        DrawInGameLeaderBoardRow(spriteBatch, sortOrder, rank, i, new Vector2(280, 90));
                    else if (rank == 1)
                        DrawInGameLeaderBoardRow(spriteBatch, sortOrder, rank, i, new Vector2(280, 110));
                    else if (rank == 2)
                        DrawInGameLeaderBoardRow(spriteBatch, sortOrder, rank, i, new Vector2(280, 130));
                    else if (rank == 3)
                        DrawInGameLeaderBoardRow(spriteBatch, sortOrder, rank, i, new Vector2(280, 150));
                }
                // The rank goes up for every key, player or not. A slot without a player that
                // ranks above a real player therefore leaves its 20 px row empty.
                rank++;
            }
        }

        /// <summary>
        /// Draws one leaderboard row at 0.7 scale: the name in yellow, cut to its first nine
        /// characters when longer, and the score in red 150 px to the right.
        /// </summary>
        private static void DrawInGameLeaderBoardRow(SpriteBatch spriteBatch, Dictionary<int, int> sortOrder, int index, int key, Vector2 position)
        {
            if(GameState.PlayerManager.GetPlayer(key).Name.Length >9)
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.PlayerManager.GetPlayer(key).Name.Substring(0,9), position, Color.Yellow, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
            else
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.PlayerManager.GetPlayer(key).Name, position, Color.Yellow, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), sortOrder[key].ToString(), new Vector2(position.X+150, position.Y), Color.Red, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
        }


        /// <summary>
        /// A category's score is drawn only once it has been taken. Each number sits inside its
        /// category button's area, for example (40,250) for the button at (30,230).
        /// </summary>
        private void DrawCurrentPlayerScore( SpriteBatch spriteBatch)
        {
            if(GameState.m_ScoreBoardList[GameState.CurrentPlayer].OneTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].One, new Vector2(40, 250), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].TwoTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Two, new Vector2(110, 250), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Three, new Vector2(180, 250), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Four, new Vector2(250, 250), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FiveTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Five, new Vector2(320, 250), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].SixTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Six, new Vector2(390, 250), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKindTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKind, new Vector2(50, 390), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKindTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKind, new Vector2(140, 390), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouseTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouse, new Vector2(230, 390), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].StraightTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Straight, new Vector2(305, 390), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].ChanceTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Chance, new Vector2(380, 390), Color.White);
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice, new Vector2(250, 520), Color.White);
            
        }

        /// <summary>
        /// Each chip is drawn rotated about its centre at 0.8 scale. Red is drawn last, so it sits
        /// on top where chips overlap.
        /// </summary>
        private void DrawRollChips(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(m_RollButtonGreenChip, m_GreenChipPosition, null, Color.White, m_GreenChipRotation, new Vector2(m_RollButtonGreenChip.Width / 2, m_RollButtonGreenChip.Height / 2), 0.8f, SpriteEffects.None, 0);
            spriteBatch.Draw(m_RollButtonBlueChip, m_BlueChipPosition, null, Color.White, m_BlueChipRotation, new Vector2(m_RollButtonBlueChip.Width / 2, m_RollButtonBlueChip.Height / 2), 0.8f, SpriteEffects.None, 0);
            spriteBatch.Draw(m_RollButtonRedChip, m_RedChipPosition, null, Color.White, m_RedChipRotation, new Vector2(m_RollButtonRedChip.Width / 2, m_RollButtonRedChip.Height / 2), 0.8f, SpriteEffects.None, 0);
        }
        #endregion
    }
}
