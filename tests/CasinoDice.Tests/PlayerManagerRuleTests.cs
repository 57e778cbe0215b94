/*
 * Checks PlayerManager's seat handling and profile storage inside the running game. Players take
 * slots in joining order, and removing one shifts later players up and leaves empty slots at the
 * end. Saved profiles come back with their stats and photo until they are deleted from disk. Each
 * test runs its steps through OnGame, calls Reset first, and then works on the shared
 * GameState.PlayerManager.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

using CasinoDice.Player;

namespace CasinoDice.Tests
{
    public class PlayerManagerRuleTests : GameTestBase
    {
        public PlayerManagerRuleTests(GameFixture fixture) : base(fixture) { }

        [Fact]
        public void SeatsInJoiningOrderAndRemovalMovesTheOthersUp()
        {
            OnGame(() =>
            {
                Reset();
                PlayerManager manager = GameState.PlayerManager;
                // With nobody seated, PlayerCount is -1, so it reads as the index of the last
                // filled seat rather than a head count: three players give 2, and one removal
                // gives 1.
                Assert.Equal(-1, manager.PlayerCount);
                PlayerProfile[] players = { SavedPlayer("A", Color.Red), SavedPlayer("B", Color.Green), SavedPlayer("C", Color.Blue) };
                foreach (PlayerProfile player in players)
                    manager.AddPlayer(player);
                // Only the first three slots are compared, because the slot list holds more slots
                // than players.
                Assert.Equal(players, manager.PlayerSlotList.Take(3).Select(s => s.PlayerProfile));
                Assert.Equal(2, manager.PlayerCount);

                manager.RemovePlayer(players[1].ID);
                // Removing B shifts C from slot 2 into slot 1 and leaves both trailing slots of
                // the four empty, rather than leaving a hole in slot 1.
                Assert.Equal(new[] { players[0], players[2], null, null }, manager.PlayerSlotList.Select(s => s.PlayerProfile));
                // The moved player takes on slot 1's position, so a slot's screen position stays
                // tied to its index, not to its occupant.
                Assert.Equal(new Vector2(144, 32), manager.PlayerSlotList[1].Position);
                Assert.Same(players[2], manager.GetPlayer(1));
                Assert.Null(manager.GetPlayer(2));
                Assert.Equal(1, manager.PlayerCount);
                // A removed player's ID must no longer count as the current player.
                Assert.False(manager.IsCurrentPlayer(players[1].ID));
            });
        }

        [Fact]
        public void SavesLoadsAndDeletesProfilesOnDisk()
        {
            OnGame(() =>
            {
                Reset();
                PlayerManager manager = GameState.PlayerManager;
                PlayerProfile ann = SavedPlayer("Ann", Color.Red);
                // Stats are changed before SavePlayer so that the load below shows they were
                // written, not just the name.
                ann.PlayerStats.TotalFHScore = 25;
                ann.PlayerStats.GamesPlayed = 2;
                manager.SavePlayer(ann);
                // Bob is never passed to SavePlayer, yet he is counted and loaded below, so the
                // test expects SavedPlayer alone to leave a profile on disk.
                PlayerProfile bob = SavedPlayer("Bob", Color.Blue);
                CasinoDiceGame.SaveGameSetting();
                Assert.Equal(2, manager.TotalPlayerCount);

                PlayerProfile loaded = manager.LoadPlayer(ann.ID);
                Assert.Equal("Ann", loaded.Name);
                Assert.Equal(25, loaded.PlayerStats.TotalFHScore);
                Assert.Equal(2, loaded.PlayerStats.GamesPlayed);
                // The photo is expected as 80 by 80 pixels, each in the colour the profile was
                // created with.
                Color[] photo = new Color[80 * 80];
                loaded.Photo.GetData(photo);
                Assert.All(photo, c => Assert.Equal(Color.Red, c));
                // Names are sorted before comparing, because the test does not rely on the order
                // LoadPlayers returns.
                Assert.Equal(new[] { "Ann", "Bob" }, manager.LoadPlayers().Select(p => p.Name).OrderBy(n => n));

                manager.AddPlayer(ann);
                // Ann is seated first so that the test can show that deleting a seated profile
                // from disk also empties her seat.
                manager.DeletePlayerFromDisk(ann.ID);
                Assert.Null(manager.GetPlayer(0));
                Assert.Equal(1, manager.TotalPlayerCount);
                Assert.Equal(new[] { "Bob" }, manager.LoadPlayers().Select(p => p.Name));

                // Before the slots are built again.
                manager.ClearPlayers();
                // Deleting the last profile after the seats are cleared must bring the stored
                // count down to zero.
                manager.DeletePlayerFromDisk(bob.ID);
                Assert.Equal(0, manager.TotalPlayerCount);
            });
        }
    }
}
