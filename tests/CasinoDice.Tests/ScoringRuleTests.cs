/*
 * Checks the Scoring functions against dice set on GameState.DiceList, with the current player's
 * board read for the all-alike rules. Roll gives player 0 a fresh board, fresh dice and the given
 * faces, and returns that board so a test can mark categories taken. Some scoring calls change the
 * board: once Dice holds 50, scoring five alike in another category adds 100 to DiceBonus, so the
 * order of calls matters.
 */
using System.Collections.Generic;
using Xunit;

using CasinoDice.Helpers;
using CasinoDice.Objects;

namespace CasinoDice.Tests
{
    /// <summary>
    /// Each category's rule, the all-alike override once Dice is taken, and the Dice BONUS.
    /// </summary>
    public class ScoringRuleTests : GameTestBase
    {
        public ScoringRuleTests(GameFixture fixture) : base(fixture) { }

        /// <summary>
        /// Replaces the board list with a single board for player 0 on each call, so no taken
        /// category or bonus carries over from an earlier roll.
        /// </summary>
        static ScoreBoard Roll(params int[] dice)
        {
            GameState.m_ScoreBoardList = new List<ScoreBoard> { new ScoreBoard() };
            GameState.CurrentPlayer = 0;
            GameState.InitializeDices();
            SetDice(dice);
            return GameState.m_ScoreBoardList[0];
        }

        [Fact]
        public void EachCategoryScoresItsRule()
        {
            OnGame(() =>
            {
                Roll(4, 4, 4, 4, 4);
                // Five alike score a flat 50; one odd die drops it to 0.
                Assert.Equal(50, Scoring.GetYScore(GameState.DiceList));
                Roll(4, 4, 4, 4, 3);
                Assert.Equal(0, Scoring.GetYScore(GameState.DiceList));

                // For 4,4,4,2,6, fours score 3×4 = 12, the sum is 20, three of a kind scores the
                // full sum of 20, and four of a kind scores nothing.
                Roll(4, 4, 4, 2, 6);
                Assert.Equal(12, Scoring.GetDiceNumberScore(4, GameState.DiceList));
                Assert.Equal(20, Scoring.GetDiceScore(GameState.DiceList));
                Assert.Equal(20, Scoring.GetNumOfAKindScore(3, GameState.DiceList));
                Assert.Equal(0, Scoring.GetNumOfAKindScore(4, GameState.DiceList));

                Roll(2, 2, 5, 5, 5);
                Assert.Equal(25, Scoring.GetFullHouseScore(GameState.DiceList));
                Roll(2, 2, 5, 5, 6);
                Assert.Equal(0, Scoring.GetFullHouseScore(GameState.DiceList));
                Roll(5, 5, 5, 5, 5);
                // Five alike are not a full house while the Dice category is still open.
                Assert.Equal(0, Scoring.GetFullHouseScore(GameState.DiceList));

                Roll(5, 3, 1, 4, 2);
                // 1 to 5 scores 30 as a Straight and 40 as a Large Straight, while 2 to 6 scores
                // 40 as a Straight; a gap at 5 scores neither.
                Assert.Equal(30, Scoring.GetStraightScore(GameState.DiceList));
                Assert.Equal(40, Scoring.GetLargeStraightScore(GameState.DiceList));
                Roll(6, 3, 2, 4, 5);
                Assert.Equal(40, Scoring.GetStraightScore(GameState.DiceList));
                Roll(1, 2, 3, 4, 6);
                Assert.Equal(0, Scoring.GetStraightScore(GameState.DiceList));
                Assert.Equal(0, Scoring.GetLargeStraightScore(GameState.DiceList));

                Roll(1, 2, 3, 4, 4);
                // A run of four with a duplicate still scores 30, while 1,2,3 then 5,6 has no run
                // of four and scores 0.
                Assert.Equal(30, Scoring.GetSmallStraightScore(GameState.DiceList));
                Roll(1, 2, 3, 5, 6);
                Assert.Equal(0, Scoring.GetSmallStraightScore(GameState.DiceList));
            });
        }

        [Fact]
        public void AllAlikeScoresTheLowerCategoriesOnceDiceAndThatFaceAreTaken()
        {
            OnGame(() =>
            {
                ScoreBoard board = Roll(3, 3, 3, 3, 3);
                // Taking Dice at 0 does not by itself unlock the override: the full house stays 0
                // until the matching face, Three, is also taken.
                board.Dice = 0;
                Assert.Equal(0, Scoring.GetFullHouseScore(GameState.DiceList));

                board.Three = 15;
                Assert.Equal(40, Scoring.GetStraightScore(GameState.DiceList));
                Assert.Equal(25, Scoring.GetFullHouseScore(GameState.DiceList));
                // Under the override the Dice score is 30, not the face sum of 15, and each
                // straight and the full house score their fixed values.
                Assert.Equal(30, Scoring.GetDiceScore(GameState.DiceList));
                Assert.Equal(30, Scoring.GetSmallStraightScore(GameState.DiceList));
                Assert.Equal(40, Scoring.GetLargeStraightScore(GameState.DiceList));
                // No bonus is added, because Dice was taken at 0, not 50.
                Assert.Equal(0, board.DiceBonus);
            });
        }

        [Fact]
        public void DiceBonusAddsOneHundredForEachAllAlikeScoredAfterFifty()
        {
            OnGame(() =>
            {
                ScoreBoard board = Roll(6, 6, 6, 6, 6);
                // This is scored before Dice holds 50, so no bonus is added.
                Scoring.GetDiceNumberScore(6, GameState.DiceList);
                Assert.Equal(0, board.DiceBonus);

                board.Dice = 50;
                // With Dice at 50, sixes still score their face total of 30, and the call itself
                // adds 100 to DiceBonus.
                Assert.Equal(30, Scoring.GetDiceNumberScore(6, GameState.DiceList));
                Assert.Equal(100, board.DiceBonus);
                Scoring.GetNumOfAKindScore(4, GameState.DiceList);
                Assert.Equal(200, board.DiceBonus);
                // Scoring five alike as Dice again adds nothing to the bonus.
                Scoring.GetYScore(GameState.DiceList);
                Assert.Equal(200, board.DiceBonus);
            });
        }
    }
}
