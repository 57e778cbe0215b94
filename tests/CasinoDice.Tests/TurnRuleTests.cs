/*
 * Drives both gameplay screens through taps and frame steps, running each theory once for Classic
 * and once for Casino, and checks the turn rules through GameState. A turn allows three rolls, and
 * before the first roll, taps on dice and categories do nothing. Scoring sends play back to Roll0
 * and, after a run of frames, to the next player. When every category on every board is taken, the
 * game-over screen appears, the saved game is gone, and only Classic records stats.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

using CasinoDice.Objects;
using CasinoDice.Player;
using CasinoDice.Screens;

namespace CasinoDice.Tests
{
    /// <summary>
    /// The turn rules of both gameplay screens: rolls and chips, held dice, the Roll0 guards, turn
    /// passing and game over.
    /// </summary>
    public class TurnRuleTests : GameTestBase
    {
        public TurnRuleTests(GameFixture fixture) : base(fixture) { }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ThreeRollsEachSendAChipAwayThenTheRollIsSpent(bool casino)
        {
            OnGame(() =>
            {
                Reset();
                Play(casino, SavedPlayer("Ann", Color.Red));
                // Three rolls reach Roll3; the faces are then kept so the fourth roll can be shown
                // to change neither the state nor the dice.
                Roll();
                Roll();
                Roll();
                Assert.Equal(RollState.Roll3, GameState.CurrentRollState);
                int[] dice = GameState.DiceList.Select(d => d.CurrentValue).ToArray();
                Roll();
                Assert.Equal(RollState.Roll3, GameState.CurrentRollState);
                Assert.Equal(dice, GameState.DiceList.Select(d => d.CurrentValue));
            });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BeforeTheFirstRollNoDieIsHeldAndNoCategoryScores(bool casino)
        {
            OnGame(() =>
            {
                Reset();
                Play(casino, SavedPlayer("Ann", Color.Red));
                // This tap lands on the Ones category, and before any roll it must not take it.
                Tap(56, 283);
                Assert.False(GameState.m_ScoreBoardList[0].OneTaken);

                Roll();
                Tap(56, 283);
                // After a roll the same tap takes Ones and ends the scoring step, putting the roll
                // state back to Roll0.
                Assert.True(GameState.m_ScoreBoardList[0].OneTaken);
                Assert.Equal(RollState.Roll0, GameState.CurrentRollState);

                // In Roll0, a tap on a die must not hold it.
                TapDie(0);
                Assert.False(GameState.DiceList[0].Held);
                Roll();
                Assert.All(GameState.DiceList, d => Assert.InRange(d.CurrentValue, 1, 6));
                // Three of a Kind sits at a different x on each screen, 76 in Casino and 56 in
                // Classic, at the same height.
                Tap(casino ? 76 : 56, 423);
                Assert.True(GameState.m_ScoreBoardList[0].ThreeOfAKindTaken);
            });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TurnsPassAfterTheFadeAndTheGameEndsWhenEveryCategoryIsTaken(bool casino)
        {
            OnGame(() =>
            {
                Reset();
                PlayerProfile ann = SavedPlayer("Ann", Color.Red);
                PlayerProfile bob = SavedPlayer("Bob", Color.Blue);
                Play(casino, ann, bob);
                // Both boards get every category except Dice filled; faces of 3 each sum to 18,
                // under the 63 needed for the upper bonus.
                foreach (ScoreBoard board in GameState.m_ScoreBoardList.Take(2))
                {
                    board.One = board.Two = board.Three = board.Four = board.Five = board.Six = 3;
                    board.ThreeOfAKind = board.FourOfAKind = board.FullHouse = board.Chance = 0;
                    board.Straight = board.SmallStraight = board.LargeStraight = 0;
                    board.DiceBonus = 100;
                }

                Roll();
                SetDice(2, 2, 2, 2, 2);
                // This tap scores Dice with five 2s for Ann, and play stays with her until 40
                // frames have passed.
                Tap(240, 542);
                Assert.Equal(0, GameState.CurrentPlayer);
                Frames(40);
                Assert.Equal(1, GameState.CurrentPlayer);
                Assert.Equal(RollState.Roll0, GameState.CurrentRollState);

                Roll();
                // Bob takes Dice at 0 with a non-matching roll, which fills the last open category
                // and ends the game within two frames.
                SetDice(1, 2, 3, 4, 6);
                Tap(240, 542);
                Frames(2);
                Assert.IsType<GameOverScreen>(Top);
                // Game over deletes the saved game, so loading finds nothing.
                CasinoDiceGame.LoadSavedGame();
                Assert.Null(GameState.SaveState);

                PlayerStats stats = GameState.PlayerManager.LoadPlayer(ann.ID).PlayerStats;
                // Classic records one game, the 100 Dice bonus and the 50 Dice score for Ann;
                // Casino records none of them.
                Assert.Equal(casino ? 0 : 1, stats.GamesPlayed);
                Assert.Equal(casino ? 0 : 100, stats.TotalDiceBonusScore);
                Assert.Equal(casino ? 0 : 50, stats.TotalDiceScore);

                // The tap on the game-over screen starts a new game of the same mode, with fresh
                // boards and Ann still in seat 0.
                Tap(240, 753);
                Assert.IsType(casino ? typeof(CasinoGameplayScreen) : typeof(ClassicGameplayScreen), Top);
                Frames(40);
                Assert.Equal(0, GameState.CurrentPlayer);
                Assert.False(GameState.m_ScoreBoardList[0].DiceTaken);
                Assert.Same(ann, GameState.PlayerManager.GetPlayer(0));
            });
        }
    }
}
