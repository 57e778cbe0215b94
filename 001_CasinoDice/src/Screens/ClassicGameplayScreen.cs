/*
 * Runs one classic dice game over four scoreboard slots: each turn the player rolls five dice,
 * then files the result into one of thirteen category buttons. A turn runs from the roll button,
 * which advances GameState.CurrentRollState, rolls the unheld dice and sends a chip rolling off
 * screen, to a category handler, which scores the dice, adds to the player's stats and calls
 * MoveToNextPlayer. MoveToNextPlayer either hands over at once or sets
 * GameState.MovingToNextPlayer, so Update runs FadeOut until SetNextPlayer resets the dice, chips
 * and buttons for the next seat. All turn state lives in the static GameState, which the dice,
 * scoreboards and resume path share. CheckForGameOver runs every frame and opens the game-over
 * screen once every seat has filled every category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using CasinoDice.Helpers;
using CasinoDice.Objects;
using CasinoDice.Extensions;

namespace CasinoDice.Screens
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    class ClassicGameplayScreen : GameScreen
    {
        #region State

        #region Texture2D

        #region Background
        /// <summary>
        /// Loaded in Activate and drawn in Draw, stretched over the full 480x800 screen.
        /// </summary>
        private Texture2D m_BackGroundTexture;
        #endregion

        #region Roll Button
        private ColorChanger colorChanger;
        /// <summary>
        /// The roll hit area, 200x112 at (150, 600). Each click disables it. RollChips enables it
        /// again when the red or blue chip leaves the screen, and SetNextPlayer enables it at the
        /// start of each turn.
        /// </summary>
        private Button m_RollButton;
        private Texture2D m_RollButtonBlankTexture;
        private Texture2D m_RollButtonRedChip;
        /// <summary>
        /// Rotation in radians, passed to SpriteBatch.Draw. RollChips lowers it by 0.1 each frame
        /// while the chip rolls, and SetNextPlayer puts it back to 0.
        /// </summary>
        private float m_RedChipRotation = 0;
        /// <summary>
        /// Set by RollAway and cleared by RollChips once the chip is past X = -100. While it is
        /// true the chip moves 10 pixels left per Update.
        /// </summary>
        private bool m_RedChipRolling = false;
        /// <summary>
        /// The position of the chip's centre, because DrawRollChips uses the texture centre as
        /// origin. The same start values are repeated in InitializeRollButton and SetNextPlayer, so
        /// all three must change together. RollAway reads X &gt;= 0 as "chip still on screen".
        /// </summary>
        private Vector2 m_RedChipPosition = new Vector2(180, 650);

        private Texture2D m_RollButtonBlueChip;
        private float m_BlueChipRotation = 0;
        private bool m_BlueChipRolling = false;
        /// <summary>
        /// The blue chip starts 60 pixels right of the red one. It rolls on the second roll and
        /// needs 35 frames to pass X = -100.
        /// </summary>
        private Vector2 m_BlueChipPosition = new Vector2(240, 650);

        private Texture2D m_RollButtonGreenChip;
        private float m_GreenChipRotation = 0;
        private bool m_GreenChipRolling = false; 
        /// <summary>
        /// The green chip rolls only on the third roll. It is the one chip whose exit does not
        /// enable the roll button again.
        /// </summary>
        private Vector2 m_GreenChipPosition = new Vector2(310, 650);
        #endregion

        #region Category Buttons
        /// <summary>
        /// Both are sized textures made on the graphics device rather than loaded assets: 52x106
        /// for each category button and 160x84 for the dice button. The visible artwork comes from
        /// the background.
        /// </summary>
        private Texture2D m_ButtonTexture;
        private Texture2D m_DiceButtonTexture;
        #endregion

        #endregion

        #region Category Buttons
        /// <summary>
        /// The upper-section buttons, at y = 230 from x = 30 to x = 380 in steps of 70.
        /// DrawCurrentPlayerScore places each taken score 10 pixels right and 20 pixels below its
        /// button.
        /// </summary>
        private Button m_OneButton;
        private Button m_TwoButton;
        private Button m_ThreeButton;
        private Button m_FourButton;
        private Button m_FiveButton;
        private Button m_SixButton;

        /// <summary>
        /// The lower-section buttons, at y = 370 with the same x spacing as the upper row.
        /// </summary>
        private Button m_ThreeOfAKindButton;
        private Button m_FourOfAKindButton;
        private Button m_FullHouseButton;
        private Button m_SmallStraightButton;
        private Button m_LargeStraightButton;
        private Button m_ChanceButton;

        /// <summary>
        /// The wider dice category button. It scores with Scoring.GetYScore and its taken value is
        /// drawn at (250, 540).
        /// </summary>
        private Button m_DiceButton;
        #endregion

        #region Misc
        /// <summary>
        /// The brightness used as all three RGB channels for the current player's photo, name and
        /// total. 255 is full white, and FadeOut lowers it toward black during a handover.
        /// </summary>
        private float m_AlphaValue = 255;
        /// <summary>
        /// The step added at each fade tick. From 255, 32 steps of -8 reach -1, which is the value
        /// that ends the fade.
        /// </summary>
        private float m_FadeIncrement = -8;
        /// <summary>
        /// Seconds left until the next fade tick, reset to 0.015 after each tick. FadeOut takes at
        /// most one tick per Update. At 60 frames a second (about 16.7 ms each) a tick happens
        /// every frame, so a fade lasts about 32 frames.
        /// </summary>
        private double m_FadeDelay = 0.015;
        /// <summary>
        /// Fixed by the constructor. Activate reads it to choose between building fresh dice and
        /// scoreboards and restoring button states from the save.
        /// </summary>
        private bool IsResume;
        #endregion

        #endregion

        #region Constructors
        #region .ctor
        /// <summary>
        /// Constructor.
        /// </summary>
        public ClassicGameplayScreen(bool resume)
        {
            IsResume = resume;
            GameState.GameMode = GameMode.ClassicGame;

            // A new game resets only the turn fields here. A resumed game hands
            // GameState.SaveState to GameState.ResumeGame. Activate does not create DiceList or
            // m_ScoreBoardList on the resume path, so ResumeGame must leave both filled. Buttons
            // and textures need ScreenManager.GraphicsDevice, so they are built in Activate and
            // not here.
            if (!resume)
            {
                NewGame();
            }
            else
            {
                GameState.ResumeGame(GameState.SaveState);
            }
        }
        #endregion
        #endregion

        #region Resume

        /// <summary>
        /// Enables each category button whose category the current seat has not taken in the saved
        /// scores. It reads saveState.PlayerScores rather than m_ScoreBoardList and expects
        /// InitializeButtons and the restored GameState.CurrentPlayer to be in place. The roll
        /// button is not touched here.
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
            m_SmallStraightButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].SmallStraightTaken;
            m_LargeStraightButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].LargeStraightTaken;
            m_ChanceButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].ChanceTaken;
            m_DiceButton.Enabled = !saveState.PlayerScores[GameState.CurrentPlayer].DiceTaken;
        }
        #endregion

        #region Initialization

        #region InitializeButtons
        /// <summary>
        /// Builds the thirteen category buttons and hooks each one to its handler. It must run
        /// before InitializeScreenFromResume, HandleInput, Update or any handler touches the
        /// buttons.
        /// </summary>
        private void InitializeButtons()
        {
            //Initialize ButtonTexture
            m_ButtonTexture = new Texture2D(ScreenManager.GraphicsDevice, 52, 106);
            m_DiceButtonTexture = new Texture2D(ScreenManager.GraphicsDevice, 160, 84);

            //Initialize OneButton
            m_OneButton = new Button(m_ButtonTexture, new Vector2(30, 230));
            // The disabled texture is the same object as the normal one, so switching Enabled does
            // not change which texture the button is given. A taken category shows only through
            // the score DrawCurrentPlayerScore draws beside it.
            m_OneButton.DisabledTexture = m_ButtonTexture;
            // Every button subscribes once here. Calling InitializeButtons again would replace the
            // buttons rather than add a second handler to the old ones.
            m_OneButton.ClickedEvent += new Button.Clicked(m_OneButton_ClickedEvent);

            //Initialize TwoButton
            m_TwoButton = new Button(m_ButtonTexture, new Vector2(100, 230));
            m_TwoButton.DisabledTexture = m_ButtonTexture;
            m_TwoButton.ClickedEvent += new Button.Clicked(m_TwoButton_ClickedEvent);

            //Initialize ThreeButton
            m_ThreeButton = new Button(m_ButtonTexture, new Vector2(170, 230));
            m_ThreeButton.DisabledTexture = m_ButtonTexture;
            m_ThreeButton.ClickedEvent += new Button.Clicked(m_ThreeButton_ClickedEvent);

            //Initialize FourButton
            m_FourButton = new Button(m_ButtonTexture, new Vector2(240, 230));
            m_FourButton.DisabledTexture = m_ButtonTexture;
            m_FourButton.ClickedEvent += new Button.Clicked(m_FourButton_ClickedEvent);

            //Initialize FiveButton
            m_FiveButton = new Button(m_ButtonTexture, new Vector2(310, 230));
            m_FiveButton.DisabledTexture = m_ButtonTexture;
            m_FiveButton.ClickedEvent += new Button.Clicked(m_FiveButton_ClickedEvent);

            //Initialize SixButton
            m_SixButton = new Button(m_ButtonTexture, new Vector2(380, 230));
            m_SixButton.DisabledTexture = m_ButtonTexture;
            m_SixButton.ClickedEvent += new Button.Clicked(m_SixButton_ClickedEvent);

            //Initialize ThreeOfAKindButton
            m_ThreeOfAKindButton = new Button(m_ButtonTexture, new Vector2(30, 370));
            m_ThreeOfAKindButton.DisabledTexture = m_ButtonTexture;
            m_ThreeOfAKindButton.ClickedEvent += new Button.Clicked(m_ThreeOfAKindButton_ClickedEvent);

            //Initialize FourOfAKindButton
            m_FourOfAKindButton = new Button(m_ButtonTexture, new Vector2(100, 370));
            m_FourOfAKindButton.DisabledTexture = m_ButtonTexture;
            m_FourOfAKindButton.ClickedEvent += new Button.Clicked(m_FourOfAKindButton_ClickedEvent);

            //Initialize FullHouseButton
            m_FullHouseButton = new Button(m_ButtonTexture, new Vector2(170, 370));
            m_FullHouseButton.DisabledTexture = m_ButtonTexture;
            m_FullHouseButton.ClickedEvent += new Button.Clicked(m_FullHouseButton_ClickedEvent);

            //Initialize SmallStraightButton
            m_SmallStraightButton = new Button(m_ButtonTexture, new Vector2(240, 370));
            m_SmallStraightButton.DisabledTexture = m_ButtonTexture;
            m_SmallStraightButton.ClickedEvent += new Button.Clicked(m_SmallStraightButton_ClickedEvent);

            //Initialize LargeStraightButton
            m_LargeStraightButton = new Button(m_ButtonTexture, new Vector2(310, 370));
            m_LargeStraightButton.DisabledTexture = m_ButtonTexture;
            m_LargeStraightButton.ClickedEvent += new Button.Clicked(m_LargeStraightButton_ClickedEvent);

            //Initialize ChanceButton
            m_ChanceButton = new Button(m_ButtonTexture, new Vector2(380, 370));
            m_ChanceButton.DisabledTexture = m_ButtonTexture;
            m_ChanceButton.ClickedEvent += new Button.Clicked(m_ChanceButton_ClickedEvent);

            //Initialize DiceButton
            m_DiceButton = new Button(m_DiceButtonTexture, new Vector2(160, 500));
            // The dice button uses its own 160x84 texture for both states, at (160, 500) below the
            // lower row.
            m_DiceButton.DisabledTexture = m_DiceButtonTexture;
            m_DiceButton.ClickedEvent += new Button.Clicked(m_DiceButton_ClickedEvent);
        }
        #endregion

        #region Buttons on clicked events

        /// <summary>
        /// All thirteen handlers follow this shape. The Roll0 guard stops scoring before the turn's
        /// first roll, when the dice hold ResetDice values. The score is written to the current
        /// seat's scoreboard first, because the sound choice and the stats total both read it back.
        /// MoveToNextPlayer then locks all input.
        /// </summary>
        void m_DiceButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_DiceButton.Enabled = false;
                // GetYScore receives the live dice list. The value it returns is stored as-is,
                // including 0, which still fills the category.
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice = Scoring.GetYScore(GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice);
                // Zero scores are added too, so lifetime totals count every filing, not just
                // scoring ones.
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalDiceScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice;
                MoveToNextPlayer();
            }
        }

        void m_ChanceButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_ChanceButton.Enabled = false;
                // Chance stores GetDiceScore of the dice with no condition, unlike full house,
                // which maps its result to a fixed value.
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Chance = Scoring.GetDiceScore(GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Chance);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalChanceScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].Chance;
                MoveToNextPlayer();
            }
        }

        void m_SmallStraightButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_SmallStraightButton.Enabled = false;
                // The straight categories store whatever value Scoring returns. Only the full
                // house handler replaces the returned value.
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].SmallStraight = Scoring.GetSmallStraightScore(GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].SmallStraight);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalSMLSTRScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].SmallStraight;
                MoveToNextPlayer();
            }
        }

        void m_LargeStraightButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_LargeStraightButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].LargeStraight = Scoring.GetLargeStraightScore(GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].LargeStraight);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalLRGSTRScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].LargeStraight;
                MoveToNextPlayer();
            }
        }

        void m_FullHouseButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_FullHouseButton.Enabled = false;
                // Any positive GetFullHouseScore result becomes a fixed 25, and 0 or below becomes
                // 0. For example, a returned 7 is stored as 25.
                if (Scoring.GetFullHouseScore(GameState.DiceList) > 0)
                {
                    GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouse = 25;
                }
                else
                {
                    GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouse = 0;
                }

                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouse);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalFHScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouse;
                MoveToNextPlayer();
            }
        }

        void m_FourOfAKindButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_FourOfAKindButton.Enabled = false;
                // GetNumOfAKindScore takes the required count first. This handler passes 4, and
                // the three-of-a-kind handler passes 3.
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKind = Scoring.GetNumOfAKindScore(4, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKind);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalFOKScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKind;
                MoveToNextPlayer();
            }
        }

        void m_ThreeOfAKindButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_ThreeOfAKindButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKind = Scoring.GetNumOfAKindScore(3, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKind);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalTOKScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKind;
                MoveToNextPlayer();
            }
        }

        void m_SixButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_SixButton.Enabled = false;
                // GetDiceNumberScore takes the face value as its first argument. The upper-section
                // handlers pass 6 down to 1.
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Six = Scoring.GetDiceNumberScore(6, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Six);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalSixScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].Six;
                MoveToNextPlayer();
            }
        }

        void m_FiveButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_FiveButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Five = Scoring.GetDiceNumberScore(5, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Five);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalFiveScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].Five;
                MoveToNextPlayer();
            }
        }

        void m_FourButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_FourButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Four = Scoring.GetDiceNumberScore(4, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Four);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalFourScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].Four;
                MoveToNextPlayer();
            }

        }

        void m_ThreeButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_ThreeButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Three = Scoring.GetDiceNumberScore(3, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Three);
                // Each handler adds to its own PlayerStats total. The bonus totals are added
                // separately by CheckForGameOver at game end.
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalThreeScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].Three;
                MoveToNextPlayer();
            }
        }

        void m_TwoButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_TwoButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].Two = Scoring.GetDiceNumberScore(2, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].Two);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalTwoScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].Two;
                MoveToNextPlayer();
            }
        }

        void m_OneButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.CurrentRollState != RollState.Roll0)
            {
                m_OneButton.Enabled = false;
                GameState.m_ScoreBoardList[GameState.CurrentPlayer].One = Scoring.GetDiceNumberScore(1, GameState.DiceList);
                PlayClickSound(GameState.m_ScoreBoardList[GameState.CurrentPlayer].One);
                GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).PlayerStats.TotalOneScore += GameState.m_ScoreBoardList[GameState.CurrentPlayer].One;
                MoveToNextPlayer();
            }

        }
        #endregion
        #endregion

        /// <summary>
        /// Plays nothing when sound is off. A zero score plays the plain Click, and any other
        /// score, including a negative one, plays ScoreSound.
        /// </summary>
        private void PlayClickSound(int score)
        {
            if (GameState.GameSettings.SoundOn)
            {
                if (score == 0)
                {
                    AssetHelper.Get<SoundEffect>("Click").Play();
                    return;
                }
                AssetHelper.Get<SoundEffect>("ScoreSound").Play();
            }
        }

        #region FadeOut

        /// <summary>
        /// Runs only while GameState.MovingToNextPlayer is set. It counts down real elapsed seconds
        /// but applies at most one brightness step per call.
        /// </summary>
        private void FadeOut(GameTime gameTime)
        {
            m_FadeDelay -= gameTime.ElapsedGameTime.TotalSeconds;
            if (m_FadeDelay <= 0)
            {
                m_FadeDelay = 0.015;
                m_AlphaValue += m_FadeIncrement;

                // The upper bound would end a fade with a positive increment. With -8 the fade
                // ends when the value reaches -1.
                if (m_AlphaValue > 255 || m_AlphaValue <= 0)
                {
                    // The flag is cleared before SetNextPlayer, so Update stops calling FadeOut.
                    // Brightness goes back to 255, so the next seat is drawn at full white.
                    GameState.MovingToNextPlayer = false;
                    m_AlphaValue = 255;
                    SetNextPlayer();
                }
            }
        }

        #endregion

        /// <summary>
        /// Ends the handover. It checks for game over, moves to the next seat, resets rolls, chips
        /// and dice, then enables the category buttons the new seat has not taken.
        /// </summary>
        private void SetNextPlayer()
        {
            // This runs against the scoreboards before the seat index changes. If it opens the
            // game-over screen, the rest of this method still runs.
            CheckForGameOver();

            // PlayerCount is used as the highest seat index. With PlayerCount 2 the seats are 0, 1
            // and 2, and from seat 2 the test 3 > 2 wraps to 0. With PlayerCount 0 the seat stays
            // 0.
            if (GameState.CurrentPlayer + 1 > GameState.PlayerManager.PlayerCount)
            {
                GameState.CurrentPlayer = 0;
            }
            else
            {
                GameState.CurrentPlayer++;
            }

            // Returning to Roll0 blocks every category handler until this seat rolls, and
            // HandleInput ignores dice clicks until then.
            GameState.CurrentRollState = RollState.Roll0;
            m_RedChipRolling = false;
            m_BlueChipRolling = false;
            m_GreenChipRolling = false;
            m_RedChipRotation = 0;
            m_BlueChipRotation = 0;
            m_GreenChipRotation = 0;
            // These start positions must match the field initializers and InitializeRollButton.
            // RollAway's X >= 0 tests depend on the chips being back on screen.
            m_RedChipPosition = new Vector2(180, 650);
            m_BlueChipPosition = new Vector2(240, 650);
            m_GreenChipPosition = new Vector2(310, 650);

            // Clears the previous seat's dice, including any holds, before the new seat's first
            // roll.
            foreach (var dice in GameState.DiceList)
                dice.ResetDice();

            // Each button's Enabled mirrors the new seat's Taken flag, undoing MoveToNextPlayer's
            // blanket disable only for open categories.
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

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].SmallStraightTaken)
                m_SmallStraightButton.Enabled = false;
            else
                m_SmallStraightButton.Enabled = true;

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].LargeStraightTaken)
                m_LargeStraightButton.Enabled = false;
            else
                m_LargeStraightButton.Enabled = true;

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].ChanceTaken)
                m_ChanceButton.Enabled = false;
            else
                m_ChanceButton.Enabled = true;

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
                m_DiceButton.Enabled = false;
            else
                m_DiceButton.Enabled = true;


            // Enabled for the new seat's first roll. After that RollChips controls it.
            m_RollButton.Enabled = true;
        }


        #region GameOver

        /// <summary>
        /// Called every Update and again from SetNextPlayer. Once every seat has every category
        /// taken, it adds each seat's dice and upper-section bonuses to lifetime stats, counts a
        /// game played, and saves each player. Then it leaves this screen for the game-over screen.
        /// </summary>
        void CheckForGameOver()
        {
            if (GameOver(true))//if game over.
            {
                // The bound PlayerCount + 1 covers seats 0 through PlayerCount, the same range
                // GameOver scans.
                for (int i = 0; i < GameState.PlayerManager.PlayerCount + 1; i++)
                {
                    GameState.PlayerManager.GetPlayer(i).PlayerStats.TotalDiceBonusScore += GameState.m_ScoreBoardList[i].DiceBonus;
                    GameState.PlayerManager.GetPlayer(i).PlayerStats.TotalUpperBonusScore += GameState.m_ScoreBoardList[i].UpperSectionBonus;
                    GameState.PlayerManager.GetPlayer(i).PlayerStats.GamesPlayed += 1;
                    GameState.PlayerManager.SavePlayer(GameState.PlayerManager.GetPlayer(i));
                }
                ExitScreen();
                ScreenManager.AddScreen(new GameOverScreen(), null);
            }
        }
        #endregion

        #region MoveToNextPlayer
        /// <summary>
        /// Locks the turn after a category is filed. It disables every category button, the dice
        /// holds and the roll button, then saves the current player before handing over.
        /// </summary>
        void MoveToNextPlayer()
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
            m_SmallStraightButton.Enabled = false;
            m_LargeStraightButton.Enabled = false;
            m_ChanceButton.Enabled = false;
            m_DiceButton.Enabled = false;

            // The hold buttons are turned off so held dice cannot change during the fade. The next
            // seat's dice are reset in SetNextPlayer anyway.
            foreach (Dice dice in GameState.DiceList)
                dice.DiceButton.Enabled = false;

            m_RollButton.Enabled = false;

            // Saves by seat index right after the handler has added to that player's stats.
            GameState.PlayerManager.SavePlayer(GameState.CurrentPlayer);

            // With one seat (PlayerCount 0) the handover is immediate with no fade, unless the
            // seat has just filled its last category. In that case the fade still runs and
            // SetNextPlayer's game-over check ends the game. With more seats the handover always
            // fades.
            if (GameState.PlayerManager.PlayerCount <= 0 && !GameOver(false))
            {
                SetNextPlayer();
            }
            else
            {
                GameState.MovingToNextPlayer = true;
            }
        }
        #endregion

        #region GameOverCheck
        /// <summary>
        /// With checkAllPlayers set, it reports whether every seat has filled all thirteen
        /// categories. Otherwise it reports whether the current seat, only if it is the last seat,
        /// has filled all of them.
        /// </summary>
        private bool GameOver(bool checkAllPlayers)
        {
            if (checkAllPlayers)
            {
                // Returns false at the first open category of any seat in 0..PlayerCount, and true
                // only after every seat passes all thirteen checks.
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
                    if (!GameState.m_ScoreBoardList[i].SmallStraightTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].LargeStraightTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].ChanceTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[i].DiceTaken)
                        return false;
                }

                return true;//everyone has taken the turn

            }
            else
            {
                // For example, with three seats (PlayerCount 2) and seat 1 playing, this test
                // fails and the method returns false whatever seat 1 has filled.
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
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].SmallStraightTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].LargeStraightTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].ChanceTaken)
                        return false;
                    if (!GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
                        return false;
                    return true;//last player has taken turn
                }
            }
            return false;
        }
        #endregion

        #region New Game

        /// <summary>
        /// Resets only the shared turn fields. The dice and scoreboard lists are created in
        /// Activate because this runs from the constructor.
        /// </summary>
        private void NewGame()
        {
            GameState.CurrentRollState = RollState.Roll0;
            GameState.CurrentPlayer = 0;
            GameState.MovingToNextPlayer = false;
        }

        #endregion

        #region Load Content
        /// <summary>
        /// Builds this screen's buttons and textures the first time it is activated. When the
        /// instance is preserved, the existing objects are kept and nothing is rebuilt.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                GameState.GameMode = GameMode.ClassicGame;
                InitializeButtons();
                InitializeRollButton();

                // A fresh game creates the five dice and four scoreboards. A resume relies on the
                // lists GameState.ResumeGame restored.
                if (!IsResume)
                {
                    InitializeDices();
                    InitializeScoreBoardList();
                }
                else
                {
                    // Restores which categories can still be chosen for the current seat from the
                    // save.
                    InitializeScreenFromResume(GameState.SaveState);

                    // A save taken during a handover resumes it. MoveToNextPlayer locks input
                    // again and, with more than one seat, sets MovingToNextPlayer so FadeOut
                    // carries on.
                    if (GameState.MovingToNextPlayer)
                        MoveToNextPlayer();
                    // The chips were just rebuilt at their start positions with X >= 0. RollAway
                    // therefore starts every chip already used this turn rolling off again,
                    // according to the restored roll state.
                    RollAway();
                }

                colorChanger = new ColorChanger(3, true, Color.Yellow, Color.Red, Color.Orange, Color.Green, Color.Blue, Color.Indigo, Color.Violet,
                    Color.White, Color.Gold, Color.HotPink);

                // The background is fetched through AssetHelper, while the button textures above
                // are made directly on the graphics device.
                m_BackGroundTexture = AssetHelper.Get<Texture2D>("Background");
            }

            base.Activate(instancePreserved);
        }

        /// <summary>
        /// Creates exactly four scoreboards whatever the player count, indexed by seat.
        /// DrawInGameLeaderBoard reads indices 0 to 3 directly, so the list must hold at least
        /// four.
        /// </summary>
        private void InitializeScoreBoardList()
        {
            #region Scoreboard Stuff
            GameState.m_ScoreBoardList = new List<ScoreBoard>();
            GameState.m_ScoreBoardList.Add(new ScoreBoard());
            GameState.m_ScoreBoardList.Add(new ScoreBoard());
            GameState.m_ScoreBoardList.Add(new ScoreBoard());
            GameState.m_ScoreBoardList.Add(new ScoreBoard());
            #endregion
        }
        #endregion

        #region Roll button

        /// <summary>
        /// Builds the roll hit area and loads the three chip textures. The chip positions set here
        /// repeat the field initializers.
        /// </summary>
        private void InitializeRollButton()
        {
            m_RollButtonBlankTexture = new Texture2D(ScreenManager.GraphicsDevice, 200, 112);

            m_RollButton = new Button(m_RollButtonBlankTexture, new Vector2(150, 600));
            m_RollButton.DisabledTexture = m_RollButtonBlankTexture;
            m_RollButton.ClickedEvent += new Button.Clicked(m_RollButton_ClickedEvent);

            m_RollButtonGreenChip = AssetHelper.Get<Texture2D>("GreenChip");
            m_GreenChipPosition = new Vector2(310, 650);

            m_RollButtonBlueChip = AssetHelper.Get<Texture2D>("BlueChip");
            m_BlueChipPosition = new Vector2(240, 650);

            m_RollButtonRedChip = AssetHelper.Get<Texture2D>("RedChip");
            m_RedChipPosition = new Vector2(180, 650);
        }

        /// <summary>
        /// A roll plays the shake sound when sound is on and locks the roll button. It advances the
        /// roll state, starts the matching chip, then rolls each die not held. The chip's exit
        /// enables the button again after the first and second rolls only.
        /// </summary>
        void m_RollButton_ClickedEvent(Button button, EventArgs e)
        {
            if (GameState.GameSettings.SoundOn)
                AssetHelper.Get<SoundEffect>("DiceShake2").Play();
            m_RollButton.Enabled = false;
            // Adding 1 to the enum moves to the next numeric RollState value, so Roll0 to Roll3
            // must keep consecutive values.
            GameState.CurrentRollState = GameState.CurrentRollState + 1;
            RollAway();

            // Held dice keep their values across rolls. Only unheld dice get a new roll.
            foreach (Dice dice in GameState.DiceList)
            {
                if (!dice.Held)
                {
                    dice.Roll();
                }
            }
        }

        /// <summary>
        /// Starts the chip that matches the current roll state. On resume it also restarts any
        /// earlier chip still at its start position.
        /// </summary>
        private void RollAway()
        {
            // The roll click has just advanced the state to Roll1, or a resume after the first
            // roll brings the chip back.
            if (GameState.CurrentRollState == RollState.Roll1)
            {
                m_RedChipRolling = true;
            }

            // After a normal first roll the red chip stops at X = -110, so on Roll2 only the blue
            // chip starts. After a resume the red chip is back at 180 and rolls again.
            if (GameState.CurrentRollState == RollState.Roll2)
            {
                if (m_RedChipPosition.X >= 0)
                    m_RedChipRolling = true;

                m_BlueChipRolling = true;
            }

            // On Roll3 the green chip always starts. Red and blue restart only if they are back on
            // screen, as after a resume.
            if (GameState.CurrentRollState == RollState.Roll3)
            {
                if (m_RedChipPosition.X >= 0)
                    m_RedChipRolling = true;
                if (m_BlueChipPosition.X >= 0)
                    m_BlueChipRolling = true;
                m_GreenChipRolling = true;
            }
        }
        #endregion

        #region Initialize Dice
        /// <summary>
        /// Creates the five dice with indices 0 to 4. The scoring calls and drawing work on this
        /// shared list.
        /// </summary>
        private void InitializeDices()
        {
            #region Dice State
            GameState.DiceList = new List<Dice>();
            GameState.DiceList.Add(new Dice(0));
            GameState.DiceList.Add(new Dice(1));
            GameState.DiceList.Add(new Dice(2));
            GameState.DiceList.Add(new Dice(3));
            GameState.DiceList.Add(new Dice(4));
            #endregion
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Passes input to the dice, all category buttons, the roll button and the pause check in
        /// turn, then to the base screen.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {

            #region Input on dice
            // Dice take input from the first roll on.
            if (GameState.CurrentRollState >= RollState.Roll1)
            {
                // Dice clicks are ignored at Roll0, so holds cannot be set on dice that were just
                // reset and not yet rolled.
                foreach (Dice dice in GameState.DiceList)
                    dice.HandleInput(input);
            }
            #endregion

            #region Input on category button
            // Every category button is given the input each frame. Which ones act on it depends on
            // the Enabled values set by the turn logic.
            m_OneButton.HandleInput(input);
            m_TwoButton.HandleInput(input);
            m_ThreeButton.HandleInput(input);
            m_FourButton.HandleInput(input);
            m_FiveButton.HandleInput(input);
            m_SixButton.HandleInput(input);
            m_ThreeOfAKindButton.HandleInput(input);
            m_FourOfAKindButton.HandleInput(input);
            m_FullHouseButton.HandleInput(input);
            m_SmallStraightButton.HandleInput(input);
            m_LargeStraightButton.HandleInput(input);
            m_ChanceButton.HandleInput(input);
            m_DiceButton.HandleInput(input);
            #endregion

            #region Input on rollButton
            m_RollButton.HandleInput(input);
            #endregion

            #region Input on pause game
            // Pausing adds a PauseScreen over this one rather than replacing it.
            if (input.IsPauseGame(null))
            {
                ScreenManager.AddScreen(new PauseScreen(), null);
            }
            #endregion

            base.HandleInput(gameTime, input);
        }

        #endregion

        #region Update
        /// <summary>
        /// Runs once per frame. It updates ads and colours, checks for game over, moves chips, then
        /// updates dice and buttons, runs the handover fade and updates the roll button.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            AdHelper.Update(gameTime);
            #region Update Colorchanger
            colorChanger.Update(gameTime);
            #endregion

            #region Check for game over
            // Game over is tested every frame as well as at each handover, so the game-over screen
            // opens as soon as the last category is filled.
            CheckForGameOver();

            #endregion

            #region Update roll away roll chips

            // Chip motion is a fixed step per Update, not scaled by elapsed time, so its speed
            // follows the frame rate.
            RollChips();

            #endregion

            #region Update dice

            foreach (Dice dice in GameState.DiceList)
                dice.Update(gameTime);

            #endregion

            #region Update button
            m_OneButton.Update(gameTime);
            m_TwoButton.Update(gameTime);
            m_ThreeButton.Update(gameTime);
            m_FourButton.Update(gameTime);
            m_FiveButton.Update(gameTime);
            m_SixButton.Update(gameTime);
            m_ThreeOfAKindButton.Update(gameTime);
            m_FourOfAKindButton.Update(gameTime);
            m_FullHouseButton.Update(gameTime);
            m_SmallStraightButton.Update(gameTime);
            m_LargeStraightButton.Update(gameTime);
            m_ChanceButton.Update(gameTime);
            m_DiceButton.Update(gameTime);


            #endregion

            // The fade runs after the buttons update. In the frame it finishes, SetNextPlayer
            // re-enables buttons that were already updated with their disabled state.
            if (GameState.MovingToNextPlayer)
                FadeOut(gameTime);


            #region Update roll button
            m_RollButton.Update(gameTime);
            #endregion

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Moves each rolling chip 10 pixels left and 0.1 radians per call until it is past X =
        /// -100. For example, red goes from 180 to -110 in 29 frames, blue from 240 in 35 and green
        /// from 310 in 42, each ending at -110.
        /// </summary>
        private void RollChips()
        {
            if (m_RedChipRolling)
            {
                m_RedChipRotation -= 0.1f;
                m_RedChipPosition = new Vector2(m_RedChipPosition.X - 10, m_RedChipPosition.Y);

                if (m_RedChipPosition.X < -100)
                {
                    // The red chip's exit after the first roll enables the second roll.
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
                    // The blue chip's exit after the second roll enables the third roll.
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
                    // The green chip's exit does not enable the roll button, so after the third
                    // roll the only way on is a category button.
                    m_GreenChipRolling = false;
                }
            }

        }
        #endregion

        #region Draw
        /// <summary>
        /// Draws everything in one sprite batch: background, current seat header, leaderboard,
        /// dice, scoreboard, roll button, chips and filed scores. The ad is drawn after the batch
        /// ends.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            #region Draw Background
            // The background is stretched to a fixed 480x800 rectangle.
            spriteBatch.Draw(m_BackGroundTexture, new Rectangle(0, 0, 480, 800), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
            #endregion

            #region Draw Current Player
            // The brightness is clamped before the byte cast, because a value outside 0..255 would
            // wrap round when cast. This Color constructor takes RGB only, so the fade darkens
            // rather than turns transparent.
            spriteBatch.Draw(GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).Photo, new Vector2(10, 90), null,
                new Color((byte)MathHelper.Clamp(m_AlphaValue, 0, 255), (byte)MathHelper.Clamp(m_AlphaValue, 0, 255), (byte)MathHelper.Clamp(m_AlphaValue, 0, 255)));

            DrawInGameLeaderBoard(spriteBatch);
            // Names longer than nine characters are cut to their first nine, the same limit
            // DrawInGameLeaderBoardRow uses.
            if (GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).Name.Length > 9)
            {
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).Name.Substring(0, 9), new Vector2(110, 90),
                    new Color((byte)MathHelper.Clamp(m_AlphaValue, 0, 255), (byte)MathHelper.Clamp(m_AlphaValue, 0, 255), (byte)MathHelper.Clamp(m_AlphaValue, 0, 255)));

            }
            else
            {
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.PlayerManager.GetPlayer(GameState.CurrentPlayer).Name, new Vector2(110, 90),
                    new Color((byte)MathHelper.Clamp(m_AlphaValue, 0, 255), (byte)MathHelper.Clamp(m_AlphaValue, 0, 255), (byte)MathHelper.Clamp(m_AlphaValue, 0, 255)));

            }

            // DrawInt32 draws the seat's TotalScore under the name with the same fading tint.
            spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].TotalScore, new Vector2(110, 130),
                new Color((byte)MathHelper.Clamp(m_AlphaValue, 0, 255), (byte)MathHelper.Clamp(m_AlphaValue, 0, 255), (byte)MathHelper.Clamp(m_AlphaValue, 0, 255)));

            #endregion

            #region Draw dice

            foreach (Dice dice in GameState.DiceList)
                dice.Draw(spriteBatch);

            #endregion

            #region Draw scoreboard
            // The current seat's own scoreboard draws itself. Only this seat's board is shown.
            GameState.m_ScoreBoardList[GameState.CurrentPlayer].Draw(spriteBatch);
            #endregion

            #region Draw roll button
            m_RollButton.Draw(spriteBatch);
            #endregion

            #region Draw roll chips
            // Chips are drawn after the roll button so they appear on top of it.
            DrawRollChips(spriteBatch);
            #endregion

            #region Draw Current Player Score

            // Filed category scores are drawn after the scoreboard so they sit over it.
            DrawCurrentPlayerScore(spriteBatch);

            #endregion

            spriteBatch.End();

            #region Draw Ad
            // Drawn after End, so the ad is outside this screen's sprite batch.
            AdHelper.Draw(gameTime, spriteBatch);
            #endregion

            base.Draw(gameTime);
        }

        /// <summary>
        /// Ranks the four seats by total score and draws a row for each present player. Top scores
        /// come first at x = 280, with rows 20 pixels apart from y = 90.
        /// </summary>
        private void DrawInGameLeaderBoard(SpriteBatch spriteBatch)
        {
            Dictionary<int, int> sortOrder = new Dictionary<int, int>();

            // Seats with no player get a score of 0, so the sort always has four entries and the
            // scoreboard is read only for present seats.
            if (GameState.PlayerManager.GetPlayer(0) != null)
            {
                sortOrder.Add(0, GameState.m_ScoreBoardList[0].TotalScore);
            }
            else
            {
                sortOrder.Add(0, 0);
            }


            if (GameState.PlayerManager.GetPlayer(1) != null)
            {
                sortOrder.Add(1, GameState.m_ScoreBoardList[1].TotalScore);
            }
            else
            {
                sortOrder.Add(1, 0);
            }


            if (GameState.PlayerManager.GetPlayer(2) != null)
            {
                sortOrder.Add(2, GameState.m_ScoreBoardList[2].TotalScore);
            }
            else
            {
                sortOrder.Add(2, 0);
            }


            if (GameState.PlayerManager.GetPlayer(3) != null)
            {
                sortOrder.Add(3, GameState.m_ScoreBoardList[3].TotalScore);
            }
            else
            {
                sortOrder.Add(3, 0);
            }


            // Sorting ascending and then reversing gives descending order. OrderBy keeps equal
            // scores in key order, so reversing puts the higher key first on ties. For example,
            // scores {0:10, 1:30, 2:30, 3:0} give the order 2, 1, 0, 3.
            sortOrder = (from pair in sortOrder
                         orderby pair.Value
                         select pair).ToDictionary(x => x.Key, x => x.Value);

            // The rank below comes from the order in which this rebuilt dictionary enumerates its
            // keys.
            sortOrder = sortOrder.Reverse().ToDictionary(x => x.Key, x => x.Value);

            // rank advances for every key, absent seats included. An absent seat's zero sorted
            // above a present player's score leaves that row position empty.
            int rank = 0;
            foreach (var item in sortOrder.Keys)
            {
                if (GameState.PlayerManager.GetPlayer(item) != null)
                {
                    if (rank == 0)
                    {
                        DrawInGameLeaderBoardRow(spriteBatch, sortOrder, rank, item, new Vector2(280, 90));
                    }
                    else if (rank == 1)
                    {
                        DrawInGameLeaderBoardRow(spriteBatch, sortOrder, rank, item, new Vector2(280, 110));
                    }
                    else if (rank == 2)
                    {
                        DrawInGameLeaderBoardRow(spriteBatch, sortOrder, rank, item, new Vector2(280, 130));
                    }
                    else if (rank == 3)
                    {
                        DrawInGameLeaderBoardRow(spriteBatch, sortOrder, rank, item, new Vector2(280, 150));
                    }
                }
                rank++;
            }
        }

        /// <summary>
        /// Draws one leaderboard row: the name is cut to nine characters, and the score from
        /// sortOrder is drawn 150 pixels to its right in red, both at 0.7 scale.
        /// </summary>
        private static void DrawInGameLeaderBoardRow(SpriteBatch spriteBatch, Dictionary<int, int> sortOrder, int index, int key, Vector2 position)
        {
            // Static because it reads only shared GameState and AssetHelper. The caller has
            // already checked that GetPlayer(key) is not null.
            if (GameState.PlayerManager.GetPlayer(key).Name.Length > 9)
            {
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.PlayerManager.GetPlayer(key).Name.Substring(0, 9), position, Color.Yellow, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.PlayerManager.GetPlayer(key).Name, position, Color.Yellow, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
            }
            // The score comes from the sorted dictionary, not the scoreboard, so it matches the
            // value used for ranking.
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameMenuFont"), sortOrder[key].ToString(), new Vector2(position.X + 150, position.Y), Color.Red, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws the current seat's score beside each category it has taken, plus both bonuses.
        /// Open categories show nothing.
        /// </summary>
        private void DrawCurrentPlayerScore(SpriteBatch spriteBatch)
        {
            #region Draw Score
            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].OneTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].One, new Vector2(40, 250), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].TwoTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Two, new Vector2(110, 250), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Three, new Vector2(180, 250), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Four, new Vector2(250, 250), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FiveTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Five, new Vector2(320, 250), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].SixTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Six, new Vector2(390, 250), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKindTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].ThreeOfAKind, new Vector2(40, 390), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKindTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].FourOfAKind, new Vector2(110, 390), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouseTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].FullHouse, new Vector2(180, 390), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].SmallStraightTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].SmallStraight, new Vector2(250, 390), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].LargeStraightTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].LargeStraight, new Vector2(320, 390), Color.White);
            }

            // Both bonuses are drawn in gold every frame, whether or not any category is taken.
            spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].UpperSectionBonus, new Vector2(95, 540), Color.Gold);
            spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceBonus, new Vector2(370, 540), Color.Gold);

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].ChanceTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Chance, new Vector2(390, 390), Color.White);
            }

            if (GameState.m_ScoreBoardList[GameState.CurrentPlayer].DiceTaken)
            {
                spriteBatch.DrawInt32(AssetHelper.Get<SpriteFont>("GameMenuFont"), GameState.m_ScoreBoardList[GameState.CurrentPlayer].Dice, new Vector2(250, 540), Color.White);
            }
            #endregion
        }

        /// <summary>
        /// Each chip is drawn at 0.8 scale around its texture centre, so rotation spins it in place
        /// and the stored position is its centre. Chips are drawn every frame, including after they
        /// have rolled off screen.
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
