/*
 * Scores one player's card. Assigning a box's score also sets its Taken flag, and ResetScoreBoard
 * clears every score and flag for a new game. Draw paints a bubble for each open box and a gold
 * label for each box. TotalScore sums the boxes. Both choose their layout or sum from the static
 * GameState.GameMode at the moment of the call, so switching mode changes what is shown and
 * counted without touching stored values. SortByScore orders cards by that total.
 */
#region using

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using CasinoDice.Helpers;

#endregion

namespace CasinoDice.Objects
{
    /// <summary>
    /// Score card for one player. Each box keeps a score and a Taken flag, and both the drawing and
    /// the totals read them according to GameState.GameMode (casino or classic layout).
    /// </summary>
    public class ScoreBoard
    {
        /// <summary>
        /// True once a box has been filled. The score setters set these flags, and ResetScoreBoard
        /// clears them, apart from direct writes through the Taken properties.
        /// </summary>
        bool m_OneTaken;
        bool m_TwoTaken;
        bool m_ThreeTaken;
        bool m_FourTaken;
        bool m_FiveTaken;
        bool m_SixTaken;
        bool m_ThreeOfAKindTaken;
        bool m_FourOfAKindTaken;
        bool m_FullHouseTaken;
        bool m_StraightTaken;
        bool m_SmallStraightTaken;
        bool m_LargeStraightTaken;
        bool m_ChanceTaken;
        bool m_DiceTaken;

        /// <summary>
        /// The Taken setters write only the flag, so setting one false reopens the box for drawing
        /// while its stored score still counts in TotalScore.
        /// </summary>
        public bool OneTaken
        {
            get { return m_OneTaken; }
            set { m_OneTaken = value; }
        }
        public bool TwoTaken
        {
            get { return m_TwoTaken; }
            set { m_TwoTaken = value; }
        }
        public bool ThreeTaken
        {
            get { return m_ThreeTaken; }
            set { m_ThreeTaken = value; }
        }
        public bool FourTaken
        {
            get { return m_FourTaken; }
            set { m_FourTaken = value; }
        }
        public bool FiveTaken
        {
            get { return m_FiveTaken; }
            set { m_FiveTaken = value; }
        }
        public bool SixTaken
        {
            get { return m_SixTaken; }
            set { m_SixTaken = value; }
        }
        public bool ThreeOfAKindTaken
        {
            get { return m_ThreeOfAKindTaken; }
            set { m_ThreeOfAKindTaken = value; }
        }
        public bool FourOfAKindTaken
        {
            get { return m_FourOfAKindTaken; }
            set { m_FourOfAKindTaken = value; }
        }
        public bool FullHouseTaken
        {
            get { return m_FullHouseTaken; }
            set { m_FullHouseTaken = value; }
        }
        public bool StraightTaken
        {
            get { return m_StraightTaken; }
            set { m_StraightTaken = value; }
        }
        public bool SmallStraightTaken
        {
            get { return m_SmallStraightTaken; }
            set { m_SmallStraightTaken = value; }
        }
        public bool LargeStraightTaken
        {
            get { return m_LargeStraightTaken; }
            set { m_LargeStraightTaken = value; }
        }
        public bool ChanceTaken
        {
            get { return m_ChanceTaken; }
            set { m_ChanceTaken = value; }
        }
        public bool DiceTaken
        {
            get { return m_DiceTaken; }
            set { m_DiceTaken = value; }
        }

        /// <summary>
        /// Upper-section scores, summed by both UpperSectionBonus and TotalScore; no range is
        /// enforced on them.
        /// </summary>
        int m_One;
        int m_Two;
        int m_Three;
        int m_Four;
        int m_Five;
        int m_Six;

        /// <summary>
        /// Bonus of 35 when the six upper boxes sum to 63 or more, otherwise 0. For example, three
        /// of each face gives 3+6+9+12+15+18 = 63, which earns 35. Only TotalScore adds it in the
        /// classic mode, never in the casino mode.
        /// </summary>
        public int UpperSectionBonus
        {
            get
            {
                int upperScore = m_One 
                                +
                                    m_Two
                                +
                                    m_Three
                                +
                                    m_Four
                                +
                                    m_Five
                                +
                                    m_Six; 
                // The threshold is inclusive: a sum of 63 earns 35, while 62 earns 0.
                return upperScore >= 63 ? 35 : 0;
            }
        }

        /// <summary>
        /// The casino mode uses m_Straight, while the classic mode uses m_SmallStraight and
        /// m_LargeStraight instead. TotalScore never adds m_Straight in the classic mode or the two
        /// split straights in the casino mode.
        /// </summary>
        int m_ThreeOfAKind;
        int m_FourOfAKind;
        int m_FullHouse;
        int m_Straight;

        int m_SmallStraight;
        int m_LargeStraight;
        int m_Chance;

        /// <summary>
        /// m_Dice is counted in both modes' totals, m_DiceBonus only in the classic total.
        /// </summary>
        int m_Dice;
        int m_DiceBonus;

        /// <summary>
        /// Each score setter stores the value as given and marks the box taken, so assigning 0
        /// closes a box with no points, and a second assignment overwrites the first.
        /// </summary>
        public int One
        {
            get { return m_One; }
            set 
            { 
                m_One = value;
                m_OneTaken = true;
            }
        }
        public int Two
        {
            get { return m_Two; }
            set 
            { 
                m_Two = value; 
                m_TwoTaken = true;
            }

        }
        public int Three
        {
            get { return m_Three; }
            set
            {
                m_Three = value;
                m_ThreeTaken = true;
            }
        }
        public int Four
        {
            get { return m_Four; }
            set 
            { 
                m_Four = value; 
                m_FourTaken = true;
            }

        }
        public int Five
        {
            get { return m_Five; }
            set 
            { 
                m_Five = value; 
                m_FiveTaken = true;
            }

        }
        public int Six
        {
            get { return m_Six; }
            set 
            { 
                m_Six = value; 
                m_SixTaken = true;
            }

        }
        public int ThreeOfAKind
        {
            get { return m_ThreeOfAKind; }
            set 
            { 
                m_ThreeOfAKind = value; 
                m_ThreeOfAKindTaken = true;
            }

        }
        public int FourOfAKind
        {
            get { return m_FourOfAKind; }
            set 
            { 
                m_FourOfAKind = value; 
                m_FourOfAKindTaken = true;
            }

        }
        public int FullHouse
        {
            get { return m_FullHouse; }
            set 
            { 
                m_FullHouse = value; 
                m_FullHouseTaken = true;
            }

        }
        /// <summary>
        /// Straight is used only in the casino mode, and SmallStraight and LargeStraight only in
        /// the classic one; setting a straight from the other mode still marks it taken but changes
        /// nothing drawn or counted.
        /// </summary>
        public int Straight
        {
            get { return m_Straight; }
            set
            {
                m_Straight = value;
                m_StraightTaken = true;
            }
        }
        public int SmallStraight
        {
            get { return m_SmallStraight; }
            set
            {
                m_SmallStraight = value;
                m_SmallStraightTaken = true;
            }
        }
        public int LargeStraight
        {
            get { return m_LargeStraight; }
            set
            {
                m_LargeStraight = value;
                m_LargeStraightTaken = true;
            }
        }
        public int Chance
        {
            get { return m_Chance; }
            set 
            { 
                m_Chance = value; 
                m_ChanceTaken = true;
            }

        }
        /// <summary>
        /// Dice counts in both modes' totals and appears in both layouts, each with its own texture
        /// and position.
        /// </summary>
        public int Dice
        {
            get { return m_Dice; }
            set 
            { 
                m_Dice = value; 
                m_DiceTaken = true;
            }

        }
        /// <summary>
        /// Unlike the other scores, DiceBonus has no Taken flag and setting it marks nothing;
        /// assigning Dice leaves it unchanged, so it is set on its own.
        /// </summary>
        public int DiceBonus
        {
            get { return m_DiceBonus; }
            set { m_DiceBonus = value; }
        }
        /// <summary>
        /// Zeroes all fifteen scores and all fourteen Taken flags; textures and positions stay as
        /// the constructor loaded them.
        /// </summary>
        public void ResetScoreBoard()
        {
            m_One = 0;
            m_Two = 0;
            m_Three = 0;
            m_Four = 0;
            m_Five = 0;
            m_Six = 0;
            m_ThreeOfAKind = 0;
            m_FourOfAKind = 0;
            m_FullHouse = 0;
            m_Straight = 0;
            m_SmallStraight = 0;
            m_LargeStraight = 0;
            m_Chance = 0;
            m_Dice = 0;
            m_DiceBonus = 0;

            m_OneTaken = false;
            m_TwoTaken = false;
            m_ThreeTaken = false;
            m_FourTaken = false;
            m_FiveTaken = false;
            m_SixTaken = false;
            m_ThreeOfAKindTaken = false;
            m_FourOfAKindTaken = false;
            m_FullHouseTaken = false;
            m_StraightTaken = false;
            m_SmallStraightTaken = false;
            m_LargeStraightTaken = false;
            m_ChanceTaken = false;
            m_DiceTaken = false;

        }

        Texture2D m_OneTexture;
        Texture2D m_TwoTexture;
        Texture2D m_ThreeTexture;
        Texture2D m_FourTexture;
        Texture2D m_FiveTexture;
        Texture2D m_SixTexture;
        Texture2D m_ThreeOfAKindTexture;
        Texture2D m_FourOfAKindTexture;
        Texture2D m_FullHouseTexture;
        Texture2D m_StraightTexture;
        Texture2D m_SmallStraightTexture;
        Texture2D m_LargeStraightTexture;
        Texture2D m_ChanceTexture;
        Texture2D m_DiceTexture;
        Texture2D m_CasinoDiceTexture;

        /// <summary>
        /// Public top-left draw points in screen pixels for each bubble; changing one moves only
        /// the bubble, because labels use their own fixed coordinates in DrawScoreBoard.
        /// </summary>
        public Vector2 m_OnePosition;
        public Vector2 m_TwoPosition;
        public Vector2 m_ThreePosition;
        public Vector2 m_FourPosition;
        public Vector2 m_FivePosition;
        public Vector2 m_SixPosition;

        /// <summary>
        /// The casino row holds five boxes at y=360, while the Classic fields place six boxes at
        /// y=375 on the same 70-pixel columns as the upper row.
        /// </summary>
        public Vector2 m_ThreeOfAKindPosition;
        public Vector2 m_ThreeOfAKindPositionClassic;
        public Vector2 m_FourOfAKindPosition;
        public Vector2 m_FourOfAKindPositionClassic;

        public Vector2 m_FullHousePosition;
        public Vector2 m_FullHousePositionClassic;
        public Vector2 m_StraightPosition;
        public Vector2 m_SmallStraightPositionClassic;
        public Vector2 m_LargeStraightPositionClassic;

        public Vector2 m_ChancePosition;
        public Vector2 m_ChancePositionClassic;

        /// <summary>
        /// The classic Dice box and both bonus markers share y=550 and are drawn rotated, so these
        /// points are where the texture's (32,64) origin lands rather than a top-left corner.
        /// </summary>
        public Vector2 m_DicePosition;
        public Vector2 m_DicePositionClassic;
        public Vector2 m_UpperBonusPositionClassic;
        public Vector2 m_DiceBonusPositionClassic;

        /// <summary>
        /// Every open box shares one "ActiveScoreBubble" texture, except Dice in the casino mode,
        /// which uses "ActiveDiceBubble". Positions are screen pixels, and the Classic variants
        /// apply only in the classic mode.
        /// </summary>
        public ScoreBoard()
        {
            m_OneTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_TwoTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_ThreeTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_FourTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_FiveTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_SixTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_ThreeOfAKindTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_FourOfAKindTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_FullHouseTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_StraightTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_SmallStraightTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_LargeStraightTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_ChanceTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_DiceTexture = AssetHelper.Get<Texture2D>("ActiveScoreBubble");
            m_CasinoDiceTexture = AssetHelper.Get<Texture2D>("ActiveDiceBubble");

            // Upper row: six bubbles 70 pixels apart starting at x=30, so the Six box sits at
            // 30+5*70 = 380.
            m_OnePosition = new Vector2(30, 220);
            m_TwoPosition = new Vector2(100, 220);
            m_ThreePosition = new Vector2(170, 220);
            m_FourPosition = new Vector2(240, 220);
            m_FivePosition = new Vector2(310, 220);
            m_SixPosition = new Vector2(380, 220);

            // The casino bottom row steps about 82 pixels (44, 126, 208, 292, 372); the classic
            // row reuses 30 to 380 in 70-pixel steps, so its columns line up with the upper row.
            m_ThreeOfAKindPosition = new Vector2(44, 360);
            m_ThreeOfAKindPositionClassic = new Vector2(30, 375);
            m_FourOfAKindPosition = new Vector2(126, 360);
            m_FourOfAKindPositionClassic = new Vector2(100, 375);
            m_FullHousePosition = new Vector2(208, 360);
            m_FullHousePositionClassic = new Vector2(170, 375);
            m_StraightPosition = new Vector2(292, 360);
            m_SmallStraightPositionClassic = new Vector2(240, 375);
            m_LargeStraightPositionClassic = new Vector2(310, 375);
            m_ChancePosition = new Vector2(372, 360);
            m_ChancePositionClassic = new Vector2(380, 375);
            // The casino Dice bubble uses the separate ActiveDiceBubble texture and is drawn
            // unrotated at this top-left point.
            m_DicePosition = new Vector2(160, 505);
            m_DicePositionClassic = new Vector2(240, 550);
            m_UpperBonusPositionClassic = new Vector2(100, 550);
            m_DiceBonusPositionClassic = new Vector2(380, 550);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Passing null selects the default tint for the current mode.
            Draw(spriteBatch, null);
        }
        /// <summary>
        /// With no colorChanger, open boxes are tinted yellow in the casino mode and white
        /// otherwise. A colorChanger's CurrentColor overrides both.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, ColorChanger colorChanger)
        {
            if (colorChanger == null)
            {
                if (GameState.GameMode == GameMode.CasinoGame) DrawScoreBoard(spriteBatch, Color.Yellow);
                else DrawScoreBoard(spriteBatch, Color.White);
            }
            else DrawScoreBoard(spriteBatch, colorChanger.CurrentColor);
        }
        /// <summary>
        /// A box's bubble is drawn only while the box is open, but its gold label every time, so a
        /// taken box shows just its label. The tint applies to bubbles only, and labels stay
        /// Color.Gold. The font is looked up by name on every DrawString call.
        /// </summary>
        void DrawScoreBoard(SpriteBatch spriteBatch, Color colorForTextures)
        {
            if (!m_OneTaken) spriteBatch.Draw(m_OneTexture, m_OnePosition, colorForTextures);
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "1", new Vector2(55, 208), Color.Gold);

            if (!m_TwoTaken) spriteBatch.Draw(m_TwoTexture, m_TwoPosition, colorForTextures);
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "2", new Vector2(120, 208), Color.Gold);

            if (!m_ThreeTaken) spriteBatch.Draw(m_ThreeTexture, m_ThreePosition, colorForTextures);
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "3", new Vector2(190, 208), Color.Gold);

            if (!m_FourTaken) spriteBatch.Draw(m_FourTexture, m_FourPosition, colorForTextures);
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "4", new Vector2(260, 208), Color.Gold);

            if (!m_FiveTaken) spriteBatch.Draw(m_FiveTexture, m_FivePosition, colorForTextures);
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "5", new Vector2(330, 208), Color.Gold);

            if (!m_SixTaken) spriteBatch.Draw(m_SixTexture, m_SixPosition, colorForTextures);
            spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "6", new Vector2(400, 208), Color.Gold);

            // The mode picks the lower layout: the casino branch draws five combination boxes with
            // one straight plus the Dice bubble, and the classic branch draws six boxes with small
            // and large straights plus a rotated Dice box and two bonus markers.
            if (GameState.GameMode == GameMode.CasinoGame)
            {
                if (!m_ThreeOfAKindTaken) spriteBatch.Draw(m_ThreeOfAKindTexture, m_ThreeOfAKindPosition, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "3X", new Vector2(60, 350), Color.Gold);

                if (!m_FourOfAKindTaken) spriteBatch.Draw(m_FourOfAKindTexture, m_FourOfAKindPosition, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "4X", new Vector2(140, 350), Color.Gold);

                if (!m_FullHouseTaken) spriteBatch.Draw(m_FullHouseTexture, m_FullHousePosition, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "FH", new Vector2(230, 350), Color.Gold);

                if (!m_StraightTaken) spriteBatch.Draw(m_StraightTexture, m_StraightPosition, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "STR", new Vector2(305, 350), Color.Gold);

                if (!m_ChanceTaken) spriteBatch.Draw(m_ChanceTexture, m_ChancePosition, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "??", new Vector2(380, 350), Color.Gold);

                if (!m_DiceTaken) spriteBatch.Draw(m_CasinoDiceTexture, m_DicePosition, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "Dice", new Vector2(216, 490), Color.Gold);
            }
            else
            {
                if (!m_ThreeOfAKindTaken) spriteBatch.Draw(m_ThreeOfAKindTexture, m_ThreeOfAKindPositionClassic, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "3X", new Vector2(50, 355), Color.Gold);

                if (!m_FourOfAKindTaken) spriteBatch.Draw(m_FourOfAKindTexture, m_FourOfAKindPositionClassic, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "4X", new Vector2(120, 355), Color.Gold);

                if (!m_FullHouseTaken) spriteBatch.Draw(m_FullHouseTexture, m_FullHousePositionClassic, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "FH", new Vector2(190, 355), Color.Gold);


                if (!m_SmallStraightTaken) spriteBatch.Draw(m_SmallStraightTexture, m_SmallStraightPositionClassic, colorForTextures);
                // Two-line label with SML above STR, 15 pixels lower; the LRG STR label below
                // follows the same pattern.
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "SML", new Vector2(260, 355), Color.Gold);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "STR", new Vector2(260, 370), Color.Gold);

                if (!m_LargeStraightTaken) spriteBatch.Draw(m_LargeStraightTexture, m_LargeStraightPositionClassic, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "LRG", new Vector2(330, 355), Color.Gold);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "STR", new Vector2(330, 370), Color.Gold);

                if (!m_ChanceTaken) spriteBatch.Draw(m_ChanceTexture, m_ChancePositionClassic, colorForTextures);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "??", new Vector2(400, 355), Color.Gold);

                // Rotation is MathHelper.PiOver2, a quarter turn clockwise on screen, about
                // texture point (32,64), which SpriteBatch places at the given position.
                Vector2 origin = new Vector2(32, 64);
                if (!m_DiceTaken) spriteBatch.Draw(m_DiceTexture, m_DicePositionClassic, null, colorForTextures, MathHelper.PiOver2,
                    origin, 1.0F, SpriteEffects.None, 0.0F);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "Dice", new Vector2(216, 510), Color.Gold);

                // Both bonus markers are drawn on every call in red with the Chance texture,
                // whatever the Taken flags or bonus values, and only in the classic mode.
                spriteBatch.Draw(m_ChanceTexture, m_UpperBonusPositionClassic, null, Color.Red, MathHelper.PiOver2,
                    origin, 1.0F, SpriteEffects.None, 0.0F);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "BONUS", new Vector2(75, 510), Color.Gold);

                spriteBatch.Draw(m_ChanceTexture, m_DiceBonusPositionClassic, null, Color.Red, MathHelper.PiOver2,
                    origin, 1.0F, SpriteEffects.None, 0.0F);
                spriteBatch.DrawString(AssetHelper.Get<SpriteFont>("GameFont"), "Dice BONUS", new Vector2(335, 510), Color.Gold);
            }
        }

        /// <summary>
        /// Sum of the boxes in use for the current GameMode. The casino mode adds m_Straight and
        /// leaves out both bonuses. The classic mode adds both straights, UpperSectionBonus and
        /// m_DiceBonus.
        /// </summary>
        public int TotalScore
        {
            get
            {
                // GameMode is read on each call, so a score stored under one mode can drop out of
                // the total after a switch: m_Straight counts only in the casino mode, and the
                // split straights only in the classic one.
                if (GameState.GameMode == GameMode.CasinoGame)
                {
                    return
                        m_One +
                        m_Two +
                        m_Three +
                        m_Four +
                        m_Five +
                        m_Six +
                        m_ThreeOfAKind +
                        m_FourOfAKind +
                        m_FullHouse +
                        m_Straight +
                        m_Chance +
                        m_Dice;
                }
                // Example: upper boxes summing 70, Dice 50 and DiceBonus 100 give 70+50+35+100 =
                // 255 here, while the casino branch gives 120 from the same fields.
                return
                        m_One +
                        m_Two +
                        m_Three +
                        m_Four +
                        m_Five +
                        m_Six +
                        m_ThreeOfAKind +
                        m_FourOfAKind +
                        m_FullHouse +
                        m_SmallStraight +
                        m_LargeStraight +
                        m_Chance +
                        m_Dice +
                        UpperSectionBonus +
                        m_DiceBonus;
            }
        }
        /// <summary>
        /// Has the Comparison&lt;ScoreBoard&gt; shape and orders by TotalScore ascending, so a sort
        /// puts the lowest total first; totals are recomputed on every call under the current
        /// GameMode.
        /// </summary>
        public static int SortByScore(ScoreBoard ScoreBoardA, ScoreBoard ScoreBoardB)
        {
            if (ScoreBoardA == null)
            {
                if (ScoreBoardB == null)
                    return 1;
                else
                    return 0;
            }
            else
            {
                // Example: totals 120 and 95 give 1, placing A after B, while 95 and 120 give -1.
                int retValue = ScoreBoardA.TotalScore.CompareTo(ScoreBoardB.TotalScore);
                if (retValue != 0)
                {
                    return retValue;
                }
                else
                {
                    // Reached only on a tie, where the same comparison again returns 0.
                    return ScoreBoardA.TotalScore.CompareTo(ScoreBoardB.TotalScore);
                }
            }
        }
    }
}
