/*
 * Drives the whole game through TestGame, one test per job: each test presses or holds keys and
 * advances game time. It then checks which screens are on the stack and which are active or drawn,
 * along with the static option and player state and the save file. Every test but the crash-screen
 * one starts its own TestGame in a using block and reaches the main menu through PressStart or
 * SignIn. Private state, such as the scroll position, the current song or the exit flag, is read
 * or set by name through Reflect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Managers;
using Xunit;

namespace Euchre.Tests
{
    /// <summary>
    /// One test for each job of the program, through the screens as EuchreGame joins them.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Reads the private static list _playingInstances on the framework's internal
        /// SoundEffectInstancePool type and returns its count, the sound instances now playing;
        /// AMenuChoiceClicks compares it before and after a choice.
        /// </summary>
        static int PlayingSounds()
        {
            Type pool = typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.SoundEffectInstancePool");
            return Reflect.Get<List<SoundEffectInstance>>(pool, "_playingInstances").Count;
        }

        [Fact]
        public void StartUpFadesTheLogoIntoTheStartScreen()
        {
            using (TestGame game = TestGame.Start())
            {
                Assert.Equal(new Point(1280, 720), new Point(game.GraphicsDevice.Viewport.Width, game.GraphicsDevice.Viewport.Height));
                Assert.IsType<LogoScreen>(Assert.Single(TestGame.Screens));

                // Three seconds of game time see the logo's fade through, leaving the start screen
                // alone on the stack.
                game.Wait(3000);

                Assert.IsType<StartScreen>(Assert.Single(TestGame.Screens));
            }
        }

        [Fact]
        public void StartSignsInAndLoadsTheSavedProfile()
        {
            using (TestGame game = TestGame.Start())
            {
                // StickDealer is written to the save file, then Initialize returns the options to
                // their defaults, so it can read true after PressStart only if signing in loaded
                // the file.
                GameOptions.StickDealer = true;
                using (StreamWriter sw = new StreamWriter(TestGame.SaveFile))
                    GameOptions.Write(sw);
                GameOptions.Initialize();

                game.PressStart();

                Assert.Equal(Environment.UserName, Player.Name);
                Assert.True(GameOptions.StickDealer);
                Assert.NotNull(TestGame.Top<MainMenu>());
                Assert.Null(TestGame.Top<StartScreen>());
            }
        }

        [Fact]
        public void TrialNoticeOpensTheMarketplaceAndTheGameStaysInTrial()
        {
            using (TestGame game = TestGame.Start())
            {
                game.PressStart();
                // In trial mode the notice opens above the main menu at once, leaving the menu
                // inactive until B closes it; Guide still reports trial mode afterwards.
                MainMenu menu = TestGame.Top<MainMenu>();
                Assert.NotNull(TestGame.Top<TrialMenu>());
                Assert.False(menu.IsActive);

                game.Press(Keys.B);

                Assert.Null(TestGame.Top<TrialMenu>());
                Assert.True(menu.IsActive);
                Assert.True(Guide.IsTrialMode);
            }
        }

        [Fact]
        public void MainMenuWrapsOpensAnEntryAndBackSignsOut()
        {
            using (TestGame game = TestGame.Start())
            {
                MainMenu menu = game.SignIn();

                // The menu wraps: Up from the first entry lands on Exit, the last, and two Downs
                // from there wrap round to the second entry, the instructions.
                game.Press(Keys.Up);
                Assert.Equal("Exit", menu.SelectedItem.Name);
                game.Press(Keys.Down, Keys.Down, Keys.A);
                Assert.NotNull(TestGame.Top<InstructionScreen>());
                Assert.False(menu.IsActive);
                game.Press(Keys.B);
                Assert.True(menu.IsActive);

                // Escape on the main menu signs out: the start screen is left alone and the player
                // name is emptied.
                game.Press(Keys.Escape);

                Assert.IsType<StartScreen>(Assert.Single(TestGame.Screens));
                Assert.Equal("", Player.Name);
            }
        }

        [Fact]
        public void AGameBetweenFourComputerSeatsEndsAtTenPointsAndIsSaved()
        {
            using (TestGame game = TestGame.Start())
            {
                MainMenu menu = game.SignIn();
                // With all four seats computer-played the game runs without input, and clearing
                // the statistics first makes NumGames count only this game; A on the first entry
                // starts it.
                for (int seat = 0; seat < 4; seat++)
                    GameOptions.SetAIType(seat, PlayerHand.AIType.Normal);
                GameOptions.ClearStatistics();
                game.Press(Keys.A);

                // Steps of 250 ms, at most 20000 of them (5,000,000 ms of game time), run until a
                // finished game is recorded, so a game that never ends fails the test instead of
                // hanging it.
                for (int n = 0; n < 20000 && GameOptions.NumGames == 0; n++)
                    game.Step(250);

                Assert.Equal(1, GameOptions.NumGames);
                // Team 0's points are kept: 10 or more for a win, fewer for a loss.
                Assert.Equal(GameOptions.NumGamesWon == 1, GameOptions.TotalPointsScored >= 10);
                // Entry 7 of the save file's lines already reads 1, so the result is written when
                // the game ends; ClearStatisticsZeroesAndSavesThem sees the same entry return to
                // 0.
                Assert.Equal("1", File.ReadAllLines(TestGame.SaveFile)[7]);
                game.Press(Keys.B);
                Assert.Null(TestGame.Top<GameScreen>());
                Assert.True(menu.IsActive);
            }
        }

        [Fact]
        public void StartPausesTheGameAndTheMenuResumesOrQuits()
        {
            using (TestGame game = TestGame.Start())
            {
                MainMenu menu = game.SignIn();
                game.Press(Keys.A);
                GameScreen screen = TestGame.Top<GameScreen>();
                InGameMenu pause = TestGame.Top<InGameMenu>();
                game.Wait(1000);

                // Enter stands for Start: it deactivates the game screen and shows the pause menu,
                // and B resumes play and hides the menu without removing it.
                game.Press(Keys.Enter);
                Assert.False(screen.IsActive);
                Assert.True(pause.IsActive && pause.DrawScreen);
                game.Press(Keys.B);
                Assert.True(screen.IsActive);
                Assert.False(pause.DrawScreen);

                // Pausing again, Down then A picks the second pause entry, which quits: both game
                // screens go and the main menu is active and drawn.
                game.Press(Keys.Enter, Keys.Down, Keys.A);

                Assert.Null(TestGame.Top<GameScreen>());
                Assert.Null(TestGame.Top<InGameMenu>());
                Assert.True(menu.IsActive && menu.DrawScreen);
            }
        }

        [Fact]
        public void InstructionsScrollWhileHeldWithinTheirEnds()
        {
            using (TestGame game = TestGame.Start())
            {
                MainMenu menu = game.SignIn();
                game.Press(Keys.Down, Keys.A);
                InstructionScreen instructions = TestGame.Top<InstructionScreen>();

                // Down is held while time advances one millisecond per step for 2100 steps; the
                // position stops at 2018 instead of running on, and holding Up as long brings it
                // back to 0 and no lower.
                TestGame.Hold(Keys.Down);
                for (int n = 0; n < 2100; n++)
                    game.Step(1, false);
                Assert.Equal(2018, Reflect.Get<int>(instructions, "instrPos"));
                TestGame.Hold(Keys.Up);
                for (int n = 0; n < 2100; n++)
                    game.Step(1, false);
                Assert.Equal(0, Reflect.Get<int>(instructions, "instrPos"));
                TestGame.Hold();
                game.Step(1);

                game.Press(Keys.Escape);
                Assert.Null(TestGame.Top<InstructionScreen>());
                Assert.True(menu.IsActive);
            }
        }

        [Fact]
        public void OptionsCycleTheirValuesAndReturnSavesThem()
        {
            using (TestGame game = TestGame.Start())
            {
                MainMenu menu = game.SignIn();
                // Resetting to defaults first makes every cycle below start from a known value:
                // three presses of A bring seat 0 to Wild and a fourth wraps it round to Human.
                GameOptions.Initialize();
                game.Press(Keys.Down, Keys.Down, Keys.A);

                game.Press(Keys.A, Keys.A, Keys.A);
                Assert.Equal(PlayerHand.AIType.Wild, GameOptions.AIType(0));
                game.Press(Keys.A);
                Assert.Equal(PlayerHand.AIType.Human, GameOptions.AIType(0));
                // Each Down moves one entry: seat 1 needs two presses to reach Safe, and three
                // Downs then pass seats 2 and 3 to the deck choice, followed by deck size and
                // stick dealer.
                game.Press(Keys.Down, Keys.A, Keys.A);
                Assert.Equal(PlayerHand.AIType.Safe, GameOptions.AIType(1));
                game.Press(Keys.Down, Keys.Down, Keys.Down, Keys.A);
                Assert.Equal("Microsoft", GameOptions.DeckName);
                game.Press(Keys.Down, Keys.A);
                Assert.Equal(GameOptions.DeckSize.Small, GameOptions.Size);
                game.Press(Keys.Down, Keys.A);
                Assert.True(GameOptions.StickDealer);

                game.Press(Keys.Down, Keys.A);

                Assert.True(menu.IsActive);
                string[] saved = File.ReadAllLines(TestGame.SaveFile);
                // The range 1..7 takes entries 1 through 6 of the file's lines; with entry 17 they
                // hold what the choices above leave in the file.
                Assert.Equal(new[] { "0", "1", "2", "2", "1", "True" }, saved[1..7]);
                Assert.Equal("0", saved[17]);
            }
        }

        [Fact]
        public void ClearStatisticsZeroesAndSavesThem()
        {
            using (TestGame game = TestGame.Start())
            {
                MainMenu menu = game.SignIn();
                // The statistics are made non-zero in memory only; the fourth menu entry opens
                // them and Up, A clears them.
                GameOptions.NumGames = 3;
                GameOptions.NumEuchres = 2;
                game.Press(Keys.Down, Keys.Down, Keys.Down, Keys.A);

                game.Press(Keys.Up, Keys.A);

                Assert.Equal(0, GameOptions.NumGames + GameOptions.NumEuchres);
                Assert.Equal("0", File.ReadAllLines(TestGame.SaveFile)[7]);
                game.Press(Keys.B);
                Assert.True(menu.IsActive);
            }
        }

        [Fact]
        public void CreditsReturnToTheMenu()
        {
            using (TestGame game = TestGame.Start())
            {
                MainMenu menu = game.SignIn();
                // Up twice wraps from the first entry to the one before Exit, the credits; A there
                // closes them again.
                game.Press(Keys.Up, Keys.Up, Keys.A);
                Assert.NotNull(TestGame.Top<CreditsMenu>());

                game.Press(Keys.A);

                Assert.Null(TestGame.Top<CreditsMenu>());
                Assert.True(menu.IsActive && menu.DrawScreen);
            }
        }

        [Fact]
        public void ExitInTrialShowsTheNoticeThenShutsSoundDownAndQuits()
        {
            using (TestGame game = TestGame.Start())
            {
                game.SignIn();
                // Up, A chooses Exit; in trial mode the notice comes first, and the game's private
                // _shouldExit flag is set only once the notice is accepted, which also empties
                // SoundManager's sound dictionary.
                game.Press(Keys.Up, Keys.A);
                Assert.NotNull(TestGame.Top<TrialMenu>());
                Assert.False(Reflect.Get<bool>(game, "_shouldExit"));

                game.Press(Keys.A);

                Assert.True(Reflect.Get<bool>(game, "_shouldExit"));
                Reflect.Set(game, "_shouldExit", false);
                Assert.Empty(Reflect.Get<Dictionary<string, SoundEffect>>(typeof(SoundManager), "sounds"));
            }
        }

        [Fact]
        public void RightStickMovesOnToTheNextSong()
        {
            using (TestGame game = TestGame.Start())
            {
                game.Step(20);
                int first = Reflect.Get<int>(typeof(MusicManager), "currentSong");

                // Held over several frames, as a press is, it still moves on by one song.
                TestGame.Hold(Keys.R);
                game.Wait(300);
                TestGame.Hold();
                game.Step(20);

                int next = Reflect.Get<int>(typeof(MusicManager), "currentSong");
                // The index wraps over six songs, so from 5 the next is 0, and the media player
                // must be playing that entry of the song list.
                Assert.Equal((first + 1) % 6, next);
                Assert.Same(Reflect.Get<List<Song>>(typeof(MusicManager), "songs")[next], MediaPlayer.Queue.ActiveSong);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
            }
        }

        [Fact]
        public void AMenuChoiceClicks()
        {
            using (TestGame game = TestGame.Start())
            {
                game.SignIn();
                int before = PlayingSounds();

                game.Press(Keys.Up, Keys.Up, Keys.A);

                Assert.Equal(before + 1, PlayingSounds());
            }
        }

        [Fact]
        public void TheNextSignInReadsTheSavedOptionsBack()
        {
            using (TestGame game = TestGame.Start())
            {
                game.SignIn();
                // Size changes only in memory; in the options, Up wraps from the first entry to
                // the last, the return, and A writes the file, so after signing out and resetting
                // the options Medium can come back only from it.
                GameOptions.Size = GameOptions.DeckSize.Medium;
                game.Press(Keys.Down, Keys.Down, Keys.A, Keys.Up, Keys.A);
                game.Press(Keys.Escape);
                GameOptions.Initialize();

                game.SignIn();

                Assert.Equal(GameOptions.DeckSize.Medium, GameOptions.Size);
            }
        }

        [Fact]
        public void TheCrashScreenShowsTheExceptionUntilBack()
        {
            // Not disposed: see TestGame.Start.
            CrashDebugGame crash = new CrashDebugGame(new ContentLoadException("ScreenImages/Logo not found"));
            {
                // The crash screen runs one frame at a time: it does not exit by itself, and
                // Escape held for two frames and then released raises Exiting.
                bool exited = false;
                crash.Exiting += (sender, e) => exited = true;
                crash.RunOneFrame();
                Assert.False(exited);

                TestGame.Hold(Keys.Escape);
                crash.RunOneFrame();
                crash.RunOneFrame();
                TestGame.Hold();

                Assert.True(exited);
            }
        }
    }
}
