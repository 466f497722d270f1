/*
 * Checks what one game writes to its save directory and what a second game built on that same
 * directory reads back. Also covers the case where no save directory can be made at all.
 */
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BeatBlox.Tests
{
    public class SaveTests
    {
        [Fact]
        public void ARecordAndUnlocksSavedByOneGameAreLoadedByTheNext()
        {
            string saveDir;
            using (Play play = new Play())
            {
                saveDir = play.SaveDir;
                Guide.SimulateTrialMode = false;
                play.ToMainMenu();
                // The record is written straight into the game's arrays, so it goes out with the
                // unlocks when the code below triggers the save.
                play.Get<int[, ,]>("scores")[1, 2, 3] = 4321;
                play.Get<string[, ,]>("highScoreNames")[1, 2, 3] = "Guest";
                // the code's unlock saves
                play.MenuItem(7);
                play.Press(Buttons.DPadUp, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadDown, Buttons.LeftShoulder,
                    Buttons.RightShoulder, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.B, Buttons.A);
            }
            using (Play play = new Play(saveDir))
            {
                // Fresh from construction, the second game has loaded nothing. The loaded values
                // show up once the title's A leads to the main menu.
                Assert.False(play.Get<bool>("anotherModeUnlocked"));
                play.ToMainMenu();
                Assert.Equal(4321, play.Get<int[, ,]>("scores")[1, 2, 3]);
                Assert.Equal("Guest", play.Get<string[, ,]>("highScoreNames")[1, 2, 3]);
                // Slot [0, 1, 0] holds 600 even though the first game never set it.
                Assert.Equal(600, play.Get<int[, ,]>("scores")[0, 1, 0]);
                Assert.True(play.Get<bool>("anotherModeUnlocked"));
                Assert.All(play.Get<bool[]>("stage5UnlockStatus"), Assert.True);
                Assert.All(play.Get<bool[]>("jukeboxUnlockStatus"), Assert.True);
            }
        }

        [Fact]
        public void OptionsKeptWithStartAreLoadedByTheNextGame()
        {
            string saveDir;
            using (Play play = new Play())
            {
                saveDir = play.SaveDir;
                play.ToMainMenu();
                play.MenuItem(6);
                // Two Lefts take background volume from 1.0 to 0.8, and two Downs skip past sound
                // effects to rumble. Left turns rumble off, and Start keeps the changes where B
                // would drop them.
                play.Press(Buttons.DPadLeft, Buttons.DPadLeft, Buttons.DPadDown, Buttons.DPadDown, Buttons.DPadLeft, Buttons.Start);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
            using (Play play = new Play(saveDir))
            {
                play.ToMainMenu();
                Assert.Equal(0.8f, play.Get<float>("bgmVolume"));
                Assert.False(play.Get<bool>("rumble"));
            }
        }

        [Fact]
        public void WithNoStorageDeviceTheWarningShowsAndAReturns()
        {
            // The save path sits under a regular file, so no directory can be made there.
            string blocked = Path.Combine(Directory.CreateTempSubdirectory("beatblox").FullName, "file");
            File.WriteAllText(blocked, "");
            using (Play play = new Play(Path.Combine(blocked, "saves")))
            {
                // ToMainMenu isn't used here, because its A would lead to the warning and fail its
                // own check.
                play.Set("currentGameState", BeatBlox.GameState.TitleScreen);
                play.Press(Buttons.A);
                Assert.Equal(BeatBlox.GameState.SaveWarning, play.State);
                play.Press(Buttons.A);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
                // saving without a device does nothing
                play.MenuItem(6);
                // Start on options still returns to the main menu.
                play.Press(Buttons.Start);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }
    }
}
