/*
 * Holds the game's shared state as fields of the partial game class and sets it up before the
 * first frame. The constructor asks for a 1280 by 720 back buffer and sets the content root.
 * Initialize puts the game on the splash screen behind a full black fade, fills the record tables
 * with their empty values and registers the block manager and storage device manager as
 * components. LoadContent then loads the sprite batch, cursor, fonts, textures, the credits song
 * and the XACT audio banks. The block manager writes back into the public in-game fields when it
 * scores an explosion.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace BeatBlox
{
    public partial class BeatBlox : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        //Game objects
        Cursor cursor;
        int timeSinceLastMovement;
        BlockManager blockManager;
        StorageDeviceManager deviceManager;
        SignedInGamer signedInGamer;
        SongData songdata;

        /// <summary>
        /// Public because BlockManager.Draw places column x at GRID_X + x * 48, so the ten columns
        /// span pixels 400 to 880 of the 1280-wide screen.
        /// </summary>
        public const int GRID_X = 400; //left edge of the play field
        int movementDelay = 150; //cursor repeat, in milliseconds
        /// <summary>
        /// At 0.1 pixels per millisecond the credits move 100 pixels each second.
        /// </summary>
        float creditsSpeed = 0.1f; //credits scroll, in pixels per millisecond

        //Game state
        GameState currentGameState;
        /// <summary>
        /// The storage cancel handler in Initialize stores the state it interrupts here before it
        /// switches to SaveWarning.
        /// </summary>
        GameState prevGameState;
        PlayerIndex playerNum = PlayerIndex.One;
        GamePadState gamePadState;
        GamePadState prevGamePadState;
        bool needToLoadData;
        bool nowSaving;

        //Fading
        int blackValue;
        int fadeDelay = 35;
        int fadeIncrement;
        int inSongFadeIncrement = 10;
        int fadeHold;
        bool fadeIn;

        //Menus
        bool titleScreenFontVisible;
        int titleScreenCounter;
        int menuItemNum = 1;
        int modeNum = 1;
        int stageNum = 1;
        int difficultyNum = 1;
        string difficulty = "EASY";
        int pauseMenuNum = 1;
        int optionNum = 1;
        int tutorialPage = 1;
        int highScorePage = 1;
        int jukeboxNum = 1;
        int creditsOffset;
        string codeEntered = "";
        bool unlockedAll;
        bool areYouSure;
        string bgmString;
        string sfxString;
        string rumbleString;
        int difficultyBarFlashTimer;
        int difficultyBarFlashDelay = 35;
        int difficultyBarWhiteValue;
        int difficultyBarWhiteStep = 15;
        int difficultyBarWhiteValueMax = 255;

        //Options and saved progress
        float bgmVolume = 1f;
        float sfxVolume = 1f;
        bool rumble = true;
        float _bgmVolume;
        float _sfxVolume;
        bool _rumble;
        /// <summary>
        /// Indexed [stage, mode, difficulty], as the loop in Initialize names them: 5 by 3 by 4
        /// gives 60 records. SaveGameData carries scores and names as one-dimensional arrays.
        /// </summary>
        int[, ,] scores = new int[5, 3, 4];
        /// <summary>
        /// Matches scores cell for cell.
        /// </summary>
        string[, ,] highScoreNames = new string[5, 3, 4];
        /// <summary>
        /// Three flags here and five in jukeboxUnlockStatus. Both start all false, as new bool
        /// arrays do in C#.
        /// </summary>
        bool[] stage5UnlockStatus = new bool[3];
        bool[] jukeboxUnlockStatus = new bool[5];
        bool anotherModeUnlocked;

        //In game
        public int score;
        /// <summary>
        /// These counters and score are public because BlockManager.Explode adds to them. For
        /// example, a chain of 7 adds 7 * 7 * 10 = 490 to score, and blocksLeft falls by every
        /// block it clears.
        /// </summary>
        public int blocksCleared;
        public int blocksLeft;
        public int maxChain;
        /// <summary>
        /// Counted in milliseconds. BlockManager.Update compares it with a disabled block's timer,
        /// which grows by each frame's elapsed milliseconds, and refills the cell once the timer
        /// reaches it.
        /// </summary>
        public float blockRespawnTime;
        /// <summary>
        /// Passed to every block's Draw by BlockManager.Draw.
        /// </summary>
        public float scale;
        float life;
        string highScore;
        int blocksInHand;
        int blocksInHandLimit;
        int beatsUntilNextBlock;
        int currentNote;
        int songCountdown;
        float beatProgress;
        float prevBeatProgress;
        float currentBeat;
        bool firstFrame;
        bool failed;
        bool saved;
        bool isNewRecord;
        bool songFinished;
        TimeSpan time;
        TimeSpan totalTime;
        TimeSpan timePaused;
        DateTime songBeginningTimeStamp;
        DateTime currentTime;
        int rumbleTimer = 100;
        int rumbleTimeLeft;
        int songInfoScrollOffset;
        int songInfoScrollSpeed;
        int songInfoScrollTimer;
        int lifeBarFlashTimer;
        int lifeBarFlashStep;
        int lifeBarFlashStepCritical;
        int lifeBarFlashValue;
        bool lifeBarFlashIncreasing;
        float blockIndicatorScale = 1;
        float blockIndicatorScaleStep = 0.2f;
        int blockIndicatorScaleTimer;
        Color blockIndicatorColor = Color.White;
        Color cursorColor = Color.White;
        Color shadowColor = Color.Black;

        //Audio
        AudioEngine audioEngine;
        WaveBank waveBank;
        SoundBank soundBank;
        Cue bgmCue;
        Cue moveCue;
        Cue swapCue;
        float cueVol;
        float sfxCueVol;
        Song trackbgm;
        Song if_credits;
        bool bgmPlaying;
        bool bgmPaused;

        //Fonts
        SpriteFont splashScreenFont, copyrightFont, mainMenuFont, mainMenuSelectedFont, menuHeaderFont, creditsFont,
            smallCreditsFont, tinyCreditsFont, tutorialFont, scoreFont, smallerScoreFont, countdownFont, gamertagFont,
            songInfoScrollFont, hipHopFont, breakbeatFont, chiptuneFont, tranceFont, hardcoreFont;

        //Textures
        Texture2D background, titleoverlay, lifeBarTexture, saving, menu_info_panel, songselect_gloss, songselect_background,
            songselect_arrow_left, songselect_arrow_right, locked_layer, lockedBanner, lockImage, difficultyBar, normalMode,
            timeAttack, dropMode, hiphop_banner, minimaltechno_banner, chiptune_banner, trance_banner, hardcore_banner, tsuyu,
            results_background, newrecord, highscore_background, failedTexture, controls, tutorial_1, tutorial_2, tutorial_3,
            xbcA, xbcB, xbcX, xbcStart, xbcDPadLeftRight, xbcDPadUpDown;

        /// <summary>
        /// The GraphicsDeviceManager is made here, before Initialize, so the preferred back buffer
        /// size is in place when the device is created. The root directory makes every Content.Load
        /// path below relative to Content.
        /// </summary>
        public BeatBlox()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            currentGameState = GameState.SplashScreen;
            // The game opens fully black (255) with fadeIn set, stepping by 10.
            blackValue = 255;
            fadeIn = true;
            fadeIncrement = 10;
            fadeHold = 500;

            //the Time Attack records start at ten minutes, which means none
            for (int stage = 0; stage < 5; stage++)
            {
                for (int mode = 0; mode < 3; mode++)
                {
                    for (int difficulty = 0; difficulty < 4; difficulty++)
                    {
                        // Mode index 1 gets 10 * 60 = 600, and every other mode gets 0. Inside
                        // this loop the variable difficulty hides the field of the same name.
                        scores[stage, mode, difficulty] = mode == 1 ? 10 * 60 : 0;
                        // Names start as empty strings, not the null that a new string array
                        // holds.
                        highScoreNames[stage, mode, difficulty] = "";
                    }
                }
            }

            // Both components are added before base.Initialize, which runs the Initialize of
            // components already registered. For the block manager, that is where its block
            // textures are loaded from Content.
            blockManager = new BlockManager(this);
            Components.Add(blockManager);
            deviceManager = new StorageDeviceManager(this);
            // StorageDeviceManager.Update raises this after PromptForDevice when the save folder
            // cannot be created. prevGameState must be written before currentGameState is
            // overwritten, or the interrupted state is lost.
            deviceManager.DeviceSelectorCanceled += delegate
            {
                prevGameState = currentGameState;
                currentGameState = GameState.SaveWarning;
            };
            Components.Add(deviceManager);

            // Initializes the registered components and then leads into LoadContent, so everything
            // set above is ready before content loads.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Needs GraphicsDevice, which exists by the time LoadContent runs.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // The cursor is built from its texture, so it cannot exist before this point.
            cursor = new Cursor(Content.Load<Texture2D>(@"images\cursor"));

            // Asset names carry no extension. A missing asset makes Content.Load throw a
            // ContentLoadException, which stops loading at that line.
            splashScreenFont = Content.Load<SpriteFont>(@"fonts\splashScreenFont");
            copyrightFont = Content.Load<SpriteFont>(@"fonts\copyrightFont");
            mainMenuFont = Content.Load<SpriteFont>(@"fonts\mainMenuFont");
            mainMenuSelectedFont = Content.Load<SpriteFont>(@"fonts\mainMenuSelectedFont");
            menuHeaderFont = Content.Load<SpriteFont>(@"fonts\menuHeaderFont");
            creditsFont = Content.Load<SpriteFont>(@"fonts\creditsFont");
            smallCreditsFont = Content.Load<SpriteFont>(@"fonts\smallCreditsFont");
            tinyCreditsFont = Content.Load<SpriteFont>(@"fonts\tinyCreditsFont");
            tutorialFont = Content.Load<SpriteFont>(@"fonts\tutorialFont");
            scoreFont = Content.Load<SpriteFont>(@"fonts\scoreFont");
            smallerScoreFont = Content.Load<SpriteFont>(@"fonts\smallerScoreFont");
            countdownFont = Content.Load<SpriteFont>(@"fonts\countdownFont");
            gamertagFont = Content.Load<SpriteFont>(@"fonts\gamertagFont");
            songInfoScrollFont = Content.Load<SpriteFont>(@"fonts\songInfoScrollFont");
            hipHopFont = Content.Load<SpriteFont>(@"fonts\hipHopFont");
            breakbeatFont = Content.Load<SpriteFont>(@"fonts\breakbeatFont");
            chiptuneFont = Content.Load<SpriteFont>(@"fonts\chiptuneFont");
            tranceFont = Content.Load<SpriteFont>(@"fonts\tranceFont");
            hardcoreFont = Content.Load<SpriteFont>(@"fonts\hardcoreFont");

            background = Content.Load<Texture2D>(@"images\background");
            titleoverlay = Content.Load<Texture2D>(@"images\titleoverlay");
            lifeBarTexture = Content.Load<Texture2D>(@"images\lifeBarTexture");
            saving = Content.Load<Texture2D>(@"images\saving");
            menu_info_panel = Content.Load<Texture2D>(@"images\menu_info_panel");
            songselect_gloss = Content.Load<Texture2D>(@"images\songselect_gloss");
            songselect_background = Content.Load<Texture2D>(@"images\songselect_background");
            songselect_arrow_left = Content.Load<Texture2D>(@"images\songselect_arrow_left");
            songselect_arrow_right = Content.Load<Texture2D>(@"images\songselect_arrow_right");
            locked_layer = Content.Load<Texture2D>(@"images\locked_layer");
            lockedBanner = Content.Load<Texture2D>(@"images\lockedBanner");
            lockImage = Content.Load<Texture2D>(@"images\lockImage");
            difficultyBar = Content.Load<Texture2D>(@"images\difficultyBar");
            normalMode = Content.Load<Texture2D>(@"images\normalMode");
            timeAttack = Content.Load<Texture2D>(@"images\timeAttack");
            dropMode = Content.Load<Texture2D>(@"images\dropMode");
            hiphop_banner = Content.Load<Texture2D>(@"images\hiphop_banner");
            minimaltechno_banner = Content.Load<Texture2D>(@"images\minimaltechno_banner");
            chiptune_banner = Content.Load<Texture2D>(@"images\chiptune_banner");
            trance_banner = Content.Load<Texture2D>(@"images\trance_banner");
            hardcore_banner = Content.Load<Texture2D>(@"images\hardcore_banner");
            tsuyu = Content.Load<Texture2D>(@"images\tsuyu");
            results_background = Content.Load<Texture2D>(@"images\results_background");
            newrecord = Content.Load<Texture2D>(@"images\newrecord");
            highscore_background = Content.Load<Texture2D>(@"images\highscore_background");
            failedTexture = Content.Load<Texture2D>(@"images\failed");
            controls = Content.Load<Texture2D>(@"images\controls");
            tutorial_1 = Content.Load<Texture2D>(@"images\tutorial_1");
            tutorial_2 = Content.Load<Texture2D>(@"images\tutorial_2");
            tutorial_3 = Content.Load<Texture2D>(@"images\tutorial_3");
            // Controller button images come from a subfolder of images.
            xbcA = Content.Load<Texture2D>(@"images\buttons\xbcA");
            xbcB = Content.Load<Texture2D>(@"images\buttons\xbcB");
            xbcX = Content.Load<Texture2D>(@"images\buttons\xbcX");
            xbcStart = Content.Load<Texture2D>(@"images\buttons\xbcStart");
            xbcDPadLeftRight = Content.Load<Texture2D>(@"images\buttons\xbcDPadLeftRight");
            xbcDPadUpDown = Content.Load<Texture2D>(@"images\buttons\xbcDPadUpDown");

            // The only Song loaded here; trackbgm is not assigned in this method.
            if_credits = Content.Load<Song>(@"Audio\bgm\if_credits");

            // The engine is built first from its .xgs settings file because both bank constructors
            // take it. These are file paths under Content, not content names, since the banks are
            // not read through Content.Load.
            audioEngine = new AudioEngine(@"Content\Audio\BeatBlox.xgs");
            // Held in a field so the wave data stays loaded for the sound bank's cues.
            waveBank = new WaveBank(audioEngine, @"Content\Audio\BeatBlox.xwb");
            soundBank = new SoundBank(audioEngine, @"Content\Audio\BeatBlox.xsb");
            // The move and swap cues are fetched once and kept in fields.
            moveCue = soundBank.GetCue("move");
            swapCue = soundBank.GetCue("swap");
        }
    }
}
