/*
 * Plain data holders for a saved game: SaveState keeps whose turn it is, the mode and roll phase,
 * plus lists of dice, player IDs and player scores, with SaveDice and PlayerScore as the element
 * types.
 */
using System.Collections.Generic;

namespace CasinoDice.Objects
{
    public class SaveState
    {
        #region Public Variables
        public int CurrentPlayer;
        public bool CasinoMode;
        public RollState CurrentRollState;
        public bool MovingToNextPlayer;
        public List<SaveDice> DiceValueList;
        public List<string> PlayerIDs;
        public List<PlayerScore> PlayerScores;
        #endregion
    }

    public class SaveDice
    {
        public int CurrentValue;
        public bool Held;
    }

    public class PlayerScore
    {
        /// <summary>
        /// Each Taken flag pairs by name with the score field on the next line.
        /// </summary>
        public bool OneTaken, TwoTaken, ThreeTaken, FourTaken, FiveTaken, SixTaken, ThreeOfAKindTaken, FourOfAKindTaken, FullHouseTaken, StraightTaken, ChanceTaken, DiceTaken;
        public int One, Two, Three, Four, Five, Six, ThreeOfAKind, FourOfAKind, FullHouse, Straight, Chance, Dice;
        public int SmallStraight { get; set; }
        public bool SmallStraightTaken { get; set; }
        public int LargeStraight { get; set; }
        public bool LargeStraightTaken { get; set; }
        /// <summary>
        /// The two bonus totals have no Taken flag.
        /// </summary>
        public int UpperBonus { get; set; }
        public int DiceBonus { get; set; }
    }
}
