/*
 * Runs the game's per-frame logic as one state machine keyed on currentGameState, moving the
 * player through splash, title, menus, stage setup, play, pause, results and several message
 * screens. Each frame first handles focus loss and pending audio resumes, loads save data once a
 * storage device exists, and rotates the current and previous pad states that the branches use to
 * spot fresh presses. The stage-select branch fills songdata with a track, tuning values and a
 * note chart, and the in-game branch consumes that chart quarter-beat by quarter-beat while
 * tracking life, time and blocks. Fields such as blackValue, fadeDelay, fadeIncrement, bgmPlaying
 * and prevGameState are shared between branches, so one branch often leaves values that the next
 * state reads first.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace BeatBlox
{
    public partial class BeatBlox : Game
    {
        /// <summary>
        /// The steps run in a fixed order: focus and resume handling, the deferred data load,
        /// pad-state rotation, the disconnect check, the per-state branch, and finally
        /// audioEngine.Update and base.Update. The disconnect check comes before the switch, so a
        /// pad that drops out sends the game to Disconnected before the current branch reads input
        /// from it. A branch sets currentGameState but finishes its own work for the frame; the new
        /// state's branch first runs on the next call.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // When the window loses focus or the system guide is open, vibration is cleared on
            // every such frame; only the InGame state is turned into Paused, so other screens keep
            // their state and simply resume from it.
            if (!IsActive || Guide.IsVisible)
            {
                GamePad.SetVibration(playerNum, 0f, 0f);
                if (currentGameState == GameState.InGame)
                {
                    // Entering pause resets the confirmation flag and puts the pause cursor on its
                    // first item. Both the MediaPlayer song and the cue are paused, so returning
                    // through the pause menu continues the music from where it stopped rather than
                    // restarting it.
                    areYouSure = false;
                    MediaPlayer.Pause();
                    pauseMenuNum = 1;
                    currentGameState = GameState.Paused;
                    bgmCue.Pause();
                }
            }
            else if(bgmPaused)
            {
                // This runs once bgmPaused has been set. The MediaPlayer track is resumed only on
                // the screens that play their music through MediaPlayer (title, main menu, game,
                // jukebox, credits); the other menus use bgmCue, which is resumed separately
                // whenever one exists.
                if(currentGameState == GameState.TitleScreen || 
                   currentGameState == GameState.MainMenu ||
                   currentGameState == GameState.InGame ||
                   currentGameState == GameState.Jukebox ||
                   currentGameState == GameState.Credits)
                {
                    MediaPlayer.Resume();
                }
                if(bgmCue != null)
                {
                    bgmCue.Resume();
                }
                // Clearing the flag makes this resume happen once per pause rather than on every
                // later frame.
                bgmPaused = false;
            }

            // The load waits until deviceManager reports a device; the title screen sets
            // needToLoadData right after prompting for one. The flag is cleared only after
            // LoadData runs, so a prompt that is still open simply retries the check on later
            // frames.
            if (needToLoadData && deviceManager.Device != null)
            {
                LoadData(deviceManager.Device);
                needToLoadData = false;
            }
            // Rotating the states here gives every branch a matching pair: an action fires only on
            // the frame where the current state shows a button down and the previous one shows it
            // up, so a held button does not repeat the action on later frames.
            prevGamePadState = gamePadState;
            gamePadState = GamePad.GetState(playerNum);

            // Splash, title and the disconnected screen are skipped because no player pad has been
            // chosen yet or the game is already waiting for a pad.
            if(currentGameState != GameState.SplashScreen &&
               currentGameState != GameState.TitleScreen &&
               currentGameState != GameState.Disconnected)
            {
                // The chosen pad is read again here instead of reusing gamePadState; the result is
                // only used for its connection flag.
                GamePadState currentState = GamePad.GetState(playerNum);
                if(!currentState.IsConnected)
                {
                    // prevGameState records the screen to return to, and the Disconnected branch
                    // restores it once a connected pad presses A. Clearing bgmPlaying makes the
                    // restored screen restart or resume its own music: InGame, for example, sees a
                    // paused MediaPlayer and calls Resume.
                    prevGameState = currentGameState;
                    if(MediaPlayer.State == MediaState.Playing)
                    {
                        MediaPlayer.Pause();
                    }
                    if(bgmPlaying)
                    {
                        bgmPlaying = false;
                    }
                    currentGameState = GameState.Disconnected;
                }
            }

            switch (currentGameState)
            {
                case GameState.SplashScreen:
                    // fadeDelay counts down elapsed milliseconds and is reloaded to 35, so
                    // blackValue moves by fadeIncrement at most once per 35 ms tick whatever the
                    // frame rate. Any overshoot below zero is dropped by the reload rather than
                    // carried over. With a step of 20, going from 255 to 0 takes 13 ticks, about
                    // 455 ms.
                    fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                    if (fadeDelay <= 0)
                    {
                        fadeDelay = 35;
                        // The splash first lowers blackValue to 0, then holds, then raises it back
                        // to 255; fadeIn records which half of that sequence is running.
                        if (fadeIn)
                        {
                            blackValue -= fadeIncrement;
                            if(blackValue <= 0)
                            {
                                blackValue = 0;
                                fadeIn = false;
                            }
                        }
                        else
                        {
                            // The hold is counted down only on tick frames, and each tick
                            // subtracts just that frame's elapsed time, so it lasts longer than
                            // fadeHold milliseconds of real time. At 16 ms frames a tick comes
                            // about every third frame, so each 16 ms taken off fadeHold spans
                            // roughly 48 ms.
                            if(fadeHold > 0)
                            {
                                fadeHold -= gameTime.ElapsedGameTime.Milliseconds;
                            }
                            else
                            {
                                blackValue += fadeIncrement;
                                if(blackValue >= 255)
                                {
                                    // Once fully dark, blackValue is reset to 0 so the title
                                    // appears without a fade, and the title blink restarts hidden
                                    // with a zero counter.
                                    blackValue = 0;
                                    titleScreenFontVisible = false;
                                    titleScreenCounter = 0;
                                    currentGameState = GameState.TitleScreen;
                                }
                            }
                        }
                    }
                break;
                case GameState.TitleScreen:
                    // Title and main menu force blackValue to 0 on each frame, which cuts off any
                    // fade left over from the previous screen.
                    blackValue = 0;
                    // The volume is reapplied on each frame so a changed bgmVolume takes effect at
                    // once. bgmPlaying guards the load and play, so the title track starts once
                    // and carries on across title and main menu, which load the same asset and
                    // share the flag.
                    MediaPlayer.Volume = 0.5f * bgmVolume;
                    if (!bgmPlaying)
                    {
                        trackbgm = Content.Load<Song>(@"Audio\bgm\trance");
                        MediaPlayer.Play(trackbgm);
                        MediaPlayer.Volume = 0.5f * bgmVolume;
                        bgmPlaying = true;
                    }

                    // The blink counter keeps its remainder when it passes 1000 ms: a counter of
                    // 990 plus a 17 ms frame becomes 1007, drops to 7 and flips visibility, so the
                    // text toggles about once per second without drifting.
                    titleScreenCounter += gameTime.ElapsedGameTime.Milliseconds;
                    if (titleScreenCounter > 1000)
                    {
                        titleScreenCounter -= 1000;
                        titleScreenFontVisible = !titleScreenFontVisible;
                    }

                    // If a player presses A or Start, that player will play the rest of the game
                    for (PlayerIndex index = 0; index <= PlayerIndex.Three; index++)
                    {
                        // All four pads are polled directly because no player has been picked yet.
                        // The loop does not stop at a match, so if several pads press in the same
                        // frame the highest index ends up as the player.
                        if (GamePad.GetState(index).Buttons.A == ButtonState.Pressed ||
                            GamePad.GetState(index).Buttons.Start == ButtonState.Pressed)
                        {
                            playerNum = index;
                            // gamePadState is overwritten with the chosen pad's state so that on
                            // the next frame prevGamePadState already shows A or Start down;
                            // without this the main menu would read the same press as a fresh
                            // selection of item 1.
                            gamePadState = GamePad.GetState(index);
                            menuItemNum = 1;
                            // signedInGamer may be null when the chosen pad has no profile signed
                            // in; later presence updates read Gamer.SignedInGamers directly with
                            // their own null checks.
                            signedInGamer = Gamer.SignedInGamers[playerNum];
                            // A storage device is requested only when none is selected.
                            // needToLoadData tells the top of Update to load the save once the
                            // prompt yields a device.
                            if (deviceManager.Device == null)
                            {
                                deviceManager.Player = playerNum;
                                deviceManager.PromptForDevice();
                                needToLoadData = true;
                            }
                            // fadeIncrement is reset to 20 so later menu fades run at the standard
                            // speed even after the splash or a failed song changed it.
                            fadeIncrement = 20;
                            currentGameState = GameState.MainMenu;
                        }
                    }
                break;
                case GameState.MainMenu:
                    blackValue = 0;

                    MediaPlayer.Volume = 0.5f * bgmVolume;
                    if (!bgmPlaying)
                    {
                        trackbgm = Content.Load<Song>(@"Audio\bgm\trance");
                        MediaPlayer.Play(trackbgm);
                        MediaPlayer.Volume = 0.5f * bgmVolume;
                        bgmPlaying = true;
                    }

                    // Presence is written only for a signed-in profile that has not been disposed;
                    // the same guard protects every presence change further down.
                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.AtMenus;
                    }

                    // The thumbstick counts as a press only when it crosses 0.5 from below,
                    // matching the D-pad edge check, so holding either moves the cursor once. Up
                    // wraps from the first item to the eighth, the last one.
                    if ((gamePadState.DPad.Up == ButtonState.Pressed ||
                        gamePadState.ThumbSticks.Left.Y > 0.5f) &&
                        prevGamePadState.IsButtonUp(Buttons.DPadUp) &&
                        prevGamePadState.ThumbSticks.Left.Y < 0.5f)
                    {
                        if (menuItemNum == 1)
                        {
                            menuItemNum = 8;
                        }
                        else
                        {
                            menuItemNum--;
                        }
                    }
                    else if ((gamePadState.DPad.Down == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.Y < -0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadDown) &&
                             prevGamePadState.ThumbSticks.Left.Y > -0.5f)
                    {
                        // Down wraps from item 8 back to item 1, so the main menu list is circular
                        // in both directions.
                        if (menuItemNum == 8)
                        {
                            menuItemNum = 1;
                        }
                        else
                        {
                            menuItemNum++;
                        }
                    }
                    // B or Back returns to the title screen. Because selection is in the else
                    // branch, a fresh B and a fresh A in the same frame resolve to going back.
                    if((gamePadState.Buttons.B == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.B)) ||
                       (gamePadState.Buttons.Back == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Back)))
                    {
                        // Resetting the blink state makes the title text start hidden with a zero
                        // counter, just as when arriving from the splash.
                        titleScreenFontVisible = false;
                        titleScreenCounter = 0;
                        currentGameState = GameState.TitleScreen;
                    }
                    else if ((gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A)) ||
                            (gamePadState.Buttons.Start == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Start)))
                    {
                        // Each item that changes screen calls StopCue before switching, and most
                        // set blackValue to 255 so the target screen fades in from black; credits
                        // keep blackValue unchanged and start the scroll at offset 1000.
                        switch (menuItemNum)
                        {
                            case 1:
                                modeNum = 1;
                                StopCue();
                                blackValue = 255;
                                currentGameState = GameState.ModeSelect;
                                break;
                            case 2:
                                tutorialPage = 1;
                                StopCue();
                                blackValue = 255;
                                currentGameState = GameState.Tutorial;
                                break;
                            case 3:
                                highScorePage = 1;
                                StopCue();
                                blackValue = 255;
                                currentGameState = GameState.HighScores;
                                break;
                            case 4:
                                jukeboxNum = 1;
                                StopCue();
                                blackValue = 255;
                                currentGameState = GameState.Jukebox;
                                break;
                            case 5:
                                StopCue();
                                creditsOffset = 1000;
                                currentGameState = GameState.Credits;
                                break;
                            case 6:
                                optionNum = 1;
                                StopCue();
                                blackValue = 255;
                                // The current settings are copied into the underscore fields so
                                // that leaving the options with B can restore them and discard any
                                // changes.
                                _bgmVolume = bgmVolume;
                                _sfxVolume = sfxVolume;
                                _rumble = rumble;
                                currentGameState = GameState.OptionsMenu;
                                break;
                            case 7:
                                // Item 7 depends on the license: in trial mode it opens the
                                // marketplace when the profile may buy content, otherwise it shows
                                // the privileges screen, which returns to prevGameState; in the
                                // full game it opens code entry with an empty code.
                                if (Guide.IsTrialMode)
                                {
                                    if (Gamer.SignedInGamers[playerNum] != null && Gamer.SignedInGamers[playerNum].Privileges.AllowPurchaseContent)
                                    {
                                        Guide.ShowMarketplace(playerNum);
                                    }
                                    else
                                    {
                                        prevGameState = currentGameState;
                                        currentGameState = GameState.NeedPrivileges;
                                    }
                                }
                                else
                                {
                                    codeEntered = "";
                                    currentGameState = GameState.UnlockCodeScreen;
                                }
                                break;
                            case 8:
                                // The menu cue is stopped only when bgmPlaying says music is
                                // running before the game exits.
                                if (bgmPlaying)
                                {
                                    StopCue();
                                }
                                Exit();
                                break;
                        }
                    }
                break;
                case GameState.ModeSelect:
                    // The cue volume comes from truncating bgmVolume times 10 to a step: 1.0 gives
                    // step 10 and a cue value of 6, 0.5 gives 5 and 0, 0.1 gives 1 and -12. A
                    // volume of 0, or any step outside 1 to 10, takes the default of 0, the same
                    // as step 5.
                    if (!bgmPlaying)
                    {
                        bgmCue = soundBank.GetCue("modeselect");
                        switch ((int)(bgmVolume * 10))
                        {
                            case 10: cueVol = 6f; break;
                            case 9: cueVol = 5f; break;
                            case 8: cueVol = 4f; break;
                            case 7: cueVol = 3f; break;
                            case 6: cueVol = 2f; break;
                            case 5: cueVol = 0f; break;
                            case 4: cueVol = -3f; break;
                            case 3: cueVol = -6f; break;
                            case 2: cueVol = -9f; break;
                            case 1: cueVol = -12f; break;
                            default: cueVol = 0f; break;
                        }
                        // The volume variable is set before Play so the cue starts at the chosen
                        // level; bgmPlaying then stops this block from fetching and starting a
                        // second cue on later frames.
                        bgmCue.SetVariable("Volume", cueVol);
                        bgmCue.Play();
                        bgmPlaying = true;
                    }

                    // Screens that play music through a cue make sure a MediaPlayer track is not
                    // playing alongside it.
                    EnsureMediaPlayerIsStopped();
                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.AtMenus;
                    }
                    // Fade in from black: blackValue drops by fadeIncrement on each 35 ms tick and
                    // is clamped at 0. With a step of 20 it goes 255, 235, and so on to 15, then
                    // -5 clamped to 0, after 13 ticks.
                    if (blackValue > 0)
                    {
                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                        if (fadeDelay <= 0)
                        {
                            fadeDelay = 35;
                            blackValue -= fadeIncrement;
                        }
                        if (blackValue <= 0)
                        {
                            blackValue = 0;
                        }
                    }

                    // Modes run from 1 to 3 without wrapping; the upper limit sits in the
                    // condition itself and the lower one in the inner check, with the same effect.
                    if ((gamePadState.DPad.Right == ButtonState.Pressed ||
                        gamePadState.ThumbSticks.Left.X > 0.5f) &&
                        prevGamePadState.IsButtonUp(Buttons.DPadRight) &&
                        prevGamePadState.ThumbSticks.Left.X < 0.5f &&
                        modeNum < 3)
                    {
                        modeNum++;
                    }
                    else if ((gamePadState.DPad.Left == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.X < -0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadLeft) &&
                             prevGamePadState.ThumbSticks.Left.X > -0.5f)
                    {
                        if (modeNum > 1)
                        {
                            modeNum--;
                        }
                    }
                    if ((gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A)) ||
                       (gamePadState.Buttons.Start == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Start)))
                    {
                        // In trial mode only mode 1 starts; A on modes 2 or 3 does nothing there,
                        // and X offers the marketplace instead.
                        if (modeNum == 1 || !Guide.IsTrialMode)
                        {
                            stageNum = 1;
                            StopCue();
                            blackValue = 255;
                            currentGameState = GameState.StageSelect;
                        }
                    }
                    else if ((gamePadState.Buttons.B == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.B)) ||
                              (gamePadState.Buttons.Back == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Back)))
                    {
                        // Going back sets blackValue to 0, so the main menu appears at once with
                        // no fade.
                        StopCue();
                        blackValue = 0;
                        currentGameState = GameState.MainMenu;
                    }
                    else if ((gamePadState.Buttons.X == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.X)))
                    {
                        if (Guide.IsTrialMode)
                        {
                            if (Gamer.SignedInGamers[playerNum] != null && Gamer.SignedInGamers[playerNum].Privileges.AllowPurchaseContent)
                            {
                                Guide.ShowMarketplace(playerNum);
                            }
                            else
                            {
                                prevGameState = currentGameState;
                                currentGameState = GameState.NeedPrivileges;
                            }
                        }
                    }
                break;
                case GameState.StageSelect:
                    // Vibration is cleared here because a failed song returns to this screen and
                    // could otherwise leave a rumble running.
                    GamePad.SetVibration(playerNum, 0f, 0f);
                    if (!bgmPlaying)
                    {
                        bgmCue = soundBank.GetCue("songselect");
                        switch ((int)(bgmVolume * 10))
                        {
                            case 10: cueVol = 6f; break;
                            case 9: cueVol = 5f; break;
                            case 8: cueVol = 4f; break;
                            case 7: cueVol = 3f; break;
                            case 6: cueVol = 2f; break;
                            case 5: cueVol = 0f; break;
                            case 4: cueVol = -3f; break;
                            case 3: cueVol = -6f; break;
                            case 2: cueVol = -9f; break;
                            case 1: cueVol = -12f; break;
                            default: cueVol = 0f; break;
                        }
                        bgmCue.SetVariable("Volume", cueVol);
                        bgmCue.Play();
                        bgmPlaying = true;
                    }

                    EnsureMediaPlayerIsStopped();
                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.AtMenus;
                    }
                    if (blackValue > 0)
                    {
                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                        if (fadeDelay <= 0)
                        {
                            fadeDelay = 35;
                            blackValue -= fadeIncrement;
                        }
                        if (blackValue <= 0)
                        {
                            blackValue = 0;
                        }
                    }
                    // The difficulty text is refreshed on each frame from difficultyNum; the
                    // results screen compares it with "HARD" to decide the unlock. A value outside
                    // 1 to 4 keeps the previous text.
                    switch (difficultyNum)
                    {
                        case 1: difficulty = "EASY"; break;
                        case 2: difficulty = "NORMAL"; break;
                        case 3: difficulty = "HARD"; break;
                        case 4: difficulty = "ANOTHER"; break;
                    }
                    // On stage 5 a white level oscillates: the timer drops by elapsed time and,
                    // once below difficultyBarFlashDelay, adds the delay back and moves the value
                    // by the step. The step's sign gives the direction and flips at 0 and at the
                    // maximum, so the value bounces; a step of 0 leaves it still.
                    if (stageNum == 5)
                    {
                        difficultyBarFlashTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (difficultyBarFlashTimer < difficultyBarFlashDelay)
                        {
                            difficultyBarFlashTimer += difficultyBarFlashDelay;
                            if (difficultyBarWhiteStep < 0)
                            {
                                difficultyBarWhiteValue += difficultyBarWhiteStep;
                                if (difficultyBarWhiteValue < 0)
                                {
                                    difficultyBarWhiteValue = 0;
                                    difficultyBarWhiteStep *= -1;
                                }
                            }
                            else if (difficultyBarWhiteStep > 0)
                            {
                                difficultyBarWhiteValue += difficultyBarWhiteStep;
                                if (difficultyBarWhiteValue > difficultyBarWhiteValueMax)
                                {
                                    difficultyBarWhiteValue = difficultyBarWhiteValueMax;
                                    difficultyBarWhiteStep *= -1;
                                }
                            }
                        }
                    }

                    // Left and right pick a stage from 1 to 5 and up and down pick a difficulty,
                    // none of them wrapping. The four directions and X form one else-if chain, so
                    // at most one of them acts per frame, with right checked first.
                    if ((gamePadState.DPad.Right == ButtonState.Pressed ||
                        gamePadState.ThumbSticks.Left.X > 0.5f) &&
                        prevGamePadState.IsButtonUp(Buttons.DPadRight) &&
                        prevGamePadState.ThumbSticks.Left.X < 0.5f)
                    {
                        if (stageNum < 5)
                        {
                            stageNum++;
                        }
                    }
                    else if ((gamePadState.DPad.Left == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.X < -0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadLeft) &&
                             prevGamePadState.ThumbSticks.Left.X > -0.5f)
                    {
                        if (stageNum > 1)
                        {
                            stageNum--;
                        }
                    }
                    else if ((gamePadState.DPad.Up == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.Y > 0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadUp) &&
                             prevGamePadState.ThumbSticks.Left.Y < 0.5f)
                    {
                        // Up lowers difficultyNum toward 1 (easier), while down raises it.
                        if (difficultyNum > 1)
                        {
                            difficultyNum--;
                        }
                    }
                    else if ((gamePadState.DPad.Down == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.Y < -0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadDown) &&
                             prevGamePadState.ThumbSticks.Left.Y > -0.5f)
                    {
                        // Down moves freely from 1 to 3, but going from 3 to 4 needs
                        // anotherModeUnlocked; at 4 it stops.
                        if (difficultyNum < 3 || (difficultyNum == 3 && anotherModeUnlocked))
                        {
                            difficultyNum++;
                        }
                    }
                    else if (gamePadState.Buttons.X == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.X))
                    {
                        if (Guide.IsTrialMode)
                        {
                            if (Gamer.SignedInGamers[playerNum] != null && Gamer.SignedInGamers[playerNum].Privileges.AllowPurchaseContent)
                            {
                                Guide.ShowMarketplace(playerNum);
                            }
                            else
                            {
                                prevGameState = currentGameState;
                                currentGameState = GameState.NeedPrivileges;
                            }
                        }
                    }
                    if ((gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A)) ||
                       (gamePadState.Buttons.Start == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Start)))
                    {
                        // A start is refused when stage 5 is still locked for this mode
                        // (stage5UnlockStatus is indexed by modeNum minus 1) or when trial mode
                        // reaches stage 3 or later; the empty branch makes A do nothing in those
                        // cases.
                        if ((stageNum == 5 && !stage5UnlockStatus[modeNum-1]) || (stageNum >= 3 && Guide.IsTrialMode))
                        {
                            // Do nothing
                        }
                        else
                        {
                            if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                            {
                                // Presence follows the chosen difficulty; a difficultyNum outside
                                // 1 to 4 shows the single-player mode.
                                switch (difficultyNum)
                                {
                                    case 1: Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.DifficultyEasy; break;
                                    case 2: Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.DifficultyMedium; break;
                                    case 3: Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.DifficultyHard; break;
                                    case 4: Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.DifficultyExtreme; break;
                                    default: Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.SinglePlayer; break;
                                }
                            }
                            // Convert 0-1 range of sfx volume setting to -96 to 6 range of cue variable
                            switch ((int)(sfxVolume * 10))
                            {
                                // Step 0 has its own case at -96, so a volume of 0 silences the
                                // effects instead of falling to the default of 0. A setting of
                                // 0.6, for example, gives step 6 and -10.
                                case 10: sfxCueVol = 6f; break;
                                case 9: sfxCueVol = 3f; break;
                                case 8: sfxCueVol = 0f; break;
                                case 7: sfxCueVol = -5f; break;
                                case 6: sfxCueVol = -10f; break;
                                case 5: sfxCueVol = -16f; break;
                                case 4: sfxCueVol = -21f; break;
                                case 3: sfxCueVol = -26f; break;
                                case 2: sfxCueVol = -31f; break;
                                case 1: sfxCueVol = -36f; break;
                                case 0: sfxCueVol = -96f; break;
                                default: sfxCueVol = 0f; break;
                            }
                            // The move and swap cues get the volume before play starts; the game
                            // loop gives the replacement cue it fetches after each play the same
                            // value.
                            moveCue.SetVariable("Volume", sfxCueVol);
                            swapCue.SetVariable("Volume", sfxCueVol);

                            // Note Format: beat, timer, location
                            switch (stageNum)
                            {
                                case 1:  // Hip-Hop
                                {
                                    // Each stage case sets the same group of values: title text,
                                    // track, BPM, background, a MediaPlayer volume scale,
                                    // difficulty tuning, the timer and a note chart. The title
                                    // text is what the in-game scroller measures and moves.
                                    songdata.songInfo = "HIP-HOP / Kestrel Vane - The Theme (Instrumental)";
                                    trackbgm = Content.Load<Song>(@"Audio\bgm\hiphop");
                                    songdata.BPM = 96;
                                    songdata.backgroundImage = Content.Load<Texture2D>(@"images\backgrounds\hiphop_background");

                                    // The per-track factor scales the player's setting: with
                                    // bgmVolume at 0.5 this track plays at 0.17.
                                    MediaPlayer.Volume = 0.34f * bgmVolume;

                                    // The four difficulties tighten together: for this stage drain
                                    // per beat climbs 0.4, 0.6, 0.8, 1.0 while the hand limit
                                    // falls 4, 3, 2, 2. blocksLeft is the count that Block mode
                                    // must bring to zero, and blocksInHandLimit is the held-block
                                    // count at which Rhythm mode starts draining life.
                                    switch (difficultyNum)
                                    {
                                        case 1: // Easy
                                            blocksLeft = 100;
                                            songdata.lifeDrainPerBeat = 0.4f;
                                            songdata.lifeBoostPerBlock = 1.75f;
                                            songdata.lifeDrainPerBadChain = 5;
                                            songdata.lifeDrainForTooManyBlocksInHand = 3;
                                            blocksInHandLimit = 4;
                                            break;
                                        case 2: // Normal
                                            blocksLeft = 175;
                                            songdata.lifeDrainPerBeat = 0.6f;
                                            songdata.lifeBoostPerBlock = 1.6f;
                                            songdata.lifeDrainPerBadChain = 5;
                                            songdata.lifeDrainForTooManyBlocksInHand = 5;
                                            blocksInHandLimit = 3;
                                            break;
                                        case 3: // Hard
                                            blocksLeft = 225;
                                            songdata.lifeDrainPerBeat = 0.8f;
                                            songdata.lifeBoostPerBlock = 1.5f;
                                            songdata.lifeDrainPerBadChain = 10;
                                            songdata.lifeDrainForTooManyBlocksInHand = 10;
                                            blocksInHandLimit = 2;
                                            break;
                                        case 4: // Another
                                            blocksLeft = 300;
                                            songdata.lifeDrainPerBeat = 1.0f;
                                            songdata.lifeBoostPerBlock = 1.5f;
                                            songdata.lifeDrainPerBadChain = 15;
                                            songdata.lifeDrainForTooManyBlocksInHand = 15;
                                            blocksInHandLimit = 2;
                                            break;
                                    }
                                    // Practice and Rhythm count down from the track length, 3:45
                                    // here, and end at zero; Block counts up from zero and ends
                                    // when blocksLeft runs out, so totalTime is set only for the
                                    // timed modes.
                                    if (modeNum == 1 || modeNum == 3) // Practice, Rhythm
                                    {
                                        totalTime = new TimeSpan(0, 3, 45);
                                        time = new TimeSpan(0, 3, 45);
                                    }
                                    else // Block
                                    {
                                        time = TimeSpan.Zero;
                                    }

                                    // The array size must equal the number of entries. The last
                                    // entry's beat of 999 lies far beyond the others, so the spawn
                                    // check stops at it and currentNote does not pass the end of
                                    // the array while currentBeat stays below 999.
                                    songdata.notes = new Note[37];
                                    songdata.notes[0] = new Note(16, 16);
                                    songdata.notes[1] = new Note(32, 16);
                                    songdata.notes[2] = new Note(48, 16);
                                    songdata.notes[3] = new Note(64, 16);
                                    songdata.notes[4] = new Note(80, 16);
                                    songdata.notes[5] = new Note(81, 15);
                                    songdata.notes[6] = new Note(96, 16);
                                    songdata.notes[7] = new Note(112, 16);
                                    songdata.notes[8] = new Note(113, 15);
                                    songdata.notes[9] = new Note(128, 16);
                                    songdata.notes[10] = new Note(144, 16);
                                    // Beat plus timer is 192 for entries 11 to 14 (160+32, 162+30,
                                    // 164+28, 166+26), so these four blocks appear two beats apart
                                    // yet share one end beat; the charts use this pairing in
                                    // several places.
                                    songdata.notes[11] = new Note(160, 32, new Point(1, 1));
                                    songdata.notes[12] = new Note(162, 30, new Point(8, 1));
                                    songdata.notes[13] = new Note(164, 28, new Point(8, 6));
                                    songdata.notes[14] = new Note(166, 26, new Point(1, 6));
                                    songdata.notes[15] = new Note(192, 16);
                                    // Entries with a Point are spawned at that grid spot; the
                                    // charts keep X between 0 and 9 and Y between 0 and 7. Entries
                                    // without one go to the overload that takes only the timer.
                                    songdata.notes[16] = new Note(208, 16, new Point(0, 2));
                                    songdata.notes[17] = new Note(209, 15, new Point(2, 7));
                                    songdata.notes[18] = new Note(210, 14, new Point(9, 5));
                                    songdata.notes[19] = new Note(211, 13, new Point(7, 0));
                                    songdata.notes[20] = new Note(224, 16);
                                    songdata.notes[21] = new Note(240, 16, new Point(2, 2));
                                    songdata.notes[22] = new Note(242, 14, new Point(7, 2));
                                    songdata.notes[23] = new Note(244, 12, new Point(7, 5));
                                    songdata.notes[24] = new Note(246, 10, new Point(2, 5));
                                    songdata.notes[25] = new Note(256, 16);
                                    songdata.notes[26] = new Note(272, 16);
                                    songdata.notes[27] = new Note(280, 8);
                                    songdata.notes[28] = new Note(288, 16);
                                    songdata.notes[29] = new Note(304, 16);
                                    songdata.notes[30] = new Note(320, 32, new Point(0, 0));
                                    songdata.notes[31] = new Note(324, 28, new Point(9, 0));
                                    songdata.notes[32] = new Note(328, 24, new Point(9, 7));
                                    songdata.notes[33] = new Note(332, 20, new Point(0, 7));
                                    songdata.notes[34] = new Note(336, 16, new Point(3, 2));
                                    songdata.notes[35] = new Note(340, 12, new Point(6, 5));
                                    songdata.notes[36] = new Note(999, 999);
                                }
                                break;
                                case 2: // Breakbeat
                                {
                                    // This case uses the breakbeat background with the minimal
                                    // techno track; both pairs match what the jukebox loads for
                                    // its second entry.
                                    songdata.songInfo = "MINIMAL TECHNO / Rowan Tide - Tsuyu Fresh";
                                    trackbgm = Content.Load<Song>(@"Audio\bgm\minimaltechno");
                                    songdata.BPM = 132;
                                    songdata.backgroundImage = Content.Load<Texture2D>(@"images\backgrounds\breakbeat_background");

                                    MediaPlayer.Volume = 0.4f * bgmVolume;
                                    switch (difficultyNum)
                                    {
                                        case 1: // Easy
                                            blocksLeft = 100;
                                            songdata.lifeDrainPerBeat = 0.4f;
                                            songdata.lifeBoostPerBlock = 1.6f;
                                            songdata.lifeDrainPerBadChain = 5;
                                            songdata.lifeDrainForTooManyBlocksInHand = 3;
                                            blocksInHandLimit = 4;
                                            break;
                                        case 2: // Normal
                                            blocksLeft = 175;
                                            songdata.lifeDrainPerBeat = 0.575f;
                                            songdata.lifeBoostPerBlock = 1.5f;
                                            songdata.lifeDrainPerBadChain = 10;
                                            songdata.lifeDrainForTooManyBlocksInHand = 5;
                                            blocksInHandLimit = 3;
                                            break;
                                        case 3: // Hard
                                            blocksLeft = 225;
                                            songdata.lifeDrainPerBeat = 0.65f;
                                            songdata.lifeBoostPerBlock = 1.5f;
                                            songdata.lifeDrainPerBadChain = 12.5f;
                                            songdata.lifeDrainForTooManyBlocksInHand = 10;
                                            blocksInHandLimit = 2;
                                            break;
                                        case 4: // Another
                                            blocksLeft = 300;
                                            songdata.lifeDrainPerBeat = 0.8f;
                                            songdata.lifeBoostPerBlock = 1.4f;
                                            songdata.lifeDrainPerBadChain = 15;
                                            songdata.lifeDrainForTooManyBlocksInHand = 15;
                                            blocksInHandLimit = 2;
                                            break;
                                    }
                                    if (modeNum == 1 || modeNum == 3) // Practice, Rhythm
                                    {
                                        totalTime = new TimeSpan(0, 3, 21);
                                        time = new TimeSpan(0, 3, 21);
                                    }
                                    else // Block
                                    {
                                        time = TimeSpan.Zero;
                                    }

                                    songdata.notes = new Note[37];
                                    songdata.notes[0] = new Note(16, 32);
                                    songdata.notes[1] = new Note(32, 16);
                                    songdata.notes[2] = new Note(48, 16);
                                    songdata.notes[3] = new Note(49, 16);
                                    songdata.notes[4] = new Note(64, 17);
                                    songdata.notes[5] = new Note(80, 17);
                                    songdata.notes[6] = new Note(96, 17);
                                    songdata.notes[7] = new Note(112, 16);
                                    // Beats and timers may be fractional: 128 plus 23.75 ends at
                                    // 151.75, and a fractional beat is reached at the first
                                    // quarter-beat crossing at or after it.
                                    songdata.notes[8] = new Note(128, 23.75f, new Point(0, 1));
                                    songdata.notes[9] = new Note(132, 23.75f, new Point(0, 7));
                                    songdata.notes[10] = new Note(136, 23.75f, new Point(9, 0));
                                    songdata.notes[11] = new Note(140, 23.75f, new Point(9, 6));
                                    // Block 12 spawns at beat 164 with a 19.75-beat timer, which
                                    // puts its end beat at 183.75.
                                    songdata.notes[12] = new Note(164, 19.75f, new Point(5, 3));
                                    songdata.notes[13] = new Note(176, 27.75f, new Point(0, 0));
                                    songdata.notes[14] = new Note(180, 27.75f, new Point(8, 0));
                                    songdata.notes[15] = new Note(184, 27.75f, new Point(1, 7));
                                    songdata.notes[16] = new Note(188, 27.75f, new Point(9, 7));
                                    songdata.notes[17] = new Note(216, 16, new Point(4, 4));
                                    songdata.notes[18] = new Note(232, 16);
                                    songdata.notes[19] = new Note(248, 16);
                                    songdata.notes[20] = new Note(249, 15);
                                    songdata.notes[21] = new Note(250, 14);
                                    songdata.notes[22] = new Note(264, 8);
                                    songdata.notes[23] = new Note(272, 16);
                                    songdata.notes[24] = new Note(288, 16);
                                    songdata.notes[25] = new Note(304, 16);
                                    songdata.notes[26] = new Note(320, 16);
                                    songdata.notes[27] = new Note(336, 17);
                                    songdata.notes[28] = new Note(352, 16);
                                    songdata.notes[29] = new Note(353, 16);
                                    songdata.notes[30] = new Note(368, 17);
                                    songdata.notes[31] = new Note(384, 17);
                                    songdata.notes[32] = new Note(400, 17);
                                    songdata.notes[33] = new Note(416, 15.5f);
                                    songdata.notes[34] = new Note(417, 14.5f);
                                    songdata.notes[35] = new Note(418, 13.5f);
                                    songdata.notes[36] = new Note(999, 999);
                                }
                                break;
                                case 3:  // Chiptune
                                {
                                    songdata.songInfo = "CHIPTUNE / Elliot Marsh - 4:51 PM";
                                    trackbgm = Content.Load<Song>(@"Audio\bgm\chiptune");
                                    songdata.BPM = 110;
                                    songdata.backgroundImage = Content.Load<Texture2D>(@"images\backgrounds\chiptune_background");

                                    MediaPlayer.Volume = 0.4f * bgmVolume;
                                    switch (difficultyNum)
                                    {
                                        case 1: // Easy
                                            blocksLeft = 125;
                                            songdata.lifeDrainPerBeat = 0.75f;
                                            songdata.lifeBoostPerBlock = 1.8f;
                                            songdata.lifeDrainPerBadChain = 5;
                                            songdata.lifeDrainForTooManyBlocksInHand = 3;
                                            blocksInHandLimit = 4;
                                            break;
                                        case 2: // Normal
                                            blocksLeft = 200;
                                            songdata.lifeDrainPerBeat = 0.85f;
                                            songdata.lifeBoostPerBlock = 1.6f;
                                            songdata.lifeDrainPerBadChain = 5;
                                            songdata.lifeDrainForTooManyBlocksInHand = 5;
                                            blocksInHandLimit = 3;
                                            break;
                                        case 3: // Hard
                                            blocksLeft = 250;
                                            songdata.lifeDrainPerBeat = 0.95f;
                                            songdata.lifeBoostPerBlock = 1.3f;
                                            songdata.lifeDrainPerBadChain = 5;
                                            songdata.lifeDrainForTooManyBlocksInHand = 10;
                                            blocksInHandLimit = 2;
                                            break;
                                        case 4: // Another
                                            blocksLeft = 300;
                                            songdata.lifeDrainPerBeat = 1.05f;
                                            songdata.lifeBoostPerBlock = 1.2f;
                                            songdata.lifeDrainPerBadChain = 10;
                                            songdata.lifeDrainForTooManyBlocksInHand = 15;
                                            blocksInHandLimit = 2;
                                            break;
                                    }
                                    if (modeNum == 1 || modeNum == 3) // Practice, Rhythm
                                    {
                                        totalTime = new TimeSpan(0, 3, 16);
                                        time = new TimeSpan(0, 3, 16);
                                    }
                                    else // Block
                                    {
                                        time = TimeSpan.Zero;
                                    }

                                    // The chiptune chart has 46 slots, so its closing 999 entry
                                    // sits at index 45.
                                    songdata.notes = new Note[46];
                                    songdata.notes[0] = new Note(16, 16);
                                    songdata.notes[1] = new Note(32, 16);
                                    songdata.notes[2] = new Note(40, 16);
                                    songdata.notes[3] = new Note(52, 16);
                                    songdata.notes[4] = new Note(68, 16);
                                    songdata.notes[5] = new Note(72, 12);
                                    songdata.notes[6] = new Note(84, 16);
                                    songdata.notes[7] = new Note(100, 16);
                                    songdata.notes[8] = new Note(116, 16);
                                    songdata.notes[9] = new Note(132, 16);
                                    songdata.notes[10] = new Note(136, 12);
                                    songdata.notes[11] = new Note(148, 16);
                                    songdata.notes[12] = new Note(164, 16);
                                    songdata.notes[13] = new Note(165, 15);
                                    songdata.notes[14] = new Note(180, 16);
                                    songdata.notes[15] = new Note(196, 16, new Point(7, 1));
                                    songdata.notes[16] = new Note(197, 15, new Point(2, 3));
                                    songdata.notes[17] = new Note(198, 14, new Point(7, 4));
                                    songdata.notes[18] = new Note(199, 13, new Point(2, 6));
                                    // Entries 19 and 20 start half a beat apart but both end at
                                    // beat 228 (213.25 plus 14.75, 213.75 plus 14.25).
                                    songdata.notes[19] = new Note(213.25f, 14.75f);
                                    songdata.notes[20] = new Note(213.75f, 14.25f);
                                    // Entries 21 to 24 each start one beat later with one beat
                                    // less on the timer, so all four end at beat 236; entries 25
                                    // to 28 repeat this pattern ending at 244.
                                    songdata.notes[21] = new Note(228, 8, new Point(1, 1));
                                    songdata.notes[22] = new Note(229, 7, new Point(3, 1));
                                    songdata.notes[23] = new Note(230, 6, new Point(5, 1));
                                    songdata.notes[24] = new Note(231, 5, new Point(7, 1));
                                    songdata.notes[25] = new Note(236, 8, new Point(8, 6));
                                    songdata.notes[26] = new Note(237, 7, new Point(6, 6));
                                    songdata.notes[27] = new Note(238, 6, new Point(4, 6));
                                    songdata.notes[28] = new Note(239, 5, new Point(2, 6));
                                    songdata.notes[29] = new Note(246, 8, new Point(8, 0));
                                    songdata.notes[30] = new Note(248, 8, new Point(8, 2));
                                    songdata.notes[31] = new Note(250, 8, new Point(8, 4));
                                    songdata.notes[32] = new Note(252, 8, new Point(8, 6));
                                    songdata.notes[33] = new Note(260, 12, new Point(1, 7));
                                    songdata.notes[34] = new Note(262, 10, new Point(1, 5));
                                    songdata.notes[35] = new Note(264, 8, new Point(1, 3));
                                    songdata.notes[36] = new Note(266, 6, new Point(1, 1));
                                    songdata.notes[37] = new Note(268, 12, new Point(8, 0));
                                    songdata.notes[38] = new Note(270, 10, new Point(6, 7));
                                    songdata.notes[39] = new Note(280, 16);
                                    songdata.notes[40] = new Note(296, 16);
                                    songdata.notes[41] = new Note(312, 16);
                                    songdata.notes[42] = new Note(328, 16);
                                    songdata.notes[43] = new Note(333, 16, new Point(0, 0));
                                    songdata.notes[44] = new Note(337, 12, new Point(9, 7));
                                    songdata.notes[45] = new Note(999, 999);
                                }
                                break;
                                case 4:  // Trance
                                {
                                    songdata.songInfo = "TRANCE / Nova Quill - Kinetic Dream";
                                    trackbgm = Content.Load<Song>(@"Audio\bgm\trance");
                                    songdata.BPM = 150;
                                    songdata.backgroundImage = Content.Load<Texture2D>(@"images\backgrounds\trance_background");

                                    MediaPlayer.Volume = 0.4f * bgmVolume;
                                    switch (difficultyNum)
                                    {
                                        case 1: // Easy
                                            blocksLeft = 150;
                                            songdata.lifeDrainPerBeat = 0.5f;
                                            songdata.lifeBoostPerBlock = 1.5f;
                                            songdata.lifeDrainPerBadChain = 5;
                                            songdata.lifeDrainForTooManyBlocksInHand = 3;
                                            blocksInHandLimit = 4;
                                            break;
                                        case 2: // Normal
                                            blocksLeft = 225;
                                            songdata.lifeDrainPerBeat = 0.75f;
                                            songdata.lifeBoostPerBlock = 1.5f;
                                            songdata.lifeDrainPerBadChain = 5;
                                            songdata.lifeDrainForTooManyBlocksInHand = 5;
                                            blocksInHandLimit = 3;
                                            break;
                                        case 3: // Hard
                                            blocksLeft = 275;
                                            songdata.lifeDrainPerBeat = 1f;
                                            songdata.lifeBoostPerBlock = 1.5f;
                                            songdata.lifeDrainPerBadChain = 10;
                                            songdata.lifeDrainForTooManyBlocksInHand = 10;
                                            blocksInHandLimit = 2;
                                            break;
                                        case 4: // Another
                                            blocksLeft = 350;
                                            songdata.lifeDrainPerBeat = 1.15f;
                                            songdata.lifeBoostPerBlock = 1.4f;
                                            songdata.lifeDrainPerBadChain = 15;
                                            songdata.lifeDrainForTooManyBlocksInHand = 15;
                                            blocksInHandLimit = 2;
                                            break;
                                    }
                                    if (modeNum == 1 || modeNum == 3) // Practice, Rhythm
                                    {
                                        totalTime = new TimeSpan(0, 3, 33);
                                        time = new TimeSpan(0, 3, 33);
                                    }
                                    else // Block
                                    {
                                        time = TimeSpan.Zero;
                                    }

                                    // The trance chart has 65 slots, the closing entry being index
                                    // 64.
                                    songdata.notes = new Note[65];
                                    songdata.notes[0] = new Note(16, 24);
                                    songdata.notes[1] = new Note(39, 16);
                                    songdata.notes[2] = new Note(40, 16);
                                    songdata.notes[3] = new Note(55, 16);
                                    songdata.notes[4] = new Note(56, 16);
                                    songdata.notes[5] = new Note(71, 16);
                                    songdata.notes[6] = new Note(72, 16);
                                    songdata.notes[7] = new Note(88, 16);
                                    songdata.notes[8] = new Note(103, 16);
                                    songdata.notes[9] = new Note(104, 16);
                                    songdata.notes[10] = new Note(119, 16);
                                    songdata.notes[11] = new Note(120, 16);
                                    songdata.notes[12] = new Note(135, 16);
                                    songdata.notes[13] = new Note(136, 16);
                                    songdata.notes[14] = new Note(152, 16);
                                    songdata.notes[15] = new Note(168, 16);
                                    songdata.notes[16] = new Note(184, 16);
                                    // Entries 17 to 20 start eight beats apart with timers 32, 24,
                                    // 16 and 8, so all end at beat 232; entries 21 to 24 do the
                                    // same ending at 264.
                                    songdata.notes[17] = new Note(200, 32, new Point(3, 0));
                                    songdata.notes[18] = new Note(208, 24, new Point(0, 4));
                                    songdata.notes[19] = new Note(216, 16, new Point(6, 7));
                                    songdata.notes[20] = new Note(224, 8, new Point(9, 3));
                                    songdata.notes[21] = new Note(232, 32, new Point(0, 1));
                                    songdata.notes[22] = new Note(240, 24, new Point(9, 1));
                                    songdata.notes[23] = new Note(248, 16, new Point(9, 6));
                                    songdata.notes[24] = new Note(256, 8, new Point(0, 6));
                                    songdata.notes[25] = new Note(264, 15.5f);
                                    songdata.notes[26] = new Note(280, 15.5f);
                                    songdata.notes[27] = new Note(296, 15.5f);
                                    songdata.notes[28] = new Note(312, 15.5f);
                                    songdata.notes[29] = new Note(327, 16);
                                    songdata.notes[30] = new Note(328, 16);
                                    songdata.notes[31] = new Note(335, 16);
                                    songdata.notes[32] = new Note(336, 16);
                                    songdata.notes[33] = new Note(343, 16);
                                    songdata.notes[34] = new Note(344, 16);
                                    songdata.notes[35] = new Note(359, 16);
                                    songdata.notes[36] = new Note(360, 16);
                                    songdata.notes[37] = new Note(375, 16);
                                    songdata.notes[38] = new Note(376, 16);
                                    songdata.notes[39] = new Note(392, 32, new Point(0, 0));
                                    songdata.notes[40] = new Note(400, 24, new Point(0, 7));
                                    songdata.notes[41] = new Note(408, 16, new Point(9, 7));
                                    songdata.notes[42] = new Note(416, 8, new Point(9, 0));
                                    songdata.notes[43] = new Note(423, 16);
                                    songdata.notes[44] = new Note(424, 16);
                                    songdata.notes[45] = new Note(425, 16);
                                    songdata.notes[46] = new Note(439, 16);
                                    songdata.notes[47] = new Note(440, 16);
                                    songdata.notes[48] = new Note(441, 16);
                                    songdata.notes[49] = new Note(455, 16);
                                    // Notes at 455, 455.5, 456 and 456.5 are half a beat apart, so
                                    // each is due at its own quarter-beat crossing and they spawn
                                    // one after another.
                                    songdata.notes[50] = new Note(455.5f, 16);
                                    songdata.notes[51] = new Note(456, 16);
                                    songdata.notes[52] = new Note(456.5f, 16);
                                    songdata.notes[53] = new Note(472, 8);
                                    songdata.notes[54] = new Note(480, 8);
                                    songdata.notes[55] = new Note(487, 8);
                                    songdata.notes[56] = new Note(488, 8);
                                    songdata.notes[57] = new Note(495, 8);
                                    songdata.notes[58] = new Note(496, 8);
                                    songdata.notes[59] = new Note(504, 16, new Point(4, 0));
                                    songdata.notes[60] = new Note(505, 15, new Point(0, 3));
                                    songdata.notes[61] = new Note(506, 14, new Point(2, 7));
                                    songdata.notes[62] = new Note(507, 13, new Point(6, 7));
                                    songdata.notes[63] = new Note(508, 12, new Point(8, 3));
                                    songdata.notes[64] = new Note(999, 999);
                                }
                                break;
                                case 5: // Hardcore
                                {
                                    songdata.songInfo = "HARDCORE / Brisk Ember - Save the Earth (Unknown Remix)";
                                    trackbgm = Content.Load<Song>(@"Audio\bgm\hardcore");
                                    songdata.BPM = 180;
                                    songdata.backgroundImage = Content.Load<Texture2D>(@"images\backgrounds\hardcore_background");
                                    MediaPlayer.Volume = 0.34f * bgmVolume;
                                    switch (difficultyNum)
                                    {
                                        case 1: // Easy
                                            blocksLeft = 200;
                                            songdata.lifeDrainPerBeat = 0.4f;
                                            songdata.lifeBoostPerBlock = 1.4f;
                                            songdata.lifeDrainPerBadChain = 5;
                                            songdata.lifeDrainForTooManyBlocksInHand = 3;
                                            blocksInHandLimit = 4;
                                            break;
                                        case 2: // Normal
                                            blocksLeft = 250;
                                            songdata.lifeDrainPerBeat = 0.5f;
                                            songdata.lifeBoostPerBlock = 1.3f;
                                            songdata.lifeDrainPerBadChain = 5;
                                            songdata.lifeDrainForTooManyBlocksInHand = 5;
                                            blocksInHandLimit = 3;
                                            break;
                                        case 3: // Hard
                                            blocksLeft = 300;
                                            songdata.lifeDrainPerBeat = 0.6f;
                                            songdata.lifeBoostPerBlock = 1.25f;
                                            songdata.lifeDrainPerBadChain = 10;
                                            songdata.lifeDrainForTooManyBlocksInHand = 10;
                                            blocksInHandLimit = 2;
                                            break;
                                        case 4: // Another
                                            blocksLeft = 375;
                                            songdata.lifeDrainPerBeat = 0.7f;
                                            songdata.lifeBoostPerBlock = 1.15f;
                                            songdata.lifeDrainPerBadChain = 15;
                                            songdata.lifeDrainForTooManyBlocksInHand = 15;
                                            blocksInHandLimit = 2;
                                            break;
                                    }
                                    if (modeNum == 1 || modeNum == 3) // Practice, Rhythm
                                    {
                                        totalTime = new TimeSpan(0, 3, 15);
                                        time = new TimeSpan(0, 3, 15);
                                    }
                                    else // Block
                                    {
                                        time = TimeSpan.Zero;
                                    }

                                    // The hardcore chart holds 98 entries with its closing entry
                                    // at index 97.
                                    songdata.notes = new Note[98];
                                    songdata.notes[0] = new Note(16, 16);
                                    songdata.notes[1] = new Note(32, 16);
                                    songdata.notes[2] = new Note(48, 16);
                                    songdata.notes[3] = new Note(64, 16);
                                    songdata.notes[4] = new Note(65, 15);
                                    songdata.notes[5] = new Note(80, 16);
                                    songdata.notes[6] = new Note(81, 15);
                                    songdata.notes[7] = new Note(96, 16);
                                    songdata.notes[8] = new Note(97, 15);
                                    songdata.notes[9] = new Note(112, 16);
                                    songdata.notes[10] = new Note(113, 15);
                                    songdata.notes[11] = new Note(128, 16);
                                    songdata.notes[12] = new Note(129, 15);
                                    songdata.notes[13] = new Note(144, 16);
                                    songdata.notes[14] = new Note(145, 15);
                                    songdata.notes[15] = new Note(160, 16);
                                    // Groups such as 160/16, 162/14, 164/12 and 166/10 end
                                    // together at beat 176; the pattern repeats every 16 beats
                                    // through this section.
                                    songdata.notes[16] = new Note(162, 14);
                                    songdata.notes[17] = new Note(164, 12);
                                    songdata.notes[18] = new Note(166, 10);
                                    songdata.notes[19] = new Note(176, 16);
                                    songdata.notes[20] = new Note(178, 14);
                                    songdata.notes[21] = new Note(180, 12);
                                    songdata.notes[22] = new Note(182, 10);
                                    songdata.notes[23] = new Note(192, 16);
                                    songdata.notes[24] = new Note(194, 14);
                                    songdata.notes[25] = new Note(196, 12);
                                    songdata.notes[26] = new Note(198, 10);
                                    songdata.notes[27] = new Note(208, 16);
                                    songdata.notes[28] = new Note(210, 14);
                                    songdata.notes[29] = new Note(212, 12);
                                    songdata.notes[30] = new Note(214, 10);
                                    songdata.notes[31] = new Note(224, 16, new Point(8, 0));
                                    songdata.notes[32] = new Note(226, 14, new Point(9, 2));
                                    songdata.notes[33] = new Note(228, 12, new Point(8, 4));
                                    songdata.notes[34] = new Note(230, 10, new Point(9, 6));
                                    songdata.notes[35] = new Note(240, 16, new Point(1, 1));
                                    songdata.notes[36] = new Note(242, 14, new Point(2, 3));
                                    songdata.notes[37] = new Note(244, 12, new Point(1, 5));
                                    songdata.notes[38] = new Note(246, 10, new Point(2, 7));
                                    songdata.notes[39] = new Note(256, 16);
                                    songdata.notes[40] = new Note(264, 8);
                                    songdata.notes[41] = new Note(268, 4);
                                    songdata.notes[42] = new Note(272, 16);
                                    songdata.notes[43] = new Note(288, 16);
                                    songdata.notes[44] = new Note(304, 16);
                                    songdata.notes[45] = new Note(312, 8);
                                    songdata.notes[46] = new Note(320, 16);
                                    songdata.notes[47] = new Note(328, 8);
                                    songdata.notes[48] = new Note(336, 16);
                                    songdata.notes[49] = new Note(344, 8);
                                    songdata.notes[50] = new Note(352, 16);
                                    songdata.notes[51] = new Note(354, 14);
                                    songdata.notes[52] = new Note(356, 12);
                                    songdata.notes[53] = new Note(358, 10);
                                    songdata.notes[54] = new Note(368, 16);
                                    songdata.notes[55] = new Note(370, 14);
                                    songdata.notes[56] = new Note(372, 12);
                                    songdata.notes[57] = new Note(374, 10);
                                    songdata.notes[58] = new Note(384, 16);
                                    songdata.notes[59] = new Note(386, 14);
                                    songdata.notes[60] = new Note(388, 12);
                                    songdata.notes[61] = new Note(390, 10);
                                    songdata.notes[62] = new Note(400, 16);
                                    songdata.notes[63] = new Note(402, 14);
                                    songdata.notes[64] = new Note(404, 12);
                                    songdata.notes[65] = new Note(406, 10);
                                    songdata.notes[66] = new Note(416, 16);
                                    songdata.notes[67] = new Note(418, 14);
                                    songdata.notes[68] = new Note(420, 12);
                                    songdata.notes[69] = new Note(422, 10);
                                    songdata.notes[70] = new Note(432, 16, new Point(1, 1));
                                    songdata.notes[71] = new Note(434, 14, new Point(3, 0));
                                    songdata.notes[72] = new Note(436, 12, new Point(5, 1));
                                    songdata.notes[73] = new Note(438, 10, new Point(7, 0));
                                    songdata.notes[74] = new Note(448, 16, new Point(8, 6));
                                    songdata.notes[75] = new Note(450, 14, new Point(6, 7));
                                    songdata.notes[76] = new Note(452, 12, new Point(4, 6));
                                    songdata.notes[77] = new Note(454, 10, new Point(2, 7));
                                    songdata.notes[78] = new Note(464, 16);
                                    songdata.notes[79] = new Note(472, 8);
                                    songdata.notes[80] = new Note(476, 4);
                                    songdata.notes[81] = new Note(480, 16);
                                    songdata.notes[82] = new Note(496, 16);
                                    songdata.notes[83] = new Note(512, 16);
                                    songdata.notes[84] = new Note(516, 12);
                                    songdata.notes[85] = new Note(520, 8);
                                    songdata.notes[86] = new Note(528, 16);
                                    songdata.notes[87] = new Note(532, 12);
                                    songdata.notes[88] = new Note(536, 8);
                                    // The final eight entries start two beats apart with timers
                                    // falling by two, so every one of them ends at beat 576.
                                    songdata.notes[89] = new Note(544, 32, new Point(3, 0));
                                    songdata.notes[90] = new Note(546, 30, new Point(6, 0));
                                    songdata.notes[91] = new Note(548, 28, new Point(9, 2));
                                    songdata.notes[92] = new Note(550, 26, new Point(9, 5));
                                    songdata.notes[93] = new Note(552, 24, new Point(6, 7));
                                    songdata.notes[94] = new Note(554, 22, new Point(3, 7));
                                    songdata.notes[95] = new Note(556, 20, new Point(0, 5));
                                    songdata.notes[96] = new Note(558, 18, new Point(0, 2));
                                    songdata.notes[97] = new Note(999, 999);
                                }
                                break;
                            }
                            // Set up BeatBlox and current song data for a new song
                            PreSongInitialization();
                            // The state changes only after PreSongInitialization, so the first
                            // InGame frame sees the prepared song data.
                            currentGameState = GameState.InGame;
                        }
                    }
                    else if ((gamePadState.Buttons.B == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.B)) ||
                              (gamePadState.Buttons.Back == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Back)))
                    {
                        StopCue();
                        blackValue = 0;
                        currentGameState = GameState.ModeSelect;
                    }
                    break;
                case GameState.InGame:
                    // InGame has three phases: fading in at inSongFadeIncrement while the song is
                    // live, the failure fade-out, and normal play; the fade-in branch takes
                    // precedence, so play logic starts only once blackValue reaches 0.
                    if (blackValue > 0 && !failed && !songFinished)
                    {
                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                        if (fadeDelay <= 0)
                        {
                            fadeDelay = 35;
                            blackValue -= inSongFadeIncrement;
                        }
                        if (blackValue <= 0)
                        {
                            blackValue = 0;
                        }
                    }
                    else if (failed)
                    {
                        // After a failure vibration is cleared, the cue is stopped, and fadeHold
                        // (set to 2500 at the moment of failure) counts down on each frame. Then
                        // blackValue rises by fadeIncrement, 6 here, per 35 ms tick: from 0 that
                        // takes 43 ticks, about 1.5 s.
                        GamePad.SetVibration(playerNum, 0f, 0f);
                        if (bgmPlaying)
                        {
                            StopCue();
                        }
                        if (fadeHold > 0)
                        {
                            fadeHold -= gameTime.ElapsedGameTime.Milliseconds;
                        }
                        else
                        {
                            fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                            if (fadeDelay <= 0)
                            {
                                fadeDelay = 35;
                                blackValue += fadeIncrement;
                            }

                            if (blackValue >= 255)
                            {
                                // Stage select is entered with blackValue at 255 so it fades in,
                                // and fadeIncrement is restored to 20 for that fade.
                                blackValue = 255;
                                fadeIncrement = 20;
                                currentGameState = GameState.StageSelect;
                            }
                        }
                    }
                    else
                    {
                        // The first play frame starts the track and zeroes the clock; later frames
                        // read the player's position, so note timing follows the audio rather than
                        // the frame clock, and pausing the track also stops song time.
                        if (firstFrame)
                        {
                            MediaPlayer.Play(trackbgm);
                            songdata.songTimeElapsed = 0;
                            songBeginningTimeStamp = System.DateTime.Now;
                            firstFrame = false;
                        }
                        else
                        {
                            songdata.songTimeElapsed = MediaPlayer.PlayPosition.TotalMilliseconds;
                        }
                        // bgmPlaying is false here after a disconnect or a focus loss; a paused
                        // track is resumed, and a stopped one is restarted from its beginning.
                        if (!bgmPlaying)
                        {
                            if (MediaPlayer.State == MediaState.Paused)
                            {
                                MediaPlayer.Resume();
                                bgmPlaying = true;
                            }
                            else if (MediaPlayer.State == MediaState.Stopped)
                            {
                                MediaPlayer.Play(trackbgm);
                                bgmPlaying = true;
                            }
                        }

                        // Pausing is accepted only after songCountdown has reached 0 or below, so
                        // the lead-in cannot be paused.
                        if (gamePadState.IsButtonDown(Buttons.Start) && prevGamePadState.IsButtonUp(Buttons.Start) && songCountdown <= 0)
                        {
                            MediaPlayer.Pause();
                            pauseMenuNum = 1;
                            currentGameState = GameState.Paused;
                        }
                        // Rumble started on a beat is stopped once rumbleTimeLeft milliseconds
                        // have passed.
                        if (rumbleTimeLeft > 0)
                        {
                            rumbleTimeLeft -= gameTime.ElapsedGameTime.Milliseconds;
                            if (rumbleTimeLeft <= 0)
                            {
                                GamePad.SetVibration(playerNum, 0f, 0f);
                            }
                        }

                        // The hand indicator, set to 4 when Rhythm mode adds a block, shrinks by
                        // blockIndicatorScaleStep every 35 ms; the timer adds 35 back instead of
                        // resetting, keeping the remainder. Any undershoot below 1 is snapped back
                        // to 1.
                        if (blockIndicatorScale > 1)
                        {
                            blockIndicatorScaleTimer -= gameTime.ElapsedGameTime.Milliseconds;
                            if (blockIndicatorScaleTimer <= 0)
                            {
                                blockIndicatorScaleTimer += 35;
                                blockIndicatorScale -= blockIndicatorScaleStep;
                            }
                        }
                        else if (blockIndicatorScale < 1)
                        {
                            blockIndicatorScale = 1;
                        }
                        prevBeatProgress = beatProgress;
                        // songTimeElapsed divided by millisecondsPerBeat is the song position in
                        // beats; beatProgress is that value passed through Wrap with bounds 1 and
                        // 2, and scale is half of it. currentBeat keeps the unwrapped beat count
                        // for the chart.
                        beatProgress = Wrap((float)songdata.songTimeElapsed / songdata.millisecondsPerBeat, 1, 2);
                        scale = beatProgress / 2;
                        currentBeat = (float)(songdata.songTimeElapsed / songdata.millisecondsPerBeat);

                        // A Cue can be played only once, so after playing the move sound a fresh
                        // cue is fetched and given the effects volume for the next move.
                        if (CursorMovement(gameTime))
                        {
                            moveCue.Play();
                            moveCue = soundBank.GetCue("move");
                            moveCue.SetVariable("Volume", sfxCueVol);
                        }
                        // Comparing remainders detects a quarter-beat boundary: going from 1.49 to
                        // 1.51 gives remainders 0.24 and 0.01, so the later one is smaller and a
                        // boundary was crossed. A frame that skips several quarters still counts
                        // as one crossing.
                        if (beatProgress % 0.25 < prevBeatProgress % 0.25)
                        {
                            // currentBeat is raised by a quarter before the chart check, so a note
                            // is spawned at the crossing where the song is within a quarter beat
                            // of it.
                            currentBeat += 0.25f;
                            blockManager.DecrementBeatBlocks(0.25f);
                            // Check if next note block needs to be spawned
                            if (songdata.notes[currentNote].beat <= currentBeat && songdata.notes[currentNote].active)
                            {
                                // An X of -1 sends the note to the overload that takes only a
                                // timer; any other location is passed with the reserved flag set
                                // to true.
                                if (songdata.notes[currentNote].location.X != -1)
                                {
                                    // Spot was reserved for a normal block
                                    while (!blockManager.SpawnBeatBlock(songdata.notes[currentNote].location, songdata.notes[currentNote].timer, true))
                                    {
                                        // Try to spawn block until it succeeds
                                    }
                                }
                                else
                                {
                                    while (!blockManager.SpawnBeatBlock(songdata.notes[currentNote].timer))
                                    {
                                        // Try to spawn block until it succeeds
                                    }
                                }

                                // The note is marked inactive and the index moves on; since this
                                // is an if rather than a loop, a second note due at the same
                                // crossing waits for the next one.
                                songdata.notes[currentNote].active = false;
                                currentNote++;
                            }
                            // Bottom of beat
                            if (beatProgress < prevBeatProgress)
                            {
                                // At the bottom of each beat, if rumble is enabled, the right
                                // motor pulses at full strength for rumbleTimer milliseconds.
                                if (rumble)
                                {
                                    GamePad.SetVibration(playerNum, 0f, 1f);
                                    rumbleTimeLeft = rumbleTimer;
                                }
                                // The countdown falls once per beat while it is -1 or more and
                                // stops at -2; life drain starts only after that. From 0 it goes
                                // to -1 at one beat, -2 at the next, and drains from the third;
                                // swaps open at -1 and pausing at 0.
                                if (songCountdown >= -1)
                                {
                                    songCountdown--;
                                }
                                else
                                {
                                    // Drain is applied once per beat; a life of 0 or less marks
                                    // failure with a slow fade (step 6 after a 2.5 s hold). The
                                    // clamp to 100 is applied only here, on beats after the
                                    // countdown.
                                    life -= songdata.lifeDrainPerBeat;
                                    if (life <= 0)
                                    {
                                        failed = true;
                                        fadeIncrement = 6;
                                        fadeHold = 2500;
                                    }
                                    else if (life > 100)
                                    {
                                        life = 100;
                                    }
                                }

                                if(modeNum == 3)
                                {
                                    // In Rhythm mode a block is added to the hand every 16 beats,
                                    // which at 96 BPM is every 10 seconds. If the hand then
                                    // reaches the limit, life loses
                                    // lifeDrainForTooManyBlocksInHand; with Easy on the first
                                    // stage, adding the fourth block costs 3, and failure is
                                    // detected by the drain check on a later beat.
                                    beatsUntilNextBlock--;
                                    if(beatsUntilNextBlock == 0)
                                    {
                                        beatsUntilNextBlock = 16;
                                        blocksInHand++;
                                        if(blocksInHand >= blocksInHandLimit)
                                        {
                                            life -= songdata.lifeDrainForTooManyBlocksInHand;
                                        }
                                        // Setting the scale to 4 starts the shrinking animation
                                        // handled above.
                                        blockIndicatorScale = 4;
                                    }
                                }
                            }
                        }

                        // Pulse lifebar when nearing failure
                        if (life <= 30 && life > 10)
                        {
                            // Between 10 and 30 life the flash value ramps 0 to 255 and back in 20
                            // ms ticks using lifeBarFlashStep; at 10 or below it uses
                            // lifeBarFlashStepCritical. With a step of 15 a full rise and fall
                            // takes 34 ticks, about 680 ms.
                            lifeBarFlashTimer -= gameTime.ElapsedGameTime.Milliseconds;
                            if (lifeBarFlashTimer <= 0)
                            {
                                lifeBarFlashTimer += 20;
                                if (lifeBarFlashIncreasing)
                                {
                                    lifeBarFlashValue += lifeBarFlashStep;
                                    if (lifeBarFlashValue >= 255)
                                    {
                                        lifeBarFlashValue = 255;
                                        lifeBarFlashIncreasing = false;
                                    }
                                }
                                else
                                {
                                    lifeBarFlashValue -= lifeBarFlashStep;
                                    if (lifeBarFlashValue <= 0)
                                    {
                                        lifeBarFlashValue = 0;
                                        lifeBarFlashIncreasing = true;
                                    }
                                }
                            }
                        }
                        else if (life <= 10)
                        {
                            lifeBarFlashTimer -= gameTime.ElapsedGameTime.Milliseconds;
                            if (lifeBarFlashTimer <= 0)
                            {
                                lifeBarFlashTimer += 20;
                                if (lifeBarFlashIncreasing)
                                {
                                    lifeBarFlashValue += lifeBarFlashStepCritical;
                                    if (lifeBarFlashValue >= 255)
                                    {
                                        lifeBarFlashValue = 255;
                                        lifeBarFlashIncreasing = false;
                                    }
                                }
                                else
                                {
                                    lifeBarFlashValue -= lifeBarFlashStepCritical;
                                    if (lifeBarFlashValue <= 0)
                                    {
                                        lifeBarFlashValue = 0;
                                        lifeBarFlashIncreasing = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Above 30 life the flash is reset so it starts rising from 0 the next
                            // time life drops.
                            lifeBarFlashValue = 0;
                            lifeBarFlashIncreasing = true;
                        }

                        currentTime = System.DateTime.Now;
                        // Timed modes count down while time is positive, so the last frame can
                        // leave it slightly below zero; Block counts up until songFinished stops
                        // it, and that count becomes the Block result.
                        if (modeNum == 1 || modeNum == 3)
                        {
                            if (time > TimeSpan.Zero && !songFinished)
                            {
                                time = time.Subtract(gameTime.ElapsedGameTime);
                            }
                        }
                        else if (modeNum == 2)
                        {
                            if (!songFinished)
                            {
                                time = time.Add(gameTime.ElapsedGameTime);
                            }
                        }
                        // Update scrolling position of song desc string
                        songInfoScrollTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        // The scroll timer adds songInfoScrollSpeed back instead of resetting,
                        // keeping leftover time, and each step moves the text 3 units. The offset
                        // wraps to 0 once it passes 895 plus the measured text width, so the whole
                        // string has left before it restarts.
                        if (songInfoScrollTimer <= songInfoScrollSpeed)
                        {
                            songInfoScrollTimer += songInfoScrollSpeed;
                            songInfoScrollOffset += 3;

                            if (songInfoScrollOffset > (905 - 10) + songInfoScrollFont.MeasureString(songdata.songInfo).X)
                            {
                                songInfoScrollOffset = 0;
                            }
                        }
                        // Swaps and the mode-specific end checks start only once songCountdown
                        // reaches -1.
                        if (songCountdown <= -1)
                        {
                            // As with moves, the swap cue is replaced after each play and given
                            // the effects volume.
                            if (Swap())
                            {
                                swapCue.Play();
                                swapCue = soundBank.GetCue("swap");
                                swapCue.SetVariable("Volume", sfxCueVol);
                            }
                            switch (modeNum)
                            {
                                case 1: // Practice
                                    // When time runs out songFinished is set, which stops the
                                    // clock and the fade-in, and blackValue rises by fadeIncrement
                                    // each 35 ms until it reaches 255 and opens the results.
                                    if (time <= TimeSpan.Zero)
                                    {
                                        if (!songFinished)
                                        {
                                            songFinished = true;
                                        }
                                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                                        if (fadeDelay <= 0)
                                        {
                                            fadeDelay = 35;
                                            blackValue += fadeIncrement;
                                        }
                                        if (blackValue >= 255)
                                        {
                                            blackValue = 255;
                                            fadeIncrement = 20;
                                            currentGameState = GameState.ResultsScreen;
                                        }
                                    }
                                    break;
                                case 2: // Block
                                    // Block mode ends when blocksLeft reaches 0 or below; it is
                                    // clamped to 0 so the count does not go negative while the
                                    // screen fades out.
                                    if (blocksLeft <= 0)
                                    {
                                        if (!songFinished)
                                        {
                                            songFinished = true;
                                        }
                                        blocksLeft = 0;
                                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                                        if (fadeDelay <= 0)
                                        {
                                            fadeDelay = 35;
                                            blackValue += fadeIncrement;
                                        }
                                        if (blackValue >= 255)
                                        {
                                            blackValue = 255;
                                            fadeIncrement = 20;
                                            currentGameState = GameState.ResultsScreen;
                                        }
                                    }
                                    break;
                                case 3: // Rhythm
                                    // Rhythm ends on time like Practice, but play continues during
                                    // the fade, so placements stay possible until the results
                                    // open.
                                    if (time <= TimeSpan.Zero)
                                    {
                                        if (!songFinished)
                                        {
                                            songFinished = true;
                                        }
                                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                                        if (fadeDelay <= 0)
                                        {
                                            fadeDelay = 35;
                                            blackValue += fadeIncrement;
                                        }
                                        if (blackValue >= 255)
                                        {
                                            blackValue = 255;
                                            fadeIncrement = 20;
                                            currentGameState = GameState.ResultsScreen;
                                        }
                                    }
                                    // A fresh right shoulder press places a held block at the
                                    // cursor with a 16-beat timer and the reserved flag false; the
                                    // hand count drops only if the spawn succeeds, so a refused
                                    // spot keeps the block.
                                    if (gamePadState.IsButtonDown(Buttons.RightShoulder) && prevGamePadState.IsButtonUp(Buttons.RightShoulder))
                                    {
                                        if (blocksInHand > 0)
                                        {
                                            if (blockManager.SpawnBeatBlock(cursor.position, 16, false))
                                            {
                                                blocksInHand--;
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                break;
                case GameState.Paused:
                    // Vibration is cleared on each paused frame. The pause menu has items 1 resume
                    // and 2 main menu, plus 3 marketplace in trial; if trial mode ends while the
                    // cursor is on 3, it is moved back to 1.
                    GamePad.SetVibration(playerNum, 0f, 0f);
                    if (!Guide.IsTrialMode && pauseMenuNum > 2)
                    {
                        pauseMenuNum = 1;
                    }
                    if (gamePadState.IsButtonDown(Buttons.B) && prevGamePadState.IsButtonUp(Buttons.B))
                    {
                        // Clearing bgmPaused stops the focus-resume block at the top from resuming
                        // the track a second time.
                        bgmPaused = false;
                        MediaPlayer.Resume();
                        currentGameState = GameState.InGame;
                    }
                    else if ((gamePadState.IsButtonDown(Buttons.A) && prevGamePadState.IsButtonUp(Buttons.A)) ||
                             (gamePadState.IsButtonDown(Buttons.Start) && prevGamePadState.IsButtonUp(Buttons.Start)))
                    {
                            // Item 1 resumes the song where it paused, item 2 stops the cue and
                            // leaves for the main menu with its cursor on the first item, and item
                            // 3 opens the marketplace or the privileges screen.
                            switch (pauseMenuNum)
                            {
                                case 1:
                                    bgmPaused = false;
                                    MediaPlayer.Resume();
                                    currentGameState = GameState.InGame;
                                break;
                                case 2:
                                    StopCue();
                                    menuItemNum = 1;
                                    currentGameState = GameState.MainMenu;
                                break;
                                case 3:
                                    if (Gamer.SignedInGamers[playerNum] != null && Gamer.SignedInGamers[playerNum].Privileges.AllowPurchaseContent)
                                    {
                                        Guide.ShowMarketplace(playerNum);
                                    }
                                    else
                                    {
                                        prevGameState = currentGameState;
                                        currentGameState = GameState.NeedPrivileges;
                                    }
                                    break;
                            }
                    }
                    else if ((gamePadState.DPad.Up == ButtonState.Pressed ||
                            gamePadState.ThumbSticks.Left.Y > 0.5f) &&
                            prevGamePadState.IsButtonUp(Buttons.DPadUp) &&
                            prevGamePadState.ThumbSticks.Left.Y < 0.5f)
                    {
                        // Up wraps from item 1 to the last item, 3 in trial and 2 otherwise. Down
                        // goes 1 to 2, then 2 to 3 in trial or 2 back to 1 in the full game; in
                        // trial, down on item 3 does nothing.
                        if (pauseMenuNum > 1)
                        {
                            pauseMenuNum--;
                        }
                        else
                        {
                            if (Guide.IsTrialMode)
                            {
                                pauseMenuNum = 3;
                            }
                            else
                            {
                                pauseMenuNum = 2;
                            }
                        }
                    }
                    else if ((gamePadState.DPad.Down == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.Y < -0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadDown) &&
                             prevGamePadState.ThumbSticks.Left.Y > -0.5f)
                    {
                        if (pauseMenuNum == 1 || (pauseMenuNum == 2 && Guide.IsTrialMode))
                        {
                            pauseMenuNum++;
                        }
                        else if (pauseMenuNum == 2 && !Guide.IsTrialMode)
                        {
                            pauseMenuNum = 1;
                        }
                    }
                break;
                case GameState.ResultsScreen:
                    // On arrival the MediaPlayer track is stopped, vibration cleared and presence
                    // set to game over; these repeat on each results frame.
                    EnsureMediaPlayerIsStopped();
                    GamePad.SetVibration(playerNum, 0f, 0f);
                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.GameOver;
                    }
                    // saved makes the record update and save run once per results visit, whatever
                    // number of frames the screen stays open.
                    if(!saved)
                    {
                        bool all4stages = true; // Has the player completed all stages for a mode
                        switch (modeNum)
                        {
                            case 1:
                                // Practice and Rhythm keep the highest score; the table is indexed
                                // by stage, mode and difficulty, each minus 1. A new record stores
                                // the profile's gamertag, or "Guest" when there is no profile or
                                // its tag is empty.
                                if (score > scores[stageNum - 1, modeNum - 1, difficultyNum - 1])
                                {
                                    isNewRecord = true;
                                    scores[stageNum - 1, modeNum - 1, difficultyNum - 1] = score;
                                    if (Gamer.SignedInGamers[playerNum] != null && Gamer.SignedInGamers[playerNum].Gamertag != null && Gamer.SignedInGamers[playerNum].Gamertag.Length > 0)
                                    {
                                        highScoreNames[stageNum - 1, modeNum - 1, difficultyNum - 1] = Gamer.SignedInGamers[playerNum].Gamertag;
                                    }
                                    else
                                    {
                                        highScoreNames[stageNum - 1, modeNum - 1, difficultyNum - 1] = "Guest";
                                    }
                                }
                                // Only stages 1 to 4 are checked: in this mode a stage counts as
                                // cleared if any of its four difficulties holds a positive score,
                                // and one stage with all four at 0 or below leaves all4stages
                                // false.
                                all4stages = true;
                                for(int i = 0; i < 4; i++)
                                {
                                    if(scores[i,0,0] <= 0 && scores[i,0,1] <= 0 && 
                                      scores[i,0,2] <= 0 && scores[i,0,3] <= 0)
                                    {
                                        all4stages = false;
                                    }
                                }
                            break;
                            case 2:
                                // Block mode records a time where lower is better; the comparison
                                // uses the seconds rounded up but the stored value is truncated,
                                // so a run of 95.4 s is compared as 96 and saved as 95.
                                if (Math.Ceiling(time.TotalSeconds) < scores[stageNum - 1, modeNum - 1, difficultyNum - 1])
                                {
                                    isNewRecord = true;
                                    scores[stageNum - 1, modeNum - 1, difficultyNum - 1] = (int)time.TotalSeconds;
                                    if (Gamer.SignedInGamers[playerNum] != null && Gamer.SignedInGamers[playerNum].Gamertag != null && Gamer.SignedInGamers[playerNum].Gamertag.Length > 0)
                                    {
                                        highScoreNames[stageNum - 1, modeNum - 1, difficultyNum - 1] = Gamer.SignedInGamers[playerNum].Gamertag;
                                    }
                                    else
                                    {
                                        highScoreNames[stageNum - 1, modeNum - 1, difficultyNum - 1] = "Guest";
                                    }
                                }
                                all4stages = true;
                                for (int i = 0; i < 4; i++)
                                {
                                    // For Block, all4stages becomes false only when some stage has
                                    // all four difficulty entries at 600 seconds (10 minutes) or
                                    // more.
                                    if (scores[i, 1, 0] >= 10 * 60 && scores[i, 1, 1] >= 10 * 60 &&
                                       scores[i, 1, 2] >= 10 * 60 && scores[i, 1, 3] >= 10 * 60)
                                    {
                                        all4stages = false;
                                    }
                                }
                            break;
                            case 3:
                                if (score > scores[stageNum - 1, modeNum - 1, difficultyNum - 1])
                                {
                                    isNewRecord = true;
                                    scores[stageNum - 1, modeNum - 1, difficultyNum - 1] = score;
                                    if (Gamer.SignedInGamers[playerNum] != null && Gamer.SignedInGamers[playerNum].Gamertag != null && Gamer.SignedInGamers[playerNum].Gamertag.Length > 0)
                                    {
                                        highScoreNames[stageNum - 1, modeNum - 1, difficultyNum - 1] = Gamer.SignedInGamers[playerNum].Gamertag;
                                    }
                                    else
                                    {
                                        highScoreNames[stageNum - 1, modeNum - 1, difficultyNum - 1] = "Guest";
                                    }
                                }
                                all4stages = true;
                                for (int i = 0; i < 4; i++)
                                {
                                    if (scores[i, 2, 0] <= 0 && scores[i, 2, 1] <= 0 &&
                                      scores[i, 2, 2] <= 0 && scores[i, 2, 3] <= 0)
                                    {
                                        all4stages = false;
                                    }
                                }
                            break;
                        }
                        // The jukebox entry for the stage just finished is unlocked whatever the
                        // score; stage 5 for the current mode unlocks when all4stages is still
                        // true.
                        jukeboxUnlockStatus[stageNum-1] = true;
                        if(all4stages)
                        {
                            stage5UnlockStatus[modeNum - 1] = true;
                        }
                        // saved is set before SaveData so the record block does not run again
                        // while the save is in progress.
                        saved = true;
                        SaveData(deviceManager.Device);
                    }

                    if (blackValue > 0)
                    {
                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                        if (fadeDelay <= 0)
                        {
                            fadeDelay = 35;
                            blackValue -= fadeIncrement;
                        }
                        if (blackValue <= 0)
                        {
                            blackValue = 0;
                        }
                    }
                    if ((gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A)) ||
                       (gamePadState.Buttons.Start == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Start)))
                    {
                        // Finishing on Hard without failing unlocks the fourth difficulty once,
                        // saves at once and shows the unlock message; otherwise A or Start returns
                        // to stage select.
                        if (!failed && difficulty == "HARD" && !anotherModeUnlocked)
                        {
                            anotherModeUnlocked = true;
                            SaveData(deviceManager.Device);
                            StopCue();
                            currentGameState = GameState.AnotherMessage;
                        }
                        else
                        {
                            StopCue();
                            currentGameState = GameState.StageSelect;
                        }
                    }
                break;
                case GameState.Tutorial:
                    if (!bgmPlaying)
                    {
                        // The tutorial cue uses a lower mapping than the other menus: step 5 gives
                        // -3 here instead of 0, and step 1 gives -15 instead of -12.
                        bgmCue = soundBank.GetCue("tutorial");
                        switch ((int)(bgmVolume * 10))
                        {
                            case 10: cueVol = 6f; break;
                            case 9: cueVol = 5f; break;
                            case 8: cueVol = 4f; break;
                            case 7: cueVol = 2f; break;
                            case 6: cueVol = 0f; break;
                            case 5: cueVol = -3f; break;
                            case 4: cueVol = -6f; break;
                            case 3: cueVol = -9f; break;
                            case 2: cueVol = -12f; break;
                            case 1: cueVol = -15f; break;
                            default: cueVol = 0f; break;
                        }
                        bgmCue.SetVariable("Volume", cueVol);
                        bgmCue.Play();
                        bgmPlaying = true;
                    }

                    EnsureMediaPlayerIsStopped();
                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        // Presence shows tutorial mode for as long as this screen is open.
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.TutorialMode;
                    }
                    if (blackValue > 0)
                    {
                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                        if (fadeDelay <= 0)
                        {
                            fadeDelay = 35;
                            blackValue -= fadeIncrement;
                        }
                        if (blackValue <= 0)
                        {
                            blackValue = 0;
                        }
                    }
                    // Tutorial pages run from 1 to 4 without wrapping; both limits are part of the
                    // conditions, so a press at either end falls through to the back check.
                    if ((gamePadState.DPad.Right == ButtonState.Pressed ||
                        gamePadState.ThumbSticks.Left.X > 0.5f) &&
                        prevGamePadState.IsButtonUp(Buttons.DPadRight) &&
                        prevGamePadState.ThumbSticks.Left.X < 0.5f &&
                        tutorialPage < 4)
                    {
                        tutorialPage++;
                    }
                    else if ((gamePadState.DPad.Left == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.X < -0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadLeft) &&
                             prevGamePadState.ThumbSticks.Left.X > -0.5f &&
                             tutorialPage > 1)
                    {
                        tutorialPage--;
                    }
                    else if ((gamePadState.Buttons.B == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.B)) ||
                       (gamePadState.Buttons.Back == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Back)))
                    {
                        StopCue();
                        blackValue = 0;
                        currentGameState = GameState.MainMenu;
                    }
                break;
                case GameState.Jukebox:
                    // MediaPlayer is stopped only while the jukebox is still fading in, so once
                    // the fade ends a track started here keeps playing.
                    if (blackValue > 0)
                    {
                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                        if (fadeDelay <= 0)
                        {
                            fadeDelay = 35;
                            blackValue -= fadeIncrement;
                        }
                        if (blackValue <= 0)
                        {
                            blackValue = 0;
                        }
                        EnsureMediaPlayerIsStopped();
                    }
                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.LookingAtLeaderboard;
                    }
                    if ((gamePadState.DPad.Right == ButtonState.Pressed || 
                        gamePadState.ThumbSticks.Left.X > 0.5f) && 
                        prevGamePadState.IsButtonUp(Buttons.DPadRight) &&
                        prevGamePadState.ThumbSticks.Left.X < 0.5f)
                    {
                        // After a left or right move the break leaves the state branch, so
                        // selection and back are not checked on that frame.
                        if (jukeboxNum < 5)
                        {
                            jukeboxNum++;
                        }
                        break;
                    }
                    else if ((gamePadState.DPad.Left == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.X < -0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadLeft) && 
                             prevGamePadState.ThumbSticks.Left.X > -0.5f &&
                             jukeboxNum > 1)
                    {
                        jukeboxNum--;
                        break;
                    }
                    // Select song
                    if ((gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A)) ||
                       (gamePadState.Buttons.Start == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Start)))
                    {
                        // Trial mode allows only the first three tracks, and a track plays only if
                        // its jukeboxUnlockStatus entry is set; the hardcore entry also needs
                        // stage 5 unlocked in at least one mode.
                        if (jukeboxNum < 4 || !Guide.IsTrialMode)
                        {
                            if (jukeboxUnlockStatus[jukeboxNum - 1])
                            {
                                // Play song
                                switch (jukeboxNum)
                                {
                                    case 1: // Hip-Hop
                                        trackbgm = Content.Load<Song>(@"Audio\bgm\hiphop");
                                        MediaPlayer.Volume = 0.34f * bgmVolume;
                                        break;
                                    case 2: // Minimal Techno Tribal
                                        trackbgm = Content.Load<Song>(@"Audio\bgm\minimaltechno");
                                        MediaPlayer.Volume = .4f * bgmVolume;
                                        break;
                                    case 3: // Chiptune               
                                        trackbgm = Content.Load<Song>(@"Audio\bgm\chiptune");
                                        MediaPlayer.Volume = 0.4f * bgmVolume;
                                        break;
                                    case 4: // Trance
                                        trackbgm = Content.Load<Song>(@"Audio\bgm\trance");
                                        MediaPlayer.Volume = 0.4f * bgmVolume;
                                        break;
                                    case 5: // Hardcore
                                        if (stage5UnlockStatus[0] || stage5UnlockStatus[1] || stage5UnlockStatus[2])
                                        {
                                            trackbgm = Content.Load<Song>(@"Audio\bgm\hardcore");
                                            MediaPlayer.Volume = 0.34f * bgmVolume;
                                        }
                                        break;
                                }
                                // Play replaces any track that was already running, and the break
                                // leaves the state branch so back is not checked on the same
                                // frame.
                                MediaPlayer.Play(trackbgm);
                                bgmPlaying = true;
                                break;
                            }
                        }
                    }
                    // Go back to Main Menu
                    if ((gamePadState.Buttons.B == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.B)) ||
                       (gamePadState.Buttons.Back == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Back)))
                    {
                        // StopCue runs on the way out even though the jukebox plays through
                        // MediaPlayer.
                        StopCue();
                        blackValue = 0;
                        currentGameState = GameState.MainMenu;
                    }
                break;
                case GameState.HighScores:
                    if (!bgmPlaying)
                    {
                        // High scores use the same volume mapping as mode and stage select.
                        bgmCue = soundBank.GetCue("highscores");
                        switch ((int)(bgmVolume * 10))
                        {
                            case 10: cueVol = 6f; break;
                            case 9: cueVol = 5f; break;
                            case 8: cueVol = 4f; break;
                            case 7: cueVol = 3f; break;
                            case 6: cueVol = 2f; break;
                            case 5: cueVol = 0f; break;
                            case 4: cueVol = -3f; break;
                            case 3: cueVol = -6f; break;
                            case 2: cueVol = -9f; break;
                            case 1: cueVol = -12f; break;
                            default: cueVol = 0f; break;
                        }
                        bgmCue.SetVariable("Volume", cueVol);
                        bgmCue.Play();
                        bgmPlaying = true;
                    }

                    EnsureMediaPlayerIsStopped();
                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.LookingAtLeaderboard;
                    }
                    if (blackValue > 0)
                    {
                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                        if (fadeDelay <= 0)
                        {
                            fadeDelay = 35;
                            blackValue -= fadeIncrement;
                        }
                        if (blackValue <= 0)
                        {
                            blackValue = 0;
                        }
                    }
                    // Score pages run from 1 to 5 without wrapping; page 5 opens only when stage 5
                    // is unlocked in some mode, so from page 4 right does nothing otherwise.
                    if ((gamePadState.DPad.Right == ButtonState.Pressed ||
                        gamePadState.ThumbSticks.Left.X > 0.5f) &&
                        prevGamePadState.IsButtonUp(Buttons.DPadRight) &&
                        prevGamePadState.ThumbSticks.Left.X < 0.5f &&
                        highScorePage < 5)
                    {
                        if(highScorePage >= 4 && !stage5UnlockStatus[0] && !stage5UnlockStatus[1] && !stage5UnlockStatus[2])
                        {
                            // Do nothing
                        }
                        else
                        {
                            highScorePage++;
                        }
                    }
                    else if ((gamePadState.DPad.Left == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.X < -0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadLeft) &&
                             prevGamePadState.ThumbSticks.Left.X > -0.5f)
                    {
                        if (highScorePage > 1)
                        {
                            highScorePage--;
                        }
                    }
                    if ((gamePadState.Buttons.B == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.B)) ||
                       (gamePadState.Buttons.Back == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Back)))
                    {
                        StopCue();
                        blackValue = 0;
                        currentGameState = GameState.MainMenu;
                    }
                break;
                case GameState.OptionsMenu:
                    if (!bgmPlaying)
                    {
                        // The options screen plays the same cue as the high-score screen.
                        bgmCue = soundBank.GetCue("highscores");
                        switch ((int)(bgmVolume * 10))
                        {
                            case 10: cueVol = 6f; break;
                            case 9: cueVol = 5f; break;
                            case 8: cueVol = 4f; break;
                            case 7: cueVol = 3f; break;
                            case 6: cueVol = 2f; break;
                            case 5: cueVol = 0f; break;
                            case 4: cueVol = -3f; break;
                            case 3: cueVol = -6f; break;
                            case 2: cueVol = -9f; break;
                            case 1: cueVol = -12f; break;
                            default: cueVol = 0f; break;
                        }
                        bgmCue.SetVariable("Volume", cueVol);
                        bgmCue.Play();
                        bgmPlaying = true;
                    }

                    EnsureMediaPlayerIsStopped();
                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.ConfiguringSettings;
                    }
                    if (blackValue > 0)
                    {
                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                        if (fadeDelay <= 0)
                        {
                            fadeDelay = 35;
                            blackValue -= fadeIncrement;
                        }
                        if (blackValue <= 0)
                        {
                            blackValue = 0;
                        }
                    }
                    // The labels are rebuilt on each frame from the live values, so a setting of
                    // 0.5 shows as "5" and rumble as ON or OFF.
                    bgmString = ((int)(bgmVolume * 10)).ToString();
                    sfxString = ((int)(sfxVolume * 10)).ToString();
                    if (rumble)
                    {
                        rumbleString = "ON";
                    }
                    else
                    {
                        rumbleString = "OFF";
                    }

                    if ((gamePadState.DPad.Right == ButtonState.Pressed ||
                        gamePadState.ThumbSticks.Left.X > 0.5f) &&
                        prevGamePadState.IsButtonUp(Buttons.DPadRight) &&
                        prevGamePadState.ThumbSticks.Left.X < 0.5f)
                    {
                        // Right raises the selected volume by 0.1, rounded to one decimal to stop
                        // float drift, until it reaches 1: 0.9 becomes 1.0 and further presses do
                        // nothing. On the rumble row it switches rumble on.
                        switch (optionNum)
                        {
                            case 1:
                                if (bgmVolume < 1)
                                {
                                    bgmVolume = (float)Math.Round(bgmVolume + 0.1f, 1);
                                }
                                break;
                            case 2:
                                if (sfxVolume < 1)
                                {
                                    sfxVolume = (float)Math.Round(sfxVolume + 0.1f, 1);
                                }
                                break;
                            case 3:
                                if (!rumble)
                                {
                                    rumble = true;
                                }
                                break;
                        }
                    }
                    else if ((gamePadState.DPad.Left == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.X < -0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadLeft) &&
                             prevGamePadState.ThumbSticks.Left.X > -0.5f)
                    {
                        switch (optionNum)
                        {
                            case 1:
                                // Left lowers music only while it is above 0.11, so its floor is
                                // 0.1; effects go down while at least 0.1, so they can reach 0. On
                                // the rumble row left switches rumble off.
                                if (bgmVolume > 0.11)
                                {
                                    bgmVolume = (float)Math.Round(bgmVolume - 0.1f, 1);
                                }
                                break;
                            case 2:
                                if (sfxVolume >= 0.1f)
                                {
                                    sfxVolume = (float)Math.Round(sfxVolume - 0.1f, 1);
                                }
                                break;
                            case 3:
                                if (rumble)
                                {
                                    rumble = false;
                                }
                                break;
                        }
                    }
                    else if ((gamePadState.DPad.Up == ButtonState.Pressed ||
                        gamePadState.ThumbSticks.Left.Y > 0.5f) &&
                        prevGamePadState.IsButtonUp(Buttons.DPadUp) &&
                        prevGamePadState.ThumbSticks.Left.Y < 0.5f)
                    {
                        // The six options wrap in both directions: up from 1 goes to 6 and down
                        // from 6 goes to 1.
                        if (optionNum > 1)
                        {
                            optionNum--;
                        }
                        else
                        {
                            optionNum = 6;
                        }
                    }
                    else if ((gamePadState.DPad.Down == ButtonState.Pressed ||
                             gamePadState.ThumbSticks.Left.Y < -0.5f) &&
                             prevGamePadState.IsButtonUp(Buttons.DPadDown) &&
                             prevGamePadState.ThumbSticks.Left.Y > -0.5f)
                    {
                        if (optionNum < 6)
                        {
                            optionNum++;
                        }
                        else
                        {
                            optionNum = 1;
                        }
                    }
                    else if (gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A))
                    {
                        // A acts only on rows 4 to 6: load data, save data, or choose a new
                        // storage device. Rows 1 to 3 change with left and right.
                        switch(optionNum)
                        {
                            case 4:
                                LoadData(deviceManager.Device);
                            break;
                            case 5:
                                SaveData(deviceManager.Device);
                            break;
                            case 6:
                                deviceManager.PromptForDevice();
                            break;
                        }
                    }
                    else if (gamePadState.Buttons.Start == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Start))
                    {
                        // Start keeps the changes, saves them and leaves; B discards them by
                        // restoring the copies taken on entry. Both reload the title track into
                        // trackbgm before returning to the main menu.
                        SaveData(deviceManager.Device);
                        StopCue();
                        trackbgm = Content.Load<Song>(@"Audio\bgm\trance");
                        currentGameState = GameState.MainMenu;
                    }
                    else if ((gamePadState.Buttons.B == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.B)) ||
                       (gamePadState.Buttons.Back == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Back)))
                    {
                        StopCue();
                        bgmVolume = _bgmVolume;
                        sfxVolume = _sfxVolume;
                        rumble = _rumble;
                        trackbgm = Content.Load<Song>(@"Audio\bgm\trance");
                        currentGameState = GameState.MainMenu;
                    }
                break;
                case GameState.Credits:        
                    // The credits play if_credits through MediaPlayer once per visit, and the
                    // volume is applied right after play starts.
                    if (!bgmPlaying)
                    {
                        MediaPlayer.Play(if_credits);
                        MediaPlayer.Volume = 0.4f * bgmVolume;
                        bgmPlaying = true;
                    }

                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.WatchingCredits;
                    }

                    if (blackValue > 0)
                    {
                        fadeDelay -= gameTime.ElapsedGameTime.Milliseconds;
                        if (fadeDelay <= 0)
                        {
                            fadeDelay = 35;
                            blackValue -= fadeIncrement;
                        }
                        if (blackValue <= 0)
                        {
                            blackValue = 0;
                        }
                    }
                    // A or B leave the credits; blackValue is set to 0 so the main menu appears
                    // without a fade.
                    if ((gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A)) ||
                       (gamePadState.Buttons.B == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.B)))
                    {
                        StopCue();
                        blackValue = 0;
                        currentGameState = GameState.MainMenu;
                    }

                    // The offset moves by elapsed time times creditsSpeed, truncated to a whole
                    // number each frame. Once it passes below -2500 it restarts at 1000, the value
                    // the main menu uses on entry, so the credits loop until the player leaves.
                    creditsOffset -= (int)(gameTime.ElapsedGameTime.Milliseconds * creditsSpeed);
                    if (creditsOffset < -2500)
                    {
                        creditsOffset = 1000;
                    }
                break;
                case GameState.AnotherMessage:
                    blackValue = 0;
                    // Presence is set on each frame this message is shown; A, Start or Back
                    // continue to stage select.
                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.FoundSecret;
                    }
                    if ((gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A)) ||
                       (gamePadState.Buttons.Start == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Start)) ||
                       (gamePadState.Buttons.Back == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Back)))
                    {
                        currentGameState = GameState.StageSelect;
                    }
                break;
                case GameState.SaveWarning:
                    blackValue = 0;
                    // The warning returns to whichever state stored itself in prevGameState before
                    // showing it.
                    if ((gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A)) ||
                       (gamePadState.Buttons.Start == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Start)))
                    {
                        currentGameState = prevGameState;
                    }
                break;
                case GameState.UnlockCodeScreen:
                    blackValue = 0;
                    if (Gamer.SignedInGamers[playerNum] != null && !Gamer.SignedInGamers[playerNum].IsDisposed)
                    {
                        Gamer.SignedInGamers[playerNum].Presence.PresenceMode = GamerPresenceMode.FoundSecret;
                    }

                    // Each fresh press adds one letter, and the else-if chain adds at most one per
                    // frame. Contains matches the sequence anywhere in the text, so letters
                    // entered before it do not matter, and unlockedAll keeps UnlockAll from
                    // running again.
                    if (gamePadState.IsButtonDown(Buttons.DPadUp) && prevGamePadState.IsButtonUp(Buttons.DPadUp))
                    {
                        codeEntered += "U";
                    }
                    else if (gamePadState.IsButtonDown(Buttons.DPadDown) && prevGamePadState.IsButtonUp(Buttons.DPadDown))
                    {
                        codeEntered += "D";
                    }
                    else if (gamePadState.IsButtonDown(Buttons.A) && prevGamePadState.IsButtonUp(Buttons.A))
                    {
                        codeEntered += "A";
                    }
                    else if (gamePadState.IsButtonDown(Buttons.B) && prevGamePadState.IsButtonUp(Buttons.B))
                    {
                        codeEntered += "B";
                    }
                    else if(gamePadState.IsButtonDown(Buttons.LeftShoulder) && prevGamePadState.IsButtonUp(Buttons.LeftShoulder))
                    {
                        codeEntered += "L";
                    }
                    else if (gamePadState.IsButtonDown(Buttons.RightShoulder) && prevGamePadState.IsButtonUp(Buttons.RightShoulder))
                    {
                        codeEntered += "R";
                    }
                    if (codeEntered.Contains("UUDDLRLRBA") && !unlockedAll)
                    {
                        UnlockAll();
                    }
                    // Start leaves code entry; the entered text is cleared by the main menu when
                    // this screen is opened again.
                    if (gamePadState.IsButtonDown(Buttons.Start) && prevGamePadState.IsButtonUp(Buttons.Start))
                    {
                        currentGameState = GameState.MainMenu;
                    }
                break;
                case GameState.Disconnected:
                    blackValue = 0;
                    // Pads are checked from One to Four, and the first connected pad with A held
                    // becomes the player; a held button is enough here, no fresh press is needed.
                    // If that slot has no profile the sign-in guide is shown, then prevGameState
                    // is restored, and break skips the remaining pads.
                    GamePadState controllerState = GamePad.GetState(PlayerIndex.One);
                    if (controllerState.IsConnected)
                    {
                        controllerState = GamePad.GetState(PlayerIndex.One);
                        if (controllerState.IsButtonDown(Buttons.A))
                        {
                            if (Gamer.SignedInGamers[PlayerIndex.One] == null)
                            {
                                Guide.ShowSignIn(1, false);
                            }
                            playerNum = PlayerIndex.One;
                            currentGameState = prevGameState;
                            break;
                        }
                    }
                    controllerState = GamePad.GetState(PlayerIndex.Two);
                    if (controllerState.IsConnected)
                    {
                        controllerState = GamePad.GetState(PlayerIndex.Two);
                        if (controllerState.IsButtonDown(Buttons.A))
                        {
                            if (Gamer.SignedInGamers[PlayerIndex.Two] == null)
                            {
                                Guide.ShowSignIn(1, false);
                            }
                            playerNum = PlayerIndex.Two;
                            currentGameState = prevGameState;
                            break;
                        }
                    }
                    controllerState = GamePad.GetState(PlayerIndex.Three);
                    if (controllerState.IsConnected)
                    {
                        controllerState = GamePad.GetState(PlayerIndex.Three);
                        if (controllerState.IsButtonDown(Buttons.A))
                        {
                            if (Gamer.SignedInGamers[PlayerIndex.Three] == null)
                            {
                                Guide.ShowSignIn(1, false);
                            }
                            playerNum = PlayerIndex.Three;
                            currentGameState = prevGameState;
                            break;
                        }
                    }
                    controllerState = GamePad.GetState(PlayerIndex.Four);
                    if (controllerState.IsConnected)
                    {
                        controllerState = GamePad.GetState(PlayerIndex.Four);
                        if (controllerState.IsButtonDown(Buttons.A))
                        {
                            if (Gamer.SignedInGamers[PlayerIndex.Four] == null)
                            {
                                Guide.ShowSignIn(1, false);
                            }
                            // The fourth pad is the last check, so it needs no break.
                            playerNum = PlayerIndex.Four;
                            currentGameState = prevGameState;
                        }
                    }
                break;
                case GameState.NeedPrivileges:
                    // A, B or Start dismiss the privileges message and return to the state saved
                    // just before it was shown.
                    if ((gamePadState.Buttons.A == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.A)) ||
                       (gamePadState.Buttons.B == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.B)) ||
                       (gamePadState.Buttons.Start == ButtonState.Pressed && prevGamePadState.IsButtonUp(Buttons.Start)))
                    {
                        currentGameState = prevGameState;
                    }
                break;
            }
            // The audio engine is updated on every frame after the state branch, so cue plays,
            // stops and volume changes made this frame are processed.
            audioEngine.Update();
            base.Update(gameTime);
        }
    }
}
