/*
 * Walks the menu screens through the Play helper. Each fact starts a fresh game, reaches the main
 * menu with ToMainMenu and picks an entry by its 1-based position with MenuItem. It then sends
 * presses and reads or flips private fields by name to check the outcome. The entries used are
 * START GAME (1), tutorial (2), records (3), jukebox (4), credits (5), options (6), the code or
 * purchase entry (7) and leaving (8). Facts that need the full game clear Guide.SimulateTrialMode,
 * and Play's Dispose turns it back on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BeatBlox.Tests
{
    public class MenuTests
    {
        [Fact]
        public void SplashFadesToTitleAndAPicksThePlayer()
        {
            using (Play play = new Play())
            {
                Assert.Equal(BeatBlox.GameState.SplashScreen, play.State);
                // The splash moves on by itself, so the wait is capped at 15 seconds of wall-clock
                // time rather than a frame count.
                play.Until(() => play.State == BeatBlox.GameState.TitleScreen, 15);
                play.Press(Buttons.A);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
                // Play only drives pad index 0, so the player who pressed A and takes the game is
                // PlayerIndex.One.
                Assert.Equal(PlayerIndex.One, play.Get<PlayerIndex>("playerNum"));
            }
        }

        [Fact]
        public void MainMenuWrapsAndBReturnsToTitle()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                // The cursor starts on item 1 after ToMainMenu. Up wraps it to the last item, 8,
                // and Down from 8 wraps back to 1.
                play.Press(Buttons.DPadUp);
                Assert.Equal(8, play.Get<int>("menuItemNum"));
                play.Press(Buttons.DPadDown);
                Assert.Equal(1, play.Get<int>("menuItemNum"));
                play.Press(Buttons.B);
                Assert.Equal(BeatBlox.GameState.TitleScreen, play.State);
            }
        }

        [Fact]
        public void TrialLocksTimeAttackAndXGoesToPurchase()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.MenuItem(1);
                Assert.Equal(BeatBlox.GameState.ModeSelect, play.State);
                // Right moves modeNum from 1 to 2. In trial mode, A on that mode leaves the state
                // on ModeSelect.
                play.Press(Buttons.DPadRight, Buttons.A);
                Assert.Equal(2, play.Get<int>("modeNum"));
                Assert.Equal(BeatBlox.GameState.ModeSelect, play.State);
                // X on the locked mode leads to the NeedPrivileges screen, and A then B from there
                // ends back on the main menu.
                play.Press(Buttons.X);
                Assert.Equal(BeatBlox.GameState.NeedPrivileges, play.State);
                play.Press(Buttons.A, Buttons.B);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }

        [Fact]
        public void StageSelectLocksTrialStagesAndStageFive()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.MenuItem(1);
                play.Press(Buttons.A);
                Assert.Equal(BeatBlox.GameState.StageSelect, play.State);
                // Two Rights land on stage 3, which A doesn't start while trial mode is on.
                play.Press(Buttons.DPadRight, Buttons.DPadRight, Buttons.A);
                Assert.Equal(BeatBlox.GameState.StageSelect, play.State);

                // With trial mode off, three more Rights would make 6, but stageNum stops at 5.
                // Unlike the main menu, this list doesn't wrap, and A on stage 5 still keeps stage
                // select.
                Guide.SimulateTrialMode = false;
                play.Press(Buttons.DPadRight, Buttons.DPadRight, Buttons.DPadRight, Buttons.A);
                Assert.Equal(5, play.Get<int>("stageNum"));
                Assert.Equal(BeatBlox.GameState.StageSelect, play.State);

                // no ANOTHER below HARD until it is unlocked
                play.Press(Buttons.DPadDown, Buttons.DPadDown, Buttons.DPadDown);
                // Difficulty starts at 1, and the three Downs stop at 3.
                Assert.Equal(3, play.Get<int>("difficultyNum"));
                play.Press(Buttons.B);
                Assert.Equal(BeatBlox.GameState.ModeSelect, play.State);
            }
        }

        [Fact]
        public void HowToPlayHasFourPages()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.MenuItem(2);
                Assert.Equal(BeatBlox.GameState.Tutorial, play.State);
                play.Press(Buttons.DPadRight, Buttons.DPadRight, Buttons.DPadRight, Buttons.DPadRight);
                Assert.Equal(4, play.Get<int>("tutorialPage"));
                play.Press(Buttons.DPadLeft, Buttons.B);
                // The page is read after B has left the tutorial, so leaving does not reset
                // tutorialPage.
                Assert.Equal(3, play.Get<int>("tutorialPage"));
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }

        [Fact]
        public void RecordsShowStageFiveOnlyOnceUnlocked()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.MenuItem(3);
                Assert.Equal(BeatBlox.GameState.HighScores, play.State);
                play.Press(Buttons.DPadRight, Buttons.DPadRight, Buttons.DPadRight, Buttons.DPadRight);
                Assert.Equal(4, play.Get<int>("highScorePage"));
                // Get returns the game's own array, so setting element 1 changes the unlock state
                // inside the game, and the next Right then reaches page 5.
                play.Get<bool[]>("stage5UnlockStatus")[1] = true;
                play.Press(Buttons.DPadRight, Buttons.B);
                Assert.Equal(5, play.Get<int>("highScorePage"));
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }

        [Fact]
        public void JukeboxPlaysOnlyUnlockedTracksOfTheTrial()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.MenuItem(4);
                Assert.Equal(BeatBlox.GameState.Jukebox, play.State);
                play.Press(Buttons.A);
                Assert.False(play.Get<bool>("bgmPlaying"));

                // The array comes back by reference, so the loop unlocks every track inside the
                // game.
                bool[] unlocked = play.Get<bool[]>("jukeboxUnlockStatus");
                for (int i = 0; i < unlocked.Length; i++)
                    unlocked[i] = true;
                play.Press(Buttons.A);
                Assert.True(play.Get<bool>("bgmPlaying"));
                object hiphop = play.Get<object>("trackbgm");
                // Three Rights and A pick the fourth track. Assert.Same finds the same object
                // still in trackbgm, so under trial mode that track isn't switched to even with
                // every flag set.
                play.Press(Buttons.DPadRight, Buttons.DPadRight, Buttons.DPadRight, Buttons.A);
                Assert.Same(hiphop, play.Get<object>("trackbgm"));
                play.Press(Buttons.B);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }

        [Fact]
        public void OptionsBDropsAChangedVolume()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.MenuItem(6);
                Assert.Equal(BeatBlox.GameState.OptionsMenu, play.State);
                // Left lowers background volume from 1.0 to 0.9, and Down moves to sound effects.
                // Left lowers those to 0.9, Down moves to rumble, and Left turns rumble off.
                play.Press(Buttons.DPadLeft, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadDown, Buttons.DPadLeft);
                // The third argument compares to 3 decimal places, since a value reached by float
                // arithmetic need not equal 0.9f exactly.
                Assert.Equal(0.9f, play.Get<float>("bgmVolume"), 3);
                Assert.Equal(0.9f, play.Get<float>("sfxVolume"), 3);
                Assert.False(play.Get<bool>("rumble"));
                // B leaves without keeping the changes, so the volume is back at exactly 1 and
                // rumble is on again.
                play.Press(Buttons.B);
                Assert.Equal(1f, play.Get<float>("bgmVolume"));
                Assert.True(play.Get<bool>("rumble"));
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }

        [Fact]
        public void OptionsVolumesShowEveryStepAndStopAtTheirFloors()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.MenuItem(6);
                // Background volume shows 9 down to 1 and then holds at 1. The tenth press (step
                // 0) still expects "1" through Math.Max.
                for (int step = 9; step >= 0; step--)
                {
                    play.Press(Buttons.DPadLeft);
                    Assert.Equal(System.Math.Max(step, 1).ToString(), play.Get<string>("bgmString"));
                }
                play.Press(Buttons.DPadDown);
                // Sound effects go all the way down, showing "0" with a volume of exactly 0f, and
                // ten Rights climb back through every step to 10.
                for (int step = 9; step >= 0; step--)
                {
                    play.Press(Buttons.DPadLeft);
                    Assert.Equal(step.ToString(), play.Get<string>("sfxString"));
                }
                Assert.Equal(0f, play.Get<float>("sfxVolume"));
                for (int step = 1; step <= 10; step++)
                {
                    play.Press(Buttons.DPadRight);
                    Assert.Equal(step.ToString(), play.Get<string>("sfxString"));
                }
            }
        }

        [Fact]
        public void CreditsScrollUntilA()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                play.MenuItem(5);
                Assert.Equal(BeatBlox.GameState.Credits, play.State);
                // The offset is taken on entering credits and is expected to fall within 30 frames
                // as the text scrolls.
                int start = play.Get<int>("creditsOffset");
                play.Frames(30);
                Assert.True(play.Get<int>("creditsOffset") < start);
                play.Press(Buttons.A);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }

        [Fact]
        public void TheCodeUnlocksEverythingInTheFullVersion()
        {
            using (Play play = new Play())
            {
                // Trial mode goes off before the menu is reached, since entry 7 opens the code
                // screen only in the full game. In trial it leads to NeedPrivileges, as a later
                // fact shows.
                Guide.SimulateTrialMode = false;
                play.ToMainMenu();
                play.MenuItem(7);
                Assert.Equal(BeatBlox.GameState.UnlockCodeScreen, play.State);
                // The ten-button sequence on the code screen sets the ANOTHER flag and fills every
                // stage 5 and jukebox flag.
                play.Press(Buttons.DPadUp, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadDown, Buttons.LeftShoulder,
                    Buttons.RightShoulder, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.B, Buttons.A);
                Assert.True(play.Get<bool>("anotherModeUnlocked"));
                Assert.All(play.Get<bool[]>("stage5UnlockStatus"), Assert.True);
                Assert.All(play.Get<bool[]>("jukeboxUnlockStatus"), Assert.True);
                play.Press(Buttons.Start);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }

        [Fact]
        public void BuyingWithNoProfileShowsPurchaseError()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                // With trial mode still on, entry 7 leads to the purchase error instead of the
                // code screen.
                play.MenuItem(7);
                Assert.Equal(BeatBlox.GameState.NeedPrivileges, play.State);
                play.Press(Buttons.Start);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }

        [Fact]
        public void ReturnToDashboardExits()
        {
            using (Play play = new Play())
            {
                bool exited = false;
                play.Game.Exiting += delegate { exited = true; };
                play.ToMainMenu();
                play.MenuItem(8);
                Assert.True(exited);
            }
        }

        [Fact]
        public void APadGoneShowsDisconnectedUntilAConnectedPadPressesA()
        {
            using (Play play = new Play())
            {
                play.ToMainMenu();
                // A default GamePadState replaces pad 0's state, and one frame later the game has
                // moved to Disconnected.
                GamePad.Reported[0] = new GamePadState();
                play.Frames(1);
                Assert.Equal(BeatBlox.GameState.Disconnected, play.State);
                // Press sets a state built by Pad, and A from it returns the game to the main menu
                // it left.
                play.Press(Buttons.A);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }
    }
}
