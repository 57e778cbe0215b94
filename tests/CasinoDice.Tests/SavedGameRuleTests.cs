/*
 * Checks that a game saved through CasinoDiceGame comes back whole. The path is SaveGame, then
 * LoadSavedGame into GameState.SaveState, then GameState.ResumeGame, which must restore the mode,
 * current player, roll state, pending turn change, dice faces and holds, seated players and each
 * score board. Mode and pending turn change are overwritten with other values before resuming, so
 * if either is not restored an assertion fails. A second test checks that DeleteSavedGame leaves
 * LoadSavedGame with nothing to load.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

using CasinoDice.Objects;
using CasinoDice.Player;

namespace CasinoDice.Tests
{
    public class SavedGameRuleTests : GameTestBase
    {
        public SavedGameRuleTests(GameFixture fixture) : base(fixture) { }

        [Fact]
        public void SaveLoadAndResumeGiveBackTheBoardsDiceAndTurn()
        {
            OnGame(() =>
            {
                Reset();
                PlayerProfile ann = SavedPlayer("Ann", Color.Red);
                PlayerProfile bob = SavedPlayer("Bob", Color.Blue);
                GameState.PlayerManager.AddPlayer(ann);
                GameState.PlayerManager.AddPlayer(bob);
                GameState.GameMode = GameMode.CasinoGame;
                GameState.CurrentPlayer = 1;
                GameState.CurrentRollState = RollState.Roll2;
                GameState.MovingToNextPlayer = true;
                // Dice are created before SetDice writes their faces, and the fourth die is then
                // held so that holds can be told apart after the reload.
                GameState.InitializeDices();
                SetDice(1, 2, 3, 4, 6);
                GameState.DiceList[3].Held = true;
                // There is one board per seated player, in seat order, and Chance is set to 0 so
                // it counts as taken while scoring nothing.
                GameState.m_ScoreBoardList = new List<ScoreBoard> { new ScoreBoard(), new ScoreBoard() };
                GameState.m_ScoreBoardList[0].Straight = 40;
                GameState.m_ScoreBoardList[0].Chance = 0;
                GameState.m_ScoreBoardList[1].Dice = 50;
                GameState.m_ScoreBoardList[1].DiceBonus = 200;

                CasinoDiceGame.SaveGame();
                // Clearing SaveState means only the load from storage can refill it before
                // resuming.
                GameState.SaveState = null;
                CasinoDiceGame.LoadSavedGame();
                // Mode and pending turn change are set to other values here, so ResumeGame has to
                // restore them from the save rather than keep them.
                GameState.GameMode = GameMode.ClassicGame;
                GameState.MovingToNextPlayer = false;
                GameState.ResumeGame(GameState.SaveState);

                Assert.Equal(GameMode.CasinoGame, GameState.GameMode);
                Assert.Equal(1, GameState.CurrentPlayer);
                Assert.Equal(RollState.Roll2, GameState.CurrentRollState);
                Assert.True(GameState.MovingToNextPlayer);
                Assert.Equal(new[] { 1, 2, 3, 4, 6 }, GameState.DiceList.Select(d => d.CurrentValue));
                Assert.Equal(new[] { false, false, false, true, false }, GameState.DiceList.Select(d => d.Held));
                Assert.Equal(new[] { ann.ID, bob.ID }, new[] { GameState.PlayerManager.GetPlayer(0).ID, GameState.PlayerManager.GetPlayer(1).ID });
                ScoreBoard first = GameState.m_ScoreBoardList[0];
                Assert.Equal(40, first.Straight);
                // A category set to 0 still counts as taken, while One, never set, stays open.
                Assert.True(first.ChanceTaken);
                Assert.False(first.OneTaken);
                Assert.Equal(200, GameState.m_ScoreBoardList[1].DiceBonus);
                // In CasinoGame mode the 200 bonus is left out of TotalScore, so this board's
                // total is just its Dice 50.
                Assert.Equal(50, GameState.m_ScoreBoardList[1].TotalScore);
            });
        }

        [Fact]
        public void DeleteSavedGameLeavesNoSave()
        {
            OnGame(() =>
            {
                Reset();
                GameState.InitializeDices();
                CasinoDiceGame.SaveGame();
                // Deleting right after saving must leave LoadSavedGame with nothing, so SaveState
                // stays null.
                CasinoDiceGame.DeleteSavedGame();
                CasinoDiceGame.LoadSavedGame();
                Assert.Null(GameState.SaveState);
            });
        }
    }
}
