/*
 * Helper routines for the game class: per-frame gamepad handling that swaps blocks or moves the
 * cursor, life changes from finished chains, a per-song reset of state, and saving and loading
 * settings, unlocks and high scores. Swap and CursorMovement compare gamePadState with
 * prevGamePadState, so both snapshots must be current when they run. PreSongInitialization reads
 * songdata and the scores table, so it must run after a song and its stage, mode and difficulty
 * are chosen. SaveData and LoadData share one file and the same stage, mode, difficulty order for
 * the 60 flattened scores, and both raise nowSaving while they run.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace BeatBlox
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class BeatBlox : Microsoft.Xna.Framework.Game
    {
        //finds out which direction the player wants to swap blocks
        bool Swap()
        {
            // A button counts only on the frame it goes down, meaning pressed now and up last
            // frame. Because of the else-if chain, only the first pressed button in A, Y, X, B
            // order is handled, and if its swap would leave the grid no other button is tried.
            if (gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A))
            {
                // Rows run 0 to 7 and columns 0 to 9, so each branch checks that the neighbour
                // stays on the grid; for example, A on row 7 does nothing and the method returns
                // false.
                if (cursor.position.Y < 7)
                {
                    blockManager.Swap(cursor.position, new Point(cursor.position.X, cursor.position.Y + 1));
                    return true;
                }
            }
            else if (gamePadState.Buttons.Y == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Y))
            {
                if (cursor.position.Y > 0)
                {
                    blockManager.Swap(cursor.position, new Point(cursor.position.X, cursor.position.Y - 1));
                    return true;
                }
            }
            else if (gamePadState.Buttons.X == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.X))
            {
                if (cursor.position.X > 0)
                {
                    blockManager.Swap(cursor.position, new Point(cursor.position.X - 1, cursor.position.Y));
                    return true;
                }
            }
            else if (gamePadState.Buttons.B == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.B))
            {
                if (cursor.position.X < 9)
                {
                    blockManager.Swap(cursor.position, new Point(cursor.position.X + 1, cursor.position.Y));
                    return true;
                }
            }
            // Returns true only when a swap was handed to blockManager.
            return false;
        }

        //finds out whether the player wants to move the cursor, then moves it accordingly
        bool CursorMovement(GameTime gameTime)
        {
            // Time keeps accumulating while no direction is held and is reset only when the cursor
            // actually moves.
            timeSinceLastMovement += gameTime.ElapsedGameTime.Milliseconds;
            // D-pad and left stick are merged: a stick tilt beyond 0.5 acts as that D-pad
            // direction. Left wins over right, up and down when several are held at once.
            if (gamePadState.DPad.Left == ButtonState.Pressed || gamePadState.ThumbSticks.Left.X < -.5)
            {
                // Moves at once on a new press, when last frame neither the D-pad was down nor the
                // stick past the threshold, or repeats while held once more than movementDelay ms
                // have passed since the last move.
                if (
                    (prevGamePadState.IsButtonUp(Buttons.DPadLeft) && prevGamePadState.ThumbSticks.Left.X > -.5f) 
                    ||
                    timeSinceLastMovement > movementDelay)
                {
                    timeSinceLastMovement = 0;
                    cursor.Move("left");
                    return true;
                }
            }
            else if (gamePadState.DPad.Right == ButtonState.Pressed || gamePadState.ThumbSticks.Left.X > 0.5f)
            {
                if (
                    (prevGamePadState.IsButtonUp(Buttons.DPadRight) && prevGamePadState.ThumbSticks.Left.X < 0.5f) 
                    ||
                    timeSinceLastMovement > movementDelay)
                {
                    timeSinceLastMovement = 0;
                    cursor.Move("right");
                    return true;
                }
            }
            else if (gamePadState.DPad.Up == ButtonState.Pressed || gamePadState.ThumbSticks.Left.Y > 0.5f)
            {
                if (
                    (prevGamePadState.IsButtonUp(Buttons.DPadUp) && prevGamePadState.ThumbSticks.Left.Y < 0.5f) 
                    ||
                    timeSinceLastMovement > movementDelay)
                {
                    timeSinceLastMovement = 0;
                    cursor.Move("up");
                    return true;
                }
            }
            else if (gamePadState.DPad.Down == ButtonState.Pressed || gamePadState.ThumbSticks.Left.Y < -.5)
            {
                if (
                    (prevGamePadState.IsButtonUp(Buttons.DPadDown) && prevGamePadState.ThumbSticks.Left.Y > -.5f)  
                    ||
                    timeSinceLastMovement > movementDelay)
                {
                    timeSinceLastMovement = 0;
                    cursor.Move("down");
                    return true;
                }
            }
            return false;

        }
        /// <summary>
        /// Chains of six or more add (chain - 5) * lifeBoostPerBlock; for example, a 7-chain adds
        /// two boosts and the total is capped at 100. Shorter chains may drain
        /// lifeDrainPerBadChain, depending on where they were made.
        /// </summary>
        public void AddLife(int chain, int x, int y)
        {
            if (chain > 5) //if chain is more than five, add life until we're at one hundred
            {
                life += (chain - 5) * songdata.lifeBoostPerBlock;
                if (life > 100)
                    life = 100;
            }
            else //drain that ass
            {
                // Interior cells drain for any chain of five or less.
                if (x > 0 && x < 9 && y > 0 && y < 7)
                {
                    life -= songdata.lifeDrainPerBadChain;
                }
                else if (x == 0 || x == 9)
                {
                    // On the left and right columns away from the corners, only chains of three or
                    // less drain, since chain is an int; chains of four or five there cost
                    // nothing. Cells on the top or bottom rows between the corners match no branch
                    // and never drain.
                    if (y > 0 && y < 7)
                    {
                        //should prevent chains longer than 3 from being terrible if they are created near the edges
                        if (chain <= 3.75) 
                            life -= songdata.lifeDrainPerBadChain;
                    }
                }

                //keeps a couple of exceptions when creating chains in the corners. same reason as above
                if (x == 0 || x == 9)
                {
                    // In the four corners only chains of two or less drain.
                    if (y == 0 || y == 7)
                    {
                        if (chain <= 2.5)
                            life -= songdata.lifeDrainPerBadChain;
                    }
                }
            }
        }
        /// <summary>
        /// Marks all three stage-5 entries, all five jukebox entries and the other mode as
        /// unlocked, plays the swap cue and writes the change straight to the current storage
        /// device.
        /// </summary>
        private void UnlockAll()
        {
            stage5UnlockStatus = new bool[] { true, true, true };
            jukeboxUnlockStatus = new bool[] { true, true, true, true, true };
            anotherModeUnlocked = true;
            unlockedAll = true;
            soundBank.PlayCue("swap");
            SaveData(deviceManager.Device);
        }
        //gets called everytime a new song is picked
        private void PreSongInitialization()
        {
            // Resets every per-song counter and flag. It reads songdata.millisecondsPerBeat and
            // songdata.songInfo, so songdata must already hold the chosen song.
            songCountdown = 15;

            firstFrame = true;

            failed = false;
            saved = false;
            isNewRecord = false;
            songFinished = false;

            life = 66;
            score = 0;
            maxChain = 0;
            blocksCleared = 0;
            blocksInHand = 0;
            beatsUntilNextBlock = 16;
            // The first respawn waits four beats; at 500 ms per beat that is 2000 ms.
            blockRespawnTime = songdata.millisecondsPerBeat * 4;
            currentNote = 0;
            currentBeat = 0;
            beatProgress = 0;
            prevBeatProgress = 0;
            songdata.songTimeElapsed = 0;

            blackValue = 255;
            fadeIncrement = 20;

            // Starts the song-info text 895 pixels plus its own measured width from the origin, so
            // the scroll begins with the text out of view.
            songInfoScrollOffset = 895 + (int)songInfoScrollFont.MeasureString(songdata.songInfo).X;
            songInfoScrollSpeed = 35;
            songInfoScrollTimer = 35;

            blockManager.FillGrid(true);

            timePaused = TimeSpan.Zero;

            StopCue();

            lifeBarFlashTimer = 20;
            lifeBarFlashStep = 20;
            lifeBarFlashStepCritical = 40;
            lifeBarFlashValue = 0;
            lifeBarFlashIncreasing = true;

            // The scores table is indexed from zero, while stageNum, modeNum and difficultyNum
            // start at 1. In mode 2 the stored value is seconds and is shown as m:ss, so 125
            // becomes "2:05"; other modes show the raw number.
            if (modeNum != 2)
                highScore = scores[stageNum - 1, modeNum - 1, difficultyNum - 1].ToString();
            else
                highScore = TimeSpan.FromSeconds(scores[stageNum - 1, modeNum - 1, difficultyNum - 1]).Minutes.ToString() + ":"
                    + TimeSpan.FromSeconds(scores[stageNum - 1, modeNum - 1, difficultyNum - 1]).Seconds.ToString("00");

            // Puts the cursor at column 4, row 3, near the middle of the 10 by 8 grid.
            cursor.position = new Point(4, 3);
        }
        /// <summary>
        /// Maps value into [min, max) by shifting to zero, taking the float remainder and shifting
        /// back. The C# remainder keeps the sign of value, hence the fix-up: Wrap(-30, 0, 360)
        /// gives -30 after the remainder and 330 after adding the range, and Wrap(12, 2, 10) gives
        /// 4. If max equals min, the remainder is by zero and the result is NaN.
        /// </summary>
        public static float Wrap(float value, float min, float max) // my own wrapping function that includes floats
        {
            value -= min;
            max -= min;
            value %= max;
            value += min;

            if (value < min)
            {
                value += max;
            }
            return value;
        }
        private void SaveData(StorageDevice storageDevice)
        {
            // nowSaving is raised for the whole call, even when no device is connected and nothing
            // is written.
            nowSaving = true;

            if (storageDevice != null && storageDevice.IsConnected)
            {
                SaveGameData data = new SaveGameData();
                data.bgmVolume = bgmVolume;
                data.sfxVolume = sfxVolume;
                data.stage5UnlockStatus = stage5UnlockStatus;
                data.jukeboxUnlockStatus = jukeboxUnlockStatus;
                data.anotherModeUnlocked = anotherModeUnlocked;
                data.rumble = rumble;
                // 60 slots are 5 stages x 3 modes x 4 difficulties, flattened with difficulty
                // changing fastest: zero-based stage 1, mode 2, difficulty 3 lands at 1*12 + 2*4 +
                // 3 = 23. LoadData reads back in the same order, so both loops must change
                // together.
                data.scores = new int[60];
                data.highScoreNames = new string[60];
                int counter = 0;
                //for each stage, for each mode, for each difficulty, save a high score
                for (int stage = 0; stage < 5; stage++)
                {
                    for (int mode = 0; mode < 3; mode++)
                    {
                        for (int difficulty = 0; difficulty < 4; difficulty++)
                        {
                            data.scores[counter] = scores[stage, mode, difficulty];
                            data.highScoreNames[counter] = highScoreNames[stage, mode, difficulty];
                            counter++;
                        }
                    }
                }


                // Open a storage container
                StorageContainer container = storageDevice.OpenContainer("BeatBlox");

                // Create the file path.
                string filePath = Path.Combine(container.Path, "beatblox.sav");

                // Open the file, creating it if necessary
                FileStream stream = File.Open(filePath, FileMode.Create, FileAccess.Write);

                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));

                serializer.Serialize(stream, data);
                stream.Close();

                // Open the file, creating it if necessary
                stream = File.Open(filePath, FileMode.Create);

                serializer = new XmlSerializer(typeof(SaveGameData));

                serializer.Serialize(stream, data);
                stream.Close();

                // Dispose the container, to commit changes.
                container.Dispose();
            }
            nowSaving = false;
        }
        private void LoadData(StorageDevice storageDevice)
        {
            // Uses the same nowSaving flag as SaveData while reading.
            nowSaving = true;

            if (storageDevice != null && storageDevice.IsConnected)
            {
                // Open a storage container
                using StorageContainer container = storageDevice.OpenContainer("BeatBlox");

                // Check whether this save exists
                string filePath = Path.Combine(container.Path, "beatblox.sav");
                // With no save file, every setting, unlock and score keeps its current value.
                if (File.Exists(filePath))
                {
                    using FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);

                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                    SaveGameData data = (SaveGameData)serializer.Deserialize(stream);

                    bgmVolume = data.bgmVolume;
                    sfxVolume = data.sfxVolume;
                    // The unlock arrays are replaced by the deserialized ones, so their lengths
                    // come from the saved data.
                    stage5UnlockStatus = data.stage5UnlockStatus;
                    jukeboxUnlockStatus = data.jukeboxUnlockStatus;
                    anotherModeUnlocked = data.anotherModeUnlocked;
                    rumble = data.rumble;

                    int counter = 0;
                    //load each high score and its name (if it has one)
                    for (int stage = 0; stage < 5; stage++)
                    {
                        for (int mode = 0; mode < 3; mode++)
                        {
                            for (int difficulty = 0; difficulty < 4; difficulty++)
                            {
                                // Needs at least 60 entries in each saved array, in the order
                                // SaveData wrote them.
                                scores[stage, mode, difficulty] = data.scores[counter];
                                highScoreNames[stage, mode, difficulty] = data.highScoreNames[counter];
                                counter++;
                            }
                        }
                    }

                    stream.Close();
                }

                // Dispose the container, to commit changes.
                container.Dispose();
            }
            nowSaving = false;
        }
        public enum GameState
        {
            SplashScreen,
            TitleScreen,
            MainMenu,
            ModeSelect,
            StageSelect,
            InGame,
            Paused,
            ResultsScreen,
            Tutorial,
            Jukebox,
            HighScores,
            OptionsMenu,
            Credits,
            UnlockCodeScreen,
            AnotherMessage,
            SaveWarning,
            Disconnected,
            NeedPrivileges,
        };

        /// <summary>
        /// Stops both music paths, the MediaPlayer and the background cue, at once, and clears
        /// bgmPlaying.
        /// </summary>
        public void StopCue()
        {
            MediaPlayer.Stop();
            if (bgmCue != null)
                bgmCue.Stop(AudioStopOptions.Immediate);
            bgmPlaying = false;
        }
        /// <summary>
        /// Acts only while playing; a paused MediaPlayer is left paused.
        /// </summary>
        public void EnsureMediaPlayerIsStopped()
        {
            if (MediaPlayer.State == MediaState.Playing)
                MediaPlayer.Stop();
            
        }

    }
}
