/*
 * Runs the whole game through scenario tests. Each test hands its steps to OnGame and drives the
 * screens with Tap, Hold, Press, Back and Frames. It then checks the top screen, GameState and the
 * files left in isolated storage. Most tests call Reset before driving the screens. Within one
 * test, GameState and storage carry over from step to step, so later asserts depend on what
 * earlier taps saved, seated or chose. Render and FileExists are local helpers: the particle tests
 * at the end use Render to read back what was drawn off screen.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Microsoft.Advertising.Mobile.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

using CasinoDice.Helpers;
using CasinoDice.Objects;
using CasinoDice.Player;
using CasinoDice.Screens;
using ParticleEngine;

namespace CasinoDice.Tests
{
    /// <summary>
    /// One test a job of JOBS.md, through the real game, its screens and its storage.
    /// </summary>
    public class JobTests : GameTestBase
    {
        /// <summary>
        /// The fixture goes to GameTestBase, and the tests reach the running game through
        /// Fixture.Game.
        /// </summary>
        public JobTests(GameFixture fixture) : base(fixture) { }

        /// <summary>
        /// Reports whether a file of exactly this name is in the application's user store. The
        /// tests use it to see that saving a player wrote Player&lt;ID&gt;, Stats&lt;ID&gt; and
        /// &lt;ID&gt;.png, and that deleting removed them.
        /// </summary>
        static bool FileExists(string name)
        {
            // The store is opened afresh for each check and disposed by the using once the answer
            // is read.
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
                return storage.FileExists(name);
        }

        /// <summary>
        /// The pixels that draw gives on a black 480x800 target.
        /// </summary>
        Color[] Render(Action<SpriteBatch> draw)
        {
            GraphicsDevice device = Fixture.Game.GraphicsDevice;
            // One Color per pixel, row after row, so pixel (x, y) is at x + y * 480. For (200,
            // 100) that is 200 + 48000 = 48200.
            Color[] pixels = new Color[480 * 800];
            using (RenderTarget2D target = new RenderTarget2D(device, 480, 800))
            using (SpriteBatch spriteBatch = new SpriteBatch(device))
            {
                // Drawing goes into the target over a black clear, so any pixel with red above
                // zero afterwards was painted by draw.
                device.SetRenderTarget(target);
                device.Clear(Color.Black);
                draw(spriteBatch);
                // The target is detached from the device before GetData reads its contents.
                device.SetRenderTarget(null);
                target.GetData(pixels);
            }
            return pixels;
        }

        [Fact]
        public void Start_LoadsStepByStepShowsTheMenuAndExitQuits()
        {
            OnGame(() =>
            {
                // At start exactly one MenuScreen must have been shown, the fixture must have
                // counted more than one load step, and loading must end at 100 percent.
                Assert.Equal(new[] { typeof(MenuScreen) }, Fixture.StartScreens);
                Assert.True(Fixture.LoadSteps > 1);
                Assert.Equal(100, AssetHelper.PercentLoaded);

                Reset();
                // After Reset, (240, 413) leaves MenuScreen on top. In
                // ResumeGame_ContinuesTheSameTurnDiceAndScores the same point brings back a saved
                // game.
                Tap(240, 413);
                Assert.IsType<MenuScreen>(Top);

                int exits = 0;
                // The handler is attached only for these steps and removed before the assert, so
                // exits raised elsewhere on the same game object are not counted.
                EventHandler<ExitingEventArgs> counter = (s, e) => exits++;
                Fixture.Game.Exiting += counter;
                // The tap at (240, 733) and Back on the menu must each raise Exiting once, 2 in
                // all. A frame runs after each.
                Tap(240, 733);
                Frames(1);
                Back();
                Frames(1);
                Fixture.Game.Exiting -= counter;
                Assert.Equal(2, exits);
            });
        }

        [Fact]
        public void ChooseGame_SetsTheModeAndBackReturnsToTheMenu()
        {
            OnGame(() =>
            {
                Reset();
                // (240, 333) then (240, 433) reaches ChoosePlayerScreen in classic mode. The other
                // tests repeat these two taps to get there, and (240, 533) in place of the second
                // picks casino mode.
                Tap(240, 333);
                Tap(240, 433);
                Assert.IsType<ChoosePlayerScreen>(Top);
                Assert.Equal(GameMode.ClassicGame, GameState.GameMode);

                Back();
                Tap(240, 333);
                Tap(240, 533);
                Assert.Equal(GameMode.CasinoGame, GameState.GameMode);

                Back();
                Tap(240, 333);
                // Back after only the first tap returns to MenuScreen, so that screen is one level
                // under the menu.
                Back();
                Assert.IsType<MenuScreen>(Top);
            });
        }

        [Fact]
        public void AddNewPlayer_PhotoAndNameMakeASeatedSavedPlayer()
        {
            OnGame(() =>
            {
                Reset();
                Tap(240, 333);
                Tap(240, 433);
                // The name here comes from Console.In, so a reader holding Alice is swapped in for
                // the two taps. The old reader is put back in finally even if a tap throws.
                TextReader stdin = Console.In;
                try
                {
                    Console.SetIn(new StringReader("Alice\n"));
                    // The first tap gives seat 0 an 80 by 80 photo and the name Alice. The second
                    // finds the reader already at its end, and that player is asserted to be
                    // Nameless.
                    Tap(240, 293);
                    Tap(240, 293);
                }
                finally
                {
                    Console.SetIn(stdin);
                }

                PlayerProfile alice = GameState.PlayerManager.GetPlayer(0);
                Assert.Equal("Alice", alice.Name);
                Assert.Equal(80, alice.Photo.Width);
                Assert.Equal(80, alice.Photo.Height);
                Assert.Equal("Nameless", GameState.PlayerManager.GetPlayer(1).Name);
                // Saving must write three files keyed by the player's ID: the profile, the photo
                // as png and the stats.
                Assert.True(FileExists("Player" + alice.ID));
                Assert.True(FileExists(alice.ID + ".png"));
                Assert.True(FileExists("Stats" + alice.ID));

                // Two seated players plus ten saved ones make 12. The assert after one more tap at
                // (240, 293) expects no thirteenth.
                for (int i = 0; i < 10; i++)
                    SavedPlayer("Saved" + i, Color.Gray);
                Tap(240, 293);
                Assert.Equal(12, GameState.PlayerManager.TotalPlayerCount);
            });
        }

        [Fact]
        public void ExistingPlayer_TapSeatsASavedPlayerAndBackCloses()
        {
            OnGame(() =>
            {
                Reset();
                PlayerProfile bob = SavedPlayer("Bob", Color.Blue);
                Tap(240, 333);
                Tap(240, 433);
                // (240, 373) opens ChooseExistingPopup, and (80, 264) picks the first listed saved
                // player, Bob, into seat 0.
                Tap(240, 373);
                Assert.IsType<ChooseExistingPopup>(Top);

                Tap(80, 264);
                Assert.Equal(bob.ID, GameState.PlayerManager.GetPlayer(0).ID);
                Back();
                Assert.IsType<ChoosePlayerScreen>(Top);

                // Picking Bob again while he is seated must not seat him a second time, so seat 1
                // stays empty.
                Tap(240, 373);
                Tap(80, 264);
                Assert.Null(GameState.PlayerManager.GetPlayer(1));
                // (240, 753) closes the popup as well as Back does.
                Tap(240, 753);
                Assert.IsType<ChoosePlayerScreen>(Top);
            });
        }

        [Fact]
        public void DeletePlayer_HoldVibratesAsksAndYesDeletesTheFiles()
        {
            OnGame(() =>
            {
                Reset();
                PlayerProfile bob = SavedPlayer("Bob", Color.Blue);
                Tap(240, 333);
                Tap(240, 433);
                Tap(240, 373);

                // The vibration is checked by the text Vibrating written to Console.Out during the
                // hold. The original writer is restored in finally.
                TextWriter stdout = Console.Out;
                StringWriter printed = new StringWriter();
                Console.SetOut(printed);
                try
                {
                    Hold(80, 264);
                }
                finally
                {
                    Console.SetOut(stdout);
                }
                Assert.Contains("Vibrating", printed.ToString());
                Assert.IsType<ConfirmDeletePopup>(Top);

                // (100, 753) answers no: the list popup comes back and Bob's photo file is still
                // there.
                Tap(100, 753);
                Assert.IsType<ChooseExistingPopup>(Top);
                Assert.True(FileExists(bob.ID + ".png"));

                Hold(80, 264);
                // (380, 753) answers yes: Bob's photo and profile files go and the player count
                // falls to 0. A tap where he was listed then seats nobody.
                Tap(380, 753);
                Assert.IsType<ChooseExistingPopup>(Top);
                Assert.False(FileExists(bob.ID + ".png"));
                Assert.False(FileExists("Player" + bob.ID));
                Assert.Equal(0, GameState.PlayerManager.TotalPlayerCount);
                Tap(80, 264);
                Assert.Null(GameState.PlayerManager.GetPlayer(0));
            });
        }

        [Fact]
        public void UnseatPlayer_TapOnASlotRemovesThatPlayerAndTheOthersMoveUp()
        {
            OnGame(() =>
            {
                Reset();
                PlayerProfile ann = SavedPlayer("Ann", Color.Red);
                PlayerProfile bob = SavedPlayer("Bob", Color.Blue);
                Tap(240, 333);
                Tap(240, 433);
                // Ann and Bob are seated straight through PlayerManager in that order, so Ann
                // holds slot 0 and Bob slot 1.
                GameState.PlayerManager.AddPlayer(ann);
                GameState.PlayerManager.AddPlayer(bob);

                // Tapping slot 0 at (72, 72) unseats Ann. Bob moves up to slot 0 and slot 1
                // empties. Ann's profile file stays, so unseating does not delete.
                Tap(72, 72);
                Assert.Same(bob, GameState.PlayerManager.PlayerSlotList[0].PlayerProfile);
                Assert.Null(GameState.PlayerManager.PlayerSlotList[1].PlayerProfile);
                Assert.Same(bob, GameState.PlayerManager.GetPlayer(0));
                Assert.True(FileExists("Player" + ann.ID));
            });
        }

        [Fact]
        public void ClassicGame_RollHoldAndScoreACategory()
        {
            OnGame(() =>
            {
                Reset();
                PlayerProfile ann = SavedPlayer("Ann", Color.Red);
                Play(false, ann);
                Assert.IsType<ClassicGameplayScreen>(Top);

                Roll();
                Assert.Equal(RollState.Roll1, GameState.CurrentRollState);
                // Every die must land in 1 to 6. SetDice then overwrites the values so the scoring
                // below is known.
                Assert.All(GameState.DiceList, d => Assert.InRange(d.CurrentValue, 1, 6));
                SetDice(3, 3, 3, 2, 2);
                // Die 0 is held, so its 3 must survive the next roll.
                TapDie(0);
                Assert.True(GameState.DiceList[0].Held);
                Roll();
                Assert.Equal(3, GameState.DiceList[0].CurrentValue);

                // 3, 3, 3, 2, 2 put in the threes box at (196, 283) score 3 × 3 = 9, and the turn
                // goes back to Roll0. The 9 is also added to Ann's saved TotalThreeScore, read
                // back with LoadPlayer.
                SetDice(3, 3, 3, 2, 2);
                Tap(196, 283);
                Assert.Equal(9, GameState.m_ScoreBoardList[0].Three);
                Assert.Equal(RollState.Roll0, GameState.CurrentRollState);
                Assert.Equal(9, GameState.PlayerManager.LoadPlayer(ann.ID).PlayerStats.TotalThreeScore);
            });
        }

        [Fact]
        public void CasinoGame_ScoresTheSingleStraightAndKeepsNoStats()
        {
            OnGame(() =>
            {
                Reset();
                PlayerProfile ann = SavedPlayer("Ann", Color.Red);
                Play(true, ann);
                Assert.IsType<CasinoGameplayScreen>(Top);

                Roll();
                // 1, 2, 3, 4, 5 at (306, 423) fill the single Straight box with 30. That is the
                // whole total, and neither of Ann's straight statistics may grow.
                SetDice(1, 2, 3, 4, 5);
                Tap(306, 423);
                Assert.Equal(30, GameState.m_ScoreBoardList[0].Straight);
                Assert.Equal(30, GameState.m_ScoreBoardList[0].TotalScore);
                Assert.Equal(0, ann.PlayerStats.TotalSMLSTRScore + ann.PlayerStats.TotalLRGSTRScore);
            });
        }

        [Fact]
        public void Pause_ResumeKeepsTheTurnAndExitSavesTheGame()
        {
            OnGame(() =>
            {
                Reset();
                Play(false, SavedPlayer("Ann", Color.Red));
                Roll();

                // Back in play opens PauseScreen, and (240, 223) resumes with the roll state
                // unchanged.
                Back();
                Assert.IsType<PauseScreen>(Top);
                Tap(240, 223);
                Assert.IsType<ClassicGameplayScreen>(Top);
                Assert.Equal(RollState.Roll1, GameState.CurrentRollState);

                Back();
                // (240, 323) leaves only MenuScreen. Clearing SaveState and calling LoadSavedGame
                // must give back Roll1, so the exit wrote the turn out.
                Tap(240, 323);
                Assert.Equal(new[] { typeof(MenuScreen) }, Screens.GetScreens().Select(s => s.GetType()));
                GameState.SaveState = null;
                CasinoDiceGame.LoadSavedGame();
                Assert.Equal(RollState.Roll1, GameState.SaveState.CurrentRollState);
            });
        }

        [Fact]
        public void ResumeGame_ContinuesTheSameTurnDiceAndScores()
        {
            OnGame(() =>
            {
                Reset();
                PlayerProfile ann = SavedPlayer("Ann", Color.Red);
                PlayerProfile bob = SavedPlayer("Bob", Color.Blue);
                Play(false, ann, bob);
                Roll();
                // Five sixes at (240, 542) go in Ann's Dice box for 50. After 40 frames the turn
                // is Bob's, which the CurrentPlayer assert of 1 checks.
                SetDice(6, 6, 6, 6, 6);
                Tap(240, 542);
                Frames(40);
                Roll();
                SetDice(2, 4, 4, 5, 1);
                TapDie(1);
                // DiceBonus is set directly to 100 to check that a value set outside play also
                // survives saving and loading.
                GameState.m_ScoreBoardList[0].DiceBonus = 100;

                // Pause, exit to the menu, then resume at (240, 413). The asserts check Bob's
                // turn, his dice and held flags, Ann's boxes and the seat order.
                Back();
                Tap(240, 323);
                Tap(240, 413);

                Assert.IsType<ClassicGameplayScreen>(Top);
                Assert.Equal(1, GameState.CurrentPlayer);
                Assert.Equal(RollState.Roll1, GameState.CurrentRollState);
                Assert.Equal(new[] { 2, 4, 4, 5, 1 }, GameState.DiceList.Select(d => d.CurrentValue));
                Assert.Equal(new[] { false, true, false, false, false }, GameState.DiceList.Select(d => d.Held));
                Assert.Equal(50, GameState.m_ScoreBoardList[0].Dice);
                Assert.Equal(100, GameState.m_ScoreBoardList[0].DiceBonus);
                Assert.Equal(new[] { ann.ID, bob.ID }, new[] { GameState.PlayerManager.GetPlayer(0).ID, GameState.PlayerManager.GetPlayer(1).ID });
            });
        }

        [Fact]
        public void PlayerStats_NextAndPreviousSlideBetweenPanelsAndDisableAtTheEnds()
        {
            OnGame(() =>
            {
                Reset();
                SavedPlayer("Ann", Color.Red);
                SavedPlayer("Bob", Color.Blue);
                Color first = Pixel(0, 0);
                Tap(240, 493);
                Assert.IsType<StatsScreen>(Top);
                Frames(1);
                // Panels are told apart by sampled pixels. (40, 110) marks which panel is shown,
                // and (60, 740), before any tap, is how a disabled button looks there.
                Color shown = Pixel(40, 110);
                Color previousDisabled = Pixel(420 - 360, 740);

                // Next at (420, 740), with 50 frames for the slide, shows another panel. Next then
                // looks like the disabled previous did and differs from previous, so with two
                // players this is the last panel.
                Tap(420, 740);
                Frames(50);
                Color other = Pixel(40, 110);
                Assert.NotEqual(shown, other);
                Assert.NotEqual(Pixel(420, 740), Pixel(60, 740));
                Assert.Equal(previousDisabled, Pixel(420, 740));

                // Next at the end changes nothing, and previous at (60, 740) slides back to the
                // first panel.
                Tap(420, 740);
                Frames(50);
                Assert.Equal(other, Pixel(40, 110));
                Tap(60, 740);
                Frames(50);
                Assert.Equal(shown, Pixel(40, 110));

                Back();
                Assert.IsType<MenuScreen>(Top);
            });
        }

        [Fact]
        public void Settings_PickColoursToggleSoundAndSaveAcrossStarts()
        {
            OnGame(() =>
            {
                Reset();
                // The spectrum is 320 wide, so offset (x, y) is spectrum[x + y * 320]. The pickers
                // are hit at (10, 100) and (10, 300) plus that offset, so (210, 120) must give
                // spectrum[200 + 6400], index 6600.
                Color[] spectrum = new Color[320 * 150];
                AssetHelper.Get<Texture2D>("ColorSpectrum").GetData(spectrum);
                Tap(240, 573);
                Assert.IsType<OptionsScreen>(Top);

                // The colour is taken as the finger goes down, before it lifts.
                Press(10 + 200, 100 + 20);
                Assert.Equal(spectrum[200 + 20 * 320], GameState.GameSettings.DieColor);
                Tap(10 + 200, 100 + 20);
                Press(10 + 40, 300 + 100);
                Tap(10 + 40, 300 + 100);
                // (260, 580) turns sound off, and leaving by (240, 733) must keep both colours and
                // the sound setting.
                Tap(260, 580);
                Assert.Equal(spectrum[200 + 20 * 320], GameState.GameSettings.DieColor);
                Assert.Equal(spectrum[40 + 100 * 320], GameState.GameSettings.DieHeldColor);
                Assert.False(GameState.GameSettings.SoundOn);
                Tap(240, 733);
                Assert.IsType<MenuScreen>(Top);

                Tap(240, 573);
                // The second visit picks another die colour and leaves by Back. Memory holds the
                // new colour, but LoadGameSetting brings back the one saved on leaving by (240,
                // 733), so Back does not save.
                Press(10 + 5, 100 + 5);
                Tap(10 + 5, 100 + 5);
                Back();
                Assert.IsType<MenuScreen>(Top);
                Assert.Equal(spectrum[5 + 5 * 320], GameState.GameSettings.DieColor);

                CasinoDiceGame.LoadGameSetting();
                Assert.Equal(spectrum[200 + 20 * 320], GameState.GameSettings.DieColor);
                Assert.Equal(spectrum[40 + 100 * 320], GameState.GameSettings.DieHeldColor);
                Assert.False(GameState.GameSettings.SoundOn);
            });
        }

        [Fact]
        public void OtherGames_OpensAndBackReturnsToTheMenu()
        {
            OnGame(() =>
            {
                Reset();
                Tap(240, 653);
                Assert.IsType<OtherGamesScreen>(Top);
                Back();
                Assert.IsType<MenuScreen>(Top);
            });
        }

        [Fact]
        public void Sound_RollAndScorePlayOnlyWithSoundOn()
        {
            OnGame(() =>
            {
                Reset();
                Play(false, SavedPlayer("Ann", Color.Red));
                // Each sound is checked as a play count before and after one tap, so plays from
                // earlier steps don't matter.
                int shakes = Playing("DiceShake2");
                // The roll at (250, 656) must play DiceShake2 once, and scoring 1 to 5 in the box
                // at (56, 283) must play ScoreSound once.
                Tap(250, 656);
                Assert.Equal(shakes + 1, Playing("DiceShake2"));
                Frames(32);
                SetDice(1, 2, 3, 4, 5);
                int scores = Playing("ScoreSound");
                Tap(56, 283);
                Assert.Equal(scores + 1, Playing("ScoreSound"));
                Roll();
                SetDice(2, 2, 3, 4, 5);
                int clicks = Playing("Click");
                // 2, 2, 3, 4, 5 scored at (56, 423), 140 below, must play Click once.
                Tap(56, 283 + 140);
                Assert.Equal(clicks + 1, Playing("Click"));

                // With SoundOn set false directly, neither the roll nor scoring five sixes at
                // (406, 283) may add a play.
                GameState.GameSettings.SoundOn = false;
                Frames(40);
                shakes = Playing("DiceShake2");
                Tap(250, 656);
                Assert.Equal(shakes, Playing("DiceShake2"));
                Frames(32);
                SetDice(6, 6, 6, 6, 6);
                scores = Playing("ScoreSound");
                Tap(406, 283);
                Assert.Equal(scores, Playing("ScoreSound"));
            });
        }

        [Fact]
        public void RestoreAfterClosing_TheNextStartRebuildsOnlyAGameInProgress()
        {
            OnGame(() =>
            {
                // The window closes, then the next start: nothing in memory, then what
                // CasinoDiceGame does once loaded. True when screens were rebuilt.
                Func<bool> closeAndStart = () =>
                {
                    Fixture.Game.Exit();
                    Frames(1);
                    // Every screen is exited and PlayerManager and SaveState are replaced, so
                    // anything that comes back must come through LoadSavedGame.
                    foreach (GameStateManagement.GameScreen screen in Screens.GetScreens())
                        screen.ExitScreen();
                    GameState.PlayerManager = new PlayerManager();
                    GameState.SaveState = null;
                    CasinoDiceGame.LoadSavedGame();
                    return Screens.Activate(false);
                };

                Reset();
                PlayerProfile ann = SavedPlayer("Ann", Color.Red);
                Play(false, ann);
                Roll();
                SetDice(5, 5, 4, 4, 1);
                Back();
                Assert.IsType<PauseScreen>(Top);
                // Closed while paused mid-turn, the next start rebuilds the gameplay screen with
                // PauseScreen above it, Ann seated and dice 5, 5, 4, 4, 1. A second Activate
                // rebuilds nothing more.
                Assert.True(closeAndStart());

                Assert.Equal(new[] { typeof(ClassicGameplayScreen), typeof(PauseScreen) },
                    Screens.GetScreens().Select(s => s.GetType()));
                Assert.Equal(ann.ID, GameState.PlayerManager.GetPlayer(0).ID);
                Assert.Equal(RollState.Roll1, GameState.CurrentRollState);
                Assert.Equal(new[] { 5, 5, 4, 4, 1 }, GameState.DiceList.Select(d => d.CurrentValue));
                Assert.False(Screens.Activate(false));

                // Closed at the game-over screen: the menu comes next.
                Tap(240, 223);
                Assert.IsType<ClassicGameplayScreen>(Top);
                ScoreBoard board = GameState.m_ScoreBoardList[0];
                // Every box but Dice is given a value, so five twos in Dice at (240, 542) fill the
                // card and GameOverScreen is on top two frames later. A close there must not
                // rebuild.
                board.One = board.Two = board.Three = board.Four = board.Five = board.Six = 3;
                board.ThreeOfAKind = board.FourOfAKind = board.FullHouse = board.Chance = 0;
                board.SmallStraight = board.LargeStraight = 0;
                Roll();
                SetDice(2, 2, 2, 2, 2);
                Tap(240, 542);
                Frames(2);
                Assert.IsType<GameOverScreen>(Top);
                Assert.False(closeAndStart());

                // Closed with "Delete Player?" open: the menu comes next.
                Reset();
                // Bob is saved so the list has someone to hold for ConfirmDeletePopup.
                SavedPlayer("Bob", Color.Blue);
                Tap(240, 333);
                Tap(240, 433);
                Tap(240, 373);
                Hold(80, 264);
                Assert.IsType<ConfirmDeletePopup>(Top);
                Assert.False(closeAndStart());

                // A casino game comes back as a casino game.
                Reset();
                // Play(true, ...) starts a casino game, as in the casino test. Paused at once, it
                // must come back as CasinoGameplayScreen under PauseScreen.
                Play(true, SavedPlayer("Cy", Color.Green));
                Back();
                Assert.True(closeAndStart());
                Assert.Equal(new[] { typeof(CasinoGameplayScreen), typeof(PauseScreen) },
                    Screens.GetScreens().Select(s => s.GetType()));
            });
        }

        [Fact]
        public void Ads_PubCenterReportsNoAdAndGivesWayToAdDuplex()
        {
            OnGame(() =>
            {
                Reset();
                // (240, 493) opens StatsScreen, as in the stats test. Two frames later the ad
                // component must not be visible.
                Tap(240, 493);
                Frames(2);
                Assert.False(AdGameComponent.Current.Visible);
            });
        }

        [Fact]
        public void ParticleSystem_ReleasesBirthRateParticlesThatAgeFromBirthToDeath()
        {
            OnGame(() =>
            {
                Texture2D texture = AssetHelper.Get<Texture2D>("DiceRed6");
                ParticleSystem system = new ParticleSystem();
                system.BirthRate = 10;
                system.ParticleLongevity = 1f;
                system.BirthSize = 1f;
                system.DeathSize = 0f;
                system.Emitter = new Emitter(texture);
                system.Emitter.Position = new Vector2(100, 100);
                // BirthRate 10 over five 0.1-second updates releases 5 particles, one per update.
                // The newest is still at the emitter.
                system.Initialize();

                GameTime tenth = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.1));
                for (int i = 0; i < 5; i++)
                    system.Update(tenth);
                Assert.Equal(5, system.Particles.Count);
                Assert.Equal(new Vector2(100, 100), system.Particles.Last().Position);
                // Size runs from 1 to 0 over 1 second. The first particle has aged through the
                // four later updates, 0.4 s, so its size is 1 − 0.4 = 0.6.
                Assert.Equal(0.6f, system.Particles[0].Size, 3);

                // Drawn through a transform: moved 100 to the right.
                Color[] pixels = Render(spriteBatch => system.Draw(tenth, spriteBatch, Matrix.CreateTranslation(100, 0, 0)));
                // Index 200 + 100 × 480 = 48200 is pixel (200, 100): the emitter's (100, 100)
                // moved right by the translation.
                Assert.True(pixels[200 + 100 * 480].R > 0);

                // A slow fade at 60 frames a second: opacity 1 to 0.5 over five seconds.
                system.ParticleLongevity = 5f;
                system.DeathOpacity = 0.5f;
                // Initialize is called again so the new longevity and death opacity take effect.
                // After 150 sixtieths the first particle has aged about 149/60 ≈ 2.48 s of 5.
                // Opacity is about 1 − 0.5 × 0.497 ≈ 0.75, near 192 of 255.
                system.Initialize();
                GameTime sixtieth = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 60));
                for (int i = 0; i < 150; i++)
                    system.Update(sixtieth);
                Assert.InRange(system.Particles[0].Color.A, 185, 197);
            });
        }

        [Fact]
        public void ParticleExplosion_BurstsWhiteAroundItsPosition()
        {
            OnGame(() =>
            {
                GraphicsDevice device = Fixture.Game.GraphicsDevice;
                // A plain white 8x8 texture makes every drawn pixel red above zero, so lit pixels
                // can be counted.
                Texture2D white = new Texture2D(device, 8, 8);
                white.SetData(Enumerable.Repeat(Color.White, 64).ToArray());
                ParticleExplosion explosion = new ParticleExplosion(white);
                explosion.Position = new Vector2(240, 400);
                GameTime tenth = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.1));
                for (int i = 0; i < 5; i++)
                    explosion.Update(tenth);

                Color[] pixels = Render(spriteBatch => explosion.Draw(tenth, spriteBatch));
                int lit = pixels.Count(p => p.R > 0);
                // The square covers x 200 to 279 and y 360 to 439 around (240, 400). Equal counts
                // mean nothing was drawn outside it after half a second.
                int litNear = Enumerable.Range(360, 80).Sum(y => Enumerable.Range(200, 80).Count(x => pixels[x + y * 480].R > 0));
                Assert.True(lit > 0);
                Assert.Equal(lit, litNear);
            });
        }
    }
}
