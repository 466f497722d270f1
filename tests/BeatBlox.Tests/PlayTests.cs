/*
 * Plays real stages from mode and stage select into the song, waiting in real time with Until. Set
 * cuts long stretches short by overwriting life, blocksLeft, score or time. Modes 1, 2 and 3 are
 * entered as normal, time attack and challenge. Records land in scores at [stage - 1, mode - 1,
 * difficulty - 1].
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BeatBlox.Tests
{
    public class PlayTests
    {
        [Fact]
        public void NormalModeBeatBlocksExplodeInTimeAndNoLifeFails()
        {
            using (Play play = new Play())
            {
                play.StartStage(1, 1);
                Assert.Equal(15, play.Get<int>("songCountdown"));
                // the chart's first note comes at beat 16 with 16 beats on its timer
                play.Until(() => play.Get<int>("blocksCleared") > 0, 30);
                float beat = play.Get<float>("currentBeat");
                // The note at beat 16 with a 16-beat timer bursts near 16 + 16 = 32. The range
                // 31.5 to 33 allows for where frames fall around it.
                Assert.InRange(beat, 31.5f, 33f);
                Assert.InRange(play.Get<int>("currentNote"), 1, 2);
                Assert.True(play.Get<int>("maxChain") > 0);

                // Life just above zero lets the failure come inside the 2-second wait. After
                // failing, the game returns to stage select on its own.
                play.Set("life", 0.01f);
                play.Until(() => play.Get<bool>("failed"), 2);
                play.Until(() => play.State == BeatBlox.GameState.StageSelect, 15);
            }
        }

        [Fact]
        public void TimeAttackEndsOnItsBlockCountWithTheTime()
        {
            using (Play play = new Play())
            {
                Guide.SimulateTrialMode = false;
                play.StartStage(2, 4);
                Assert.Equal(TimeSpan.Zero, play.Get<TimeSpan>("time"));
                // One block left means the next clear ends the run.
                play.Set("blocksLeft", 1);
                play.Until(() => play.State == BeatBlox.GameState.ResultsScreen, 40);
                play.Frames(1);
                int seconds = (int)play.Get<TimeSpan>("time").TotalSeconds;
                // The whole seconds taken must be 15 to 25. That same count is the record at [3,
                // 1, 0]: stage 4, mode 2, difficulty 1.
                Assert.InRange(seconds, 15, 25);
                Assert.Equal(seconds, play.Get<int[, ,]>("scores")[3, 1, 0]);
                Assert.True(play.Get<bool>("isNewRecord"));
            }
        }

        [Fact]
        public void ChallengeGivesABlockEverySixteenBeatsThatRBPlaces()
        {
            using (Play play = new Play())
            {
                Guide.SimulateTrialMode = false;
                play.StartStage(3, 4);
                // The first block reaches the hand during the countdown. Placing waits until the
                // countdown has reached -1.
                play.Until(() => play.Get<int>("blocksInHand") == 1, 15);
                play.Until(() => play.Get<int>("songCountdown") <= -1, 5);
                BlockManager field = play.Get<BlockManager>("blockManager");
                Point cursor = play.Get<Cursor>("cursor").position;
                // If the cursor already sits on a color 6 block, it moves left. The color read
                // after placing can then only come from the new block.
                if (field.grid[cursor.X, cursor.Y].color == 6)
                    play.Press(Buttons.DPadLeft);
                cursor = play.Get<Cursor>("cursor").position;
                play.Press(Buttons.RightShoulder);
                Assert.Equal(0, play.Get<int>("blocksInHand"));
                Block placed = field.grid[cursor.X, cursor.Y];
                Assert.Equal(6, placed.color);
                Assert.Equal(16, placed.timer, 0);
            }
        }

        [Fact]
        public void StartPausesOnlyAfterTheCountdown()
        {
            using (Play play = new Play())
            {
                Guide.SimulateTrialMode = false;
                play.StartStage(1, 4);
                play.Frames(2);
                play.Press(Buttons.Start);
                Assert.Equal(BeatBlox.GameState.InGame, play.State);

                play.Until(() => play.Get<int>("songCountdown") <= 0, 15);
                play.Press(Buttons.Start);
                Assert.Equal(BeatBlox.GameState.Paused, play.State);
                // PlayPosition stays the same over ten paused frames, so the song does not advance
                // while paused.
                TimeSpan position = MediaPlayer.PlayPosition;
                play.Frames(10);
                Assert.Equal(position, MediaPlayer.PlayPosition);
                play.Press(Buttons.B);
                Assert.Equal(BeatBlox.GameState.InGame, play.State);

                // On the pause screen, Down then A picks its second entry, which leads to the main
                // menu.
                play.Press(Buttons.Start, Buttons.DPadDown, Buttons.A);
                Assert.Equal(BeatBlox.GameState.MainMenu, play.State);
            }
        }

        [Fact]
        public void AHardClearSavesTheRecordAndUnlocksAnother()
        {
            using (Play play = new Play())
            {
                Guide.SimulateTrialMode = false;
                play.StartStage(1, 4, 3);
                play.Until(() => play.Get<int>("songCountdown") <= -1, 15);
                // Once the countdown is over, a score of 500 and a zero time are written in, and
                // the results screen then comes within 10 seconds.
                play.Set("score", 500);
                play.Set("time", TimeSpan.Zero);
                play.Until(() => play.State == BeatBlox.GameState.ResultsScreen, 10);
                play.Frames(1);

                // The record goes to [3, 0, 2], stage 4 in mode 1 on difficulty 3, named Guest.
                // The clear sets jukebox flag 3 but not stage 5 flag 0, and the save file is
                // written under SaveDir/BeatBlox.
                Assert.Equal(500, play.Get<int[, ,]>("scores")[3, 0, 2]);
                Assert.Equal("Guest", play.Get<string[, ,]>("highScoreNames")[3, 0, 2]);
                Assert.True(play.Get<bool>("isNewRecord"));
                Assert.True(play.Get<bool[]>("jukeboxUnlockStatus")[3]);
                Assert.False(play.Get<bool[]>("stage5UnlockStatus")[0]);
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(play.SaveDir, "BeatBlox", "beatblox.sav")));

                // A on the results shows the ANOTHER message, with the flag now set. A second A
                // goes back to stage select.
                play.Press(Buttons.A);
                Assert.Equal(BeatBlox.GameState.AnotherMessage, play.State);
                Assert.True(play.Get<bool>("anotherModeUnlocked"));
                play.Press(Buttons.A);
                Assert.Equal(BeatBlox.GameState.StageSelect, play.State);
            }
        }
    }
}
