/*
 * Runs one game per instance against its own save directory. It feeds the game one pad state per
 * frame and reads or writes its private fields by reflection. The helpers for reaching the main
 * menu, a menu entry or a stage are chains of Press calls. Tests run one at a time because the pad
 * states, Guide.SimulateTrialMode and the save-directory environment variable are all
 * process-wide.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BeatBlox.Tests
{
    // Runs the real game frame by frame (each frame is real time) with player one's pad set through the controller stand-in.
    public sealed class Play : IDisposable
    {
        public readonly BeatBlox Game;
        public readonly string SaveDir;

        public Play(string saveDir = null)
        {
            // A new temporary directory is made unless one is passed in, which is how a second
            // game reuses the first one's saves. The variable is set before the game is
            // constructed.
            SaveDir = saveDir ?? Directory.CreateTempSubdirectory("beatblox").FullName;
            Environment.SetEnvironmentVariable("BEATBLOX_SAVE_DIR", SaveDir);
            GamePad.Reported[0] = Pad();
            Game = new BeatBlox();
            Game.RunOneFrame();
        }

        public static GamePadState Pad(params Buttons[] buttons)
        {
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        public void Press(params Buttons[] buttons)
        {
            foreach (Buttons button in buttons)
            {
                // Each button is held for one frame and released for one. A button pressed twice
                // in a row therefore goes up in between, and every button costs two frames.
                GamePad.Reported[0] = Pad(button);
                Frames(1);
                GamePad.Reported[0] = Pad();
                Frames(1);
            }
        }

        public void Until(Func<bool> done, int seconds)
        {
            // Frames run in real time, so the limit is wall-clock time. done is checked first, so
            // no frame runs when it already holds.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out in " + State);
                Frames(1);
            }
        }

        static FieldInfo Field(string name)
        {
            // An unknown name gives null, and Get or Set then throws NullReferenceException.
            return typeof(BeatBlox).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        public T Get<T>(string name)
        {
            // Arrays come back by reference, so tests change the game's own arrays through them.
            // For value fields, T must match the field type for the unboxing cast to succeed.
            return (T)Field(name).GetValue(Game);
        }

        public void Set(string name, object value)
        {
            Field(name).SetValue(Game, value);
        }

        public BeatBlox.GameState State
        {
            get { return Get<BeatBlox.GameState>("currentGameState"); }
        }

        // past the splash screen (its own test runs it), player one takes the game
        public void ToMainMenu()
        {
            // The final assert fails the calling test if the title's A leads anywhere else, such
            // as a save warning.
            Set("currentGameState", BeatBlox.GameState.TitleScreen);
            Frames(1);
            Press(Buttons.A);
            Frames(2);
            Assert.Equal(BeatBlox.GameState.MainMenu, State);
        }

        public void MenuItem(int item)
        {
            // Items count from 1, and the cursor must be on item 1: MenuItem(6) presses Down five
            // times and then A.
            for (int i = 1; i < item; i++)
                Press(Buttons.DPadDown);
            Press(Buttons.A);
        }

        // main menu, START GAME, the mode, the stage, the difficulty: into the song
        public void StartStage(int mode, int stage, int difficulty = 1)
        {
            ToMainMenu();
            MenuItem(1);
            // StartStage(1, 4, 3) presses no Right for the mode, three Rights for stage 4 and two
            // Downs for difficulty 3, then A.
            for (int i = 1; i < mode; i++)
                Press(Buttons.DPadRight);
            Press(Buttons.A);
            for (int i = 1; i < stage; i++)
                Press(Buttons.DPadRight);
            for (int i = 1; i < difficulty; i++)
                Press(Buttons.DPadDown);
            Press(Buttons.A);
            Assert.Equal(BeatBlox.GameState.InGame, State);
        }

        public void Dispose()
        {
            Game.Dispose();
            // Process-wide state is reset, so the next test starts with no pad state and trial
            // mode on.
            GamePad.Reported[0] = null;
            Guide.SimulateTrialMode = true;
        }
    }
}
