/*
 * Checks ScoreBoard's arithmetic: which categories TotalScore adds in each game mode, the 63-point
 * threshold of the upper section bonus, and the sign of the SortByScore comparison, including its
 * null cases. The Upper helper builds a board with only the six face categories set. Tests switch
 * GameState.GameMode because the total depends on it.
 */
using Xunit;

using CasinoDice.Objects;

namespace CasinoDice.Tests
{
    public class ScoreBoardRuleTests : GameTestBase
    {
        public ScoreBoardRuleTests(GameFixture fixture) : base(fixture) { }

        /// <summary>
        /// Sets only the six face categories, so every other category keeps whatever a new
        /// ScoreBoard starts with.
        /// </summary>
        static ScoreBoard Upper(int one, int two, int three, int four, int five, int six)
        {
            ScoreBoard board = new ScoreBoard();
            board.One = one;
            board.Two = two;
            board.Three = three;
            board.Four = four;
            board.Five = five;
            board.Six = six;
            return board;
        }

        [Fact]
        public void TotalScoreCountsTheCategoriesOfEachMode()
        {
            OnGame(() =>
            {
                // The faces add up to 3+6+9+12+15+18 = 63, exactly the upper bonus threshold.
                ScoreBoard board = Upper(3, 6, 9, 12, 15, 18);
                board.Straight = 30;
                board.SmallStraight = 30;
                board.LargeStraight = 40;
                board.Dice = 50;
                board.DiceBonus = 100;

                GameState.GameMode = GameMode.ClassicGame;
                // Classic adds the upper 63, the small and large straights 30 and 40, Dice 50, the
                // 35 upper bonus and the 100 Dice bonus, 318 in all, while the plain Straight 30
                // is left out.
                Assert.Equal(63 + 30 + 40 + 50 + 35 + 100, board.TotalScore);
                GameState.GameMode = GameMode.CasinoGame;
                // Casino adds only the upper 63, Straight 30 and Dice 50, 143 in all, leaving out
                // Classic's two straights and both bonuses.
                Assert.Equal(63 + 30 + 50, board.TotalScore);
            });
        }

        [Fact]
        public void UpperSectionBonusStartsAtSixtyThree()
        {
            OnGame(() =>
            {
                // A face total of 62 earns no bonus; one more point on Ones reaches 63 and earns
                // 35.
                Assert.Equal(0, Upper(2, 6, 9, 12, 15, 18).UpperSectionBonus);
                Assert.Equal(35, Upper(3, 6, 9, 12, 15, 18).UpperSectionBonus);
            });
        }

        [Fact]
        public void SortByScoreOrdersAscending()
        {
            OnGame(() =>
            {
                GameState.GameMode = GameMode.ClassicGame;
                ScoreBoard low = Upper(1, 0, 0, 0, 0, 0);
                ScoreBoard high = Upper(5, 0, 0, 0, 0, 0);
                // Totals of 1 and 5 give a negative result with the low board first and a positive
                // one with the high board first, so a sort using it puts lower totals first.
                Assert.True(ScoreBoard.SortByScore(low, high) < 0);
                Assert.True(ScoreBoard.SortByScore(high, low) > 0);
                Assert.Equal(0, ScoreBoard.SortByScore(low, Upper(1, 0, 0, 0, 0, 0)));
                // With nulls, the comparison returns 1 when both are null and 0 when only the
                // first is, rather than ordering them by score.
                Assert.Equal(1, ScoreBoard.SortByScore(null, null));
                Assert.Equal(0, ScoreBoard.SortByScore(null, low));
            });
        }
    }
}
