/*
 * Draws one frame by clearing to black, opening one depth-sorted sprite batch and rendering the
 * screen that currentGameState selects: the splash, title and menu screens, gameplay, pause,
 * results, records, jukebox, tutorial, options, credits, and several message screens. Each screen
 * reads shared fields that the update logic keeps current, such as menuItemNum, modeNum, stageNum,
 * difficulty, tutorialPage, score, time, the unlock flags and Guide.IsTrialMode. Apart from
 * picking blockIndicatorColor during gameplay, it only reads game state. The batch sorts back to
 * front, so the layer depth argument of each call, not the call order, decides what covers what.
 * Most text is drawn twice: once in white and once shifted a few pixels in shadowColor at a
 * slightly greater depth, which gives a drop shadow. Begin must run once before any drawing, and
 * End and base.Draw must run after the switch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace BeatBlox
{
    public partial class BeatBlox : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The XNA game loop calls this once per frame after Update. gameTime is not read here; it
        /// is only passed on to the block manager, the cursor and the base class. Every case
        /// assumes the textures and fonts it uses were already loaded, because SpriteBatch throws
        /// on a null texture or font. Coordinates assume a 1280x720 layout: 640 is the horizontal
        /// centre and 360 the vertical centre, and they are used that way throughout.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Clearing first means any pixel that no screen paints this frame stays black instead
            // of keeping what was drawn in the previous frame.
            GraphicsDevice.Clear(Color.Black);
            // One batch covers the whole frame. BackToFront sorting draws sprites from depth 1.0
            // (farthest, drawn first) down to 0 (nearest, drawn last), so a shadow at 0.11 ends up
            // behind its text at 0.1 whatever order the calls come in. AlphaBlend makes the
            // shadows, gloss and lock layers translucent. SaveStateMode.None means the device
            // render state is not restored when End runs.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None);

            #region Draw_Fade
            // blackValue drives the full-screen fade that overlays every state. When it is zero or
            // less, no overlay is drawn at all. Any positive value draws the overlay, which sits
            // at depth 0.02 and so covers nearly everything in the frame. Only sprites nearer than
            // 0.02 show on top of it: the saving icon at 0.01 and the credits text at 0.
            if (blackValue > 0)
            {
                // The life-bar texture is reused here as a plain fill, stretched over the whole
                // 1280x720 frame. The Color constructor takes shadowColor's RGB and uses
                // blackValue cast to byte as the alpha. For example, a value of 128 blends
                // shadowColor over the scene at about half strength, and 255 fully hides
                // everything behind it.
                spriteBatch.Draw(lifeBarTexture, new Rectangle(0, 0, 1280, 720), null, new Color(shadowColor, (byte)blackValue), 0f, Vector2.Zero, SpriteEffects.None, 0.02f);
            }
            // This check sits outside the per-state switch, so while nowSaving is true the save
            // icon appears over whichever screen is active. Nothing in this method changes
            // nowSaving.
            if (nowSaving)
            {
                // The 100x100 icon is drawn at depth 0.01, in front of the fade overlay at 0.02.
                // That keeps it visible even while a screen is completely faded out.
                spriteBatch.Draw(saving, new Rectangle(924, 72, 100, 100), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.01f);
            }
            #endregion

            // Exactly one case runs each frame. If a state value has no case here, the frame shows
            // only the cleared black screen, the fade and the save icon.
            switch (currentGameState)
            {
                #region SplashScreen
                // Splash screen: a single line of text centred on the screen with no background,
                // so everything around it stays black from the clear.
                case GameState.SplashScreen:
                    //"Produced by"
                    string pBy = "Produced by Sam Porter";
                    // The text is centred by subtracting half its measured size from the screen
                    // centre (640, 360). For a string that measures 400x40, the top-left corner
                    // lands at (440, 340). There is no shadow copy on this screen.
                    spriteBatch.DrawString(splashScreenFont, pBy, new Vector2(640 - (splashScreenFont.MeasureString(pBy).X / 2), 360 - (splashScreenFont.MeasureString(pBy).Y / 2)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // The splash screen does not read any input or timer here; how long it stays
                    // up is decided by whatever changes currentGameState.
                    break;

                #endregion

                #region TitleScreen
                case GameState.TitleScreen:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Game title
                    if (titleScreenFontVisible)
                    {
                        spriteBatch.Draw(titleoverlay, new Rectangle(490, 450, 300, 75), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                    }
                    //Copyright
                    string copyright = "Copyright 2009 Sam Porter. All rights reserved.";
                    // The line is centred horizontally on x=640 but placed by its top edge at
                    // y=600. The splash text, by contrast, is centred on both axes.
                    spriteBatch.DrawString(copyrightFont, copyright, new Vector2(640 - (copyrightFont.MeasureString(copyright).X / 2), 600), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // The title screen has no menu items to draw; the menu starts in the MainMenu
                    // state.
                    break;
                #endregion

                #region MainMenu
                // Main menu: eight items stacked 60 pixels apart, from y=150 to y=570, all centred
                // on x=640. menuItemNum picks the highlighted item, with 1 being the top one. Any
                // value outside 1..8 leaves every item in the plain font. Each item draws its
                // white text at depth 0.1 and a shadow at 0.11, both well in front of the
                // background at 1.0.
                case GameState.MainMenu:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);

                    //Item 1
                    if (menuItemNum == 1)
                    {
                        // The highlighted item uses mainMenuSelectedFont, and its position comes
                        // from that font's own measurement. So even if the selected font is larger
                        // than the plain one, the label stays centred on (640, 150) instead of
                        // growing only to the right and down.
                        spriteBatch.DrawString(mainMenuSelectedFont, "START GAME", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("START GAME").X / 2),
                            150 - (mainMenuSelectedFont.MeasureString("START GAME").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // The shadow copy is shifted 5 pixels right and 5 down and sits at depth
                        // 0.11, so it always sorts just behind the white text at 0.1.
                        spriteBatch.DrawString(mainMenuSelectedFont, "START GAME", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("START GAME").X / 2) + 5,
                            150 - (mainMenuSelectedFont.MeasureString("START GAME").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Unselected first item: the same layout using mainMenuFont. The font is
                        // the only visual difference between the selected and unselected states of
                        // an item.
                        spriteBatch.DrawString(mainMenuFont, "START GAME", new Vector2(
                            640 - (mainMenuFont.MeasureString("START GAME").X / 2),
                            150 - (mainMenuFont.MeasureString("START GAME").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // The shadow for the unselected item uses the same +5 offset and 0.11
                        // depth as the selected case. Moving the highlight therefore changes the
                        // font but never the spacing between text and shadow.
                        spriteBatch.DrawString(mainMenuFont, "START GAME", new Vector2(
                            640 - (mainMenuFont.MeasureString("START GAME").X / 2) + 5,
                            150 - (mainMenuFont.MeasureString("START GAME").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Item 2
                    if (menuItemNum == 2)
                    {
                        // Second item, one row lower and centred on y=210. It uses the same
                        // highlight-or-plain pattern as the first.
                        spriteBatch.DrawString(mainMenuSelectedFont, "HOW TO PLAY", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("HOW TO PLAY").X / 2),
                            210 - (mainMenuSelectedFont.MeasureString("HOW TO PLAY").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the highlighted second item, shifted 5 pixels and sorted
                        // behind it at 0.11.
                        spriteBatch.DrawString(mainMenuSelectedFont, "HOW TO PLAY", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("HOW TO PLAY").X / 2) + 5,
                            210 - (mainMenuSelectedFont.MeasureString("HOW TO PLAY").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Plain-font version of the second item, shown whenever menuItemNum is
                        // anything other than 2.
                        spriteBatch.DrawString(mainMenuFont, "HOW TO PLAY", new Vector2(
                            640 - (mainMenuFont.MeasureString("HOW TO PLAY").X / 2),
                            210 - (mainMenuFont.MeasureString("HOW TO PLAY").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow for the plain second item, measured with mainMenuFont so it lines
                        // up with the white copy.
                        spriteBatch.DrawString(mainMenuFont, "HOW TO PLAY", new Vector2(
                            640 - (mainMenuFont.MeasureString("HOW TO PLAY").X / 2) + 5,
                            210 - (mainMenuFont.MeasureString("HOW TO PLAY").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Item 3
                    if (menuItemNum == 3)
                    {
                        // Third item, centred on y=270, highlighted only when menuItemNum is 3.
                        spriteBatch.DrawString(mainMenuSelectedFont, "RECORDS", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("RECORDS").X / 2),
                            270 - (mainMenuSelectedFont.MeasureString("RECORDS").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the highlighted third item; its offset is added after
                        // centring, so it does not change the label's position.
                        spriteBatch.DrawString(mainMenuSelectedFont, "RECORDS", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("RECORDS").X / 2) + 5,
                            270 - (mainMenuSelectedFont.MeasureString("RECORDS").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Plain third item, drawn in mainMenuFont for every other menuItemNum.
                        spriteBatch.DrawString(mainMenuFont, "RECORDS", new Vector2(
                            640 - (mainMenuFont.MeasureString("RECORDS").X / 2),
                            270 - (mainMenuFont.MeasureString("RECORDS").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the plain third item at depth 0.11.
                        spriteBatch.DrawString(mainMenuFont, "RECORDS", new Vector2(
                            640 - (mainMenuFont.MeasureString("RECORDS").X / 2) + 5,
                            270 - (mainMenuFont.MeasureString("RECORDS").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Item 4
                    if (menuItemNum == 4)
                    {
                        // Fourth item, centred on y=330, highlighted when menuItemNum is 4.
                        spriteBatch.DrawString(mainMenuSelectedFont, "JUKEBOX", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("JUKEBOX").X / 2),
                            330 - (mainMenuSelectedFont.MeasureString("JUKEBOX").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the highlighted fourth item.
                        spriteBatch.DrawString(mainMenuSelectedFont, "JUKEBOX", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("JUKEBOX").X / 2) + 5,
                            330 - (mainMenuSelectedFont.MeasureString("JUKEBOX").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Plain fourth item in mainMenuFont.
                        spriteBatch.DrawString(mainMenuFont, "JUKEBOX", new Vector2(
                            640 - (mainMenuFont.MeasureString("JUKEBOX").X / 2),
                            330 - (mainMenuFont.MeasureString("JUKEBOX").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the plain fourth item, at the same 5-pixel offset as every
                        // main-menu shadow.
                        spriteBatch.DrawString(mainMenuFont, "JUKEBOX", new Vector2(
                            640 - (mainMenuFont.MeasureString("JUKEBOX").X / 2) + 5,
                            330 - (mainMenuFont.MeasureString("JUKEBOX").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Item 5
                    if (menuItemNum == 5)
                    {
                        // Fifth item, centred on y=390, highlighted when menuItemNum is 5.
                        spriteBatch.DrawString(mainMenuSelectedFont, "CREDITS", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("CREDITS").X / 2),
                            390 - (mainMenuSelectedFont.MeasureString("CREDITS").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the highlighted fifth item.
                        spriteBatch.DrawString(mainMenuSelectedFont, "CREDITS", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("CREDITS").X / 2) + 5,
                            390 - (mainMenuSelectedFont.MeasureString("CREDITS").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Plain fifth item for every other selection.
                        spriteBatch.DrawString(mainMenuFont, "CREDITS", new Vector2(
                            640 - (mainMenuFont.MeasureString("CREDITS").X / 2),
                            390 - (mainMenuFont.MeasureString("CREDITS").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the plain fifth item.
                        spriteBatch.DrawString(mainMenuFont, "CREDITS", new Vector2(
                            640 - (mainMenuFont.MeasureString("CREDITS").X / 2) + 5,
                            390 - (mainMenuFont.MeasureString("CREDITS").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Item 6
                    if (menuItemNum == 6)
                    {
                        // Sixth item, centred on y=450, highlighted when menuItemNum is 6.
                        spriteBatch.DrawString(mainMenuSelectedFont, "OPTIONS", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("OPTIONS").X / 2),
                            450 - (mainMenuSelectedFont.MeasureString("OPTIONS").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the highlighted sixth item at depth 0.11.
                        spriteBatch.DrawString(mainMenuSelectedFont, "OPTIONS", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("OPTIONS").X / 2) + 5,
                            450 - (mainMenuSelectedFont.MeasureString("OPTIONS").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Plain sixth item in mainMenuFont.
                        spriteBatch.DrawString(mainMenuFont, "OPTIONS", new Vector2(
                            640 - (mainMenuFont.MeasureString("OPTIONS").X / 2),
                            450 - (mainMenuFont.MeasureString("OPTIONS").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the plain sixth item.
                        spriteBatch.DrawString(mainMenuFont, "OPTIONS", new Vector2(
                            640 - (mainMenuFont.MeasureString("OPTIONS").X / 2) + 5,
                            450 - (mainMenuFont.MeasureString("OPTIONS").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Item 7
                    if (menuItemNum == 7)
                    {
                        // The seventh row's label depends on Guide.IsTrialMode, which is read
                        // again every frame. In trial mode the row offers the purchase; otherwise
                        // the same slot at y=510 offers code entry. The trial check is repeated in
                        // both the highlighted and the plain branches, so the label can change
                        // without the row moving. It also changes at once if the trial state
                        // changes while the menu is open.
                        if (Guide.IsTrialMode)
                        {
                            // Highlighted purchase label, centred on y=510 using the selected
                            // font's measurement.
                            spriteBatch.DrawString(mainMenuSelectedFont, "BUY FULL VERSION", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("BUY FULL VERSION").X / 2),
                                510 - (mainMenuSelectedFont.MeasureString("BUY FULL VERSION").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                            // Shadow of the highlighted purchase label.
                            spriteBatch.DrawString(mainMenuSelectedFont, "BUY FULL VERSION", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("BUY FULL VERSION").X / 2) + 5,
                                510 - (mainMenuSelectedFont.MeasureString("BUY FULL VERSION").Y / 2) + 5),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                        }
                        else
                        {
                            // Highlighted code-entry label, shown in the seventh slot when the
                            // game is not in trial mode.
                            spriteBatch.DrawString(mainMenuSelectedFont, "ENTER CODE", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("ENTER CODE").X / 2),
                                510 - (mainMenuSelectedFont.MeasureString("ENTER CODE").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                            // Shadow of the highlighted code-entry label, shifted 5 pixels and
                            // sorted behind it.
                            spriteBatch.DrawString(mainMenuSelectedFont, "ENTER CODE", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("ENTER CODE").X / 2) + 5,
                                510 - (mainMenuSelectedFont.MeasureString("ENTER CODE").Y / 2) + 5),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                        }
                    }
                    else
                    {
                        // Unhighlighted seventh row: the same trial-mode choice of label, drawn in
                        // mainMenuFont.
                        if (Guide.IsTrialMode)
                        {
                            // Plain purchase label for trial mode.
                            spriteBatch.DrawString(mainMenuFont, "BUY FULL VERSION", new Vector2(
                                640 - (mainMenuFont.MeasureString("BUY FULL VERSION").X / 2),
                                510 - (mainMenuFont.MeasureString("BUY FULL VERSION").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                            // Shadow of the plain purchase label.
                            spriteBatch.DrawString(mainMenuFont, "BUY FULL VERSION", new Vector2(
                                640 - (mainMenuFont.MeasureString("BUY FULL VERSION").X / 2) + 5,
                                510 - (mainMenuFont.MeasureString("BUY FULL VERSION").Y / 2) + 5),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                        }
                        else
                        {
                            // Plain code-entry label for the full game.
                            spriteBatch.DrawString(mainMenuFont, "ENTER CODE", new Vector2(
                                640 - (mainMenuFont.MeasureString("ENTER CODE").X / 2),
                                510 - (mainMenuFont.MeasureString("ENTER CODE").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                            // Shadow of the plain code-entry label.
                            spriteBatch.DrawString(mainMenuFont, "ENTER CODE", new Vector2(
                                640 - (mainMenuFont.MeasureString("ENTER CODE").X / 2) + 5,
                                510 - (mainMenuFont.MeasureString("ENTER CODE").Y / 2) + 5),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                        }
                    }
                    //Item 8
                    if (menuItemNum == 8)
                    {
                        // Last item, centred on y=570, highlighted when menuItemNum is 8. It is
                        // the only row measured with a string this long, so its left edge sits
                        // farthest from the centre.
                        spriteBatch.DrawString(mainMenuSelectedFont, "RETURN TO DASHBOARD", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("RETURN TO DASHBOARD").X / 2),
                            570 - (mainMenuSelectedFont.MeasureString("RETURN TO DASHBOARD").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the highlighted last item.
                        spriteBatch.DrawString(mainMenuSelectedFont, "RETURN TO DASHBOARD", new Vector2(
                            640 - (mainMenuSelectedFont.MeasureString("RETURN TO DASHBOARD").X / 2) + 5,
                            570 - (mainMenuSelectedFont.MeasureString("RETURN TO DASHBOARD").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Plain last item in mainMenuFont.
                        spriteBatch.DrawString(mainMenuFont, "RETURN TO DASHBOARD", new Vector2(
                            640 - (mainMenuFont.MeasureString("RETURN TO DASHBOARD").X / 2),
                            570 - (mainMenuFont.MeasureString("RETURN TO DASHBOARD").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the plain last item, completing the eight-row menu.
                        spriteBatch.DrawString(mainMenuFont, "RETURN TO DASHBOARD", new Vector2(
                            640 - (mainMenuFont.MeasureString("RETURN TO DASHBOARD").X / 2) + 5,
                            570 - (mainMenuFont.MeasureString("RETURN TO DASHBOARD").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }

                    // No panel or header is drawn on the main menu, only the dimmed background and
                    // the eight rows.
                    break;
                #endregion

                #region ModeSelect
                // Mode select: a panel shows one game mode at a time, chosen by modeNum in 1..3.
                // Left and right arrows appear when a neighbouring mode exists, and in trial mode
                // a lock notice covers modes 2 and 3.
                case GameState.ModeSelect:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Header text
                    spriteBatch.DrawString(menuHeaderFont, "- SELECT A GAME MODE -", new Vector2(640 - (menuHeaderFont.MeasureString("- SELECT A GAME MODE -").X / 2), 90),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // The header shadow is shifted 4 pixels and drawn at depth 0.51, just behind
                    // the header text at 0.5.
                    spriteBatch.DrawString(menuHeaderFont, "- SELECT A GAME MODE -", new Vector2(640 - (menuHeaderFont.MeasureString("- SELECT A GAME MODE -").X / 2) + 4, 94),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    //Game mode info panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                    // The gloss sits at depth 0.6, nearer than the panel (0.9) and the mode
                    // details (0.7 to 0.81). It lays a translucent sheen over the details but
                    // stays behind the header and the control hint at 0.5.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    // The trailing spaces leave a blank area after the label where the D-pad icon
                    // is drawn. The whole string, spaces included, is centred, so the icon's fixed
                    // x=687 only lines up with this exact text and font. Editing either one means
                    // moving the icon as well.
                    spriteBatch.DrawString(tinyCreditsFont, "Select mode:           ", new Vector2(640 - (tinyCreditsFont.MeasureString("Select mode:           ").X / 2), 605),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Two-pixel shadow for the hint line, drawn at depth 0.51.
                    spriteBatch.DrawString(tinyCreditsFont, "Select mode:           ", new Vector2(640 - (tinyCreditsFont.MeasureString("Select mode:           ").X / 2) + 2, 607),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    // The D-pad icon is a 40x40 image placed inside the blank gap of the hint
                    // string, at the same depth as the hint text.
                    spriteBatch.Draw(xbcDPadLeftRight, new Rectangle(687, 600, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                    //Mode select indicators
                    if (modeNum > 1)
                    {
                        // The left arrow appears only when modeNum is above 1. At depth 0.69 it
                        // sorts in front of the lock layer at 0.695, so it stays visible over a
                        // locked mode.
                        spriteBatch.Draw(songselect_arrow_left, new Rectangle(74, 258, 200, 200), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.69f);
                    }
                    // The right arrow appears only while modeNum is below 3, the last mode.
                    if (modeNum < 3)
                    {
                        // The right arrow mirrors the left one at x=1005 with the same 200x200
                        // size and depth.
                        spriteBatch.Draw(songselect_arrow_right, new Rectangle(1005, 258, 200, 200), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.69f);
                    }
                    // In trial mode, every mode except 1 is shown as locked. The translucent lock
                    // layer at 0.695 covers the mode title, description and image (0.7 to 0.81)
                    // but sits behind the arrows at 0.69 and the lock messages at 0.5 and 0.51.
                    if (modeNum != 1 && Guide.IsTrialMode)
                    {
                        // The lock layer fills exactly the panel rectangle (128, 72, 1024x576), so
                        // nothing outside the panel is darkened.
                        spriteBatch.Draw(locked_layer, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.695f);
                        // Large notice text at y=250, centred using the selected font's
                        // measurement.
                        spriteBatch.DrawString(mainMenuSelectedFont, "FULL VERSION ONLY", new Vector2(640 - (mainMenuSelectedFont.MeasureString("FULL VERSION ONLY").X / 2), 250),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // The notice's shadow is shifted 5 pixels, the same as the main-menu
                        // shadows.
                        spriteBatch.DrawString(mainMenuSelectedFont, "FULL VERSION ONLY", new Vector2(640 - (mainMenuSelectedFont.MeasureString("FULL VERSION ONLY").X / 2) + 5, 255),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // First line of the purchase instruction at y=380, in the plain menu font.
                        spriteBatch.DrawString(mainMenuFont, "PURCHASE THE FULL VERSION", new Vector2(640 - (mainMenuFont.MeasureString("PURCHASE THE FULL VERSION").X / 2), 380),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // A 3-pixel shadow for the smaller instruction lines.
                        spriteBatch.DrawString(mainMenuFont, "PURCHASE THE FULL VERSION", new Vector2(640 - (mainMenuFont.MeasureString("PURCHASE THE FULL VERSION").X / 2) + 3, 383),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // Second instruction line, 40 pixels below the first.
                        spriteBatch.DrawString(mainMenuFont, "TO PLAY THIS GAME MODE", new Vector2(640 - (mainMenuFont.MeasureString("TO PLAY THIS GAME MODE").X / 2), 420),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow for the second instruction line.
                        spriteBatch.DrawString(mainMenuFont, "TO PLAY THIS GAME MODE", new Vector2(640 - (mainMenuFont.MeasureString("TO PLAY THIS GAME MODE").X / 2) + 3, 423),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // The spaces after the label leave room for the X button icon drawn at
                        // (718, 499). Changing the label or font moves the gap away from the icon.
                        spriteBatch.DrawString(creditsFont, "Purchase:         ", new Vector2(640 - (creditsFont.MeasureString("Purchase:         ").X / 2), 500),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the purchase hint.
                        spriteBatch.DrawString(creditsFont, "Purchase:         ", new Vector2(640 - (creditsFont.MeasureString("Purchase:         ").X / 2) + 3, 503),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // The X icon is placed inside the blank gap of the hint, one pixel above
                        // the text's y of 500.
                        spriteBatch.Draw(xbcX, new Rectangle(718, 499, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                    }
                    //Mode-specific text
                    switch (modeNum)
                    {
                        // Mode 1 is never covered by the lock layer, because the trial check above
                        // excludes it.
                        case 1:
                            // The mode title is centred at y=170 and drawn at depth 0.7, which is
                            // behind the lock layer when a lock applies.
                            spriteBatch.DrawString(menuHeaderFont, "NORMAL MODE", new Vector2(640 - (menuHeaderFont.MeasureString("NORMAL MODE").X / 2), 170),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.7f);
                            // Shadow of the mode title at 0.71, shifted 4 pixels.
                            spriteBatch.DrawString(menuHeaderFont, "NORMAL MODE", new Vector2(640 - (menuHeaderFont.MeasureString("NORMAL MODE").X / 2) + 4, 174),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.71f);
                            // DrawString does not wrap text, so the embedded line breaks are the
                            // only thing keeping this description inside the panel. The text
                            // starts at (225, 240) and is left-aligned.
                            spriteBatch.DrawString(creditsFont, "Chain blocks up to the Beat\nBlocks to earn as many points as\npossible!  Keep your chains up to\nsurvive until the end of the song.", new Vector2(225, 240),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the description, shifted 4 pixels at depth 0.81.
                            spriteBatch.DrawString(creditsFont, "Chain blocks up to the Beat\nBlocks to earn as many points as\npossible!  Keep your chains up to\nsurvive until the end of the song.", new Vector2(225 + 4, 240 + 4),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // A 501x166 preview image for the mode, placed below the four
                            // description lines.
                            spriteBatch.Draw(normalMode, new Rectangle(380, 405, 501, 166), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.7f);
                            // Each mode case draws its own title, text and image; none of them
                            // share drawing code.
                            break;

                        // Time attack details. In trial mode they are drawn underneath the lock
                        // layer set up above.
                        case 2:
                            // Title for modeNum 2, at the same position and depth as the other
                            // mode titles.
                            spriteBatch.DrawString(menuHeaderFont, "TIME ATTACK", new Vector2(640 - (menuHeaderFont.MeasureString("TIME ATTACK").X / 2), 170),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.7f);
                            // Shadow of the time attack title.
                            spriteBatch.DrawString(menuHeaderFont, "TIME ATTACK", new Vector2(640 - (menuHeaderFont.MeasureString("TIME ATTACK").X / 2) + 4, 174),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.71f);
                            // A three-line description, left-aligned at (225, 240) like mode 1.
                            spriteBatch.DrawString(creditsFont, "Clear the target number of\nblocks as fast as possible!  Points\ndo not matter in this mode.", new Vector2(225, 240),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the time attack description.
                            spriteBatch.DrawString(creditsFont, "Clear the target number of\nblocks as fast as possible!  Points\ndo not matter in this mode.", new Vector2(225 + 4, 240 + 4),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // This image uses depth 0.71, while mode 1's uses 0.7. Either way it
                            // sits behind the lock layer and in front of the panel.
                            spriteBatch.Draw(timeAttack, new Rectangle(380, 405, 501, 166), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.71f);
                            // Only one of the three mode cases runs per frame, so their shared
                            // positions never overlap.
                            break;

                        // Challenge mode details for modeNum 3, also covered by the lock layer in
                        // trial mode.
                        case 3:
                            // Title for modeNum 3, centred at y=170.
                            spriteBatch.DrawString(menuHeaderFont, "CHALLENGE MODE", new Vector2(640 - (menuHeaderFont.MeasureString("CHALLENGE MODE").X / 2), 170),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.7f);
                            // Shadow of the challenge title.
                            spriteBatch.DrawString(menuHeaderFont, "CHALLENGE MODE", new Vector2(640 - (menuHeaderFont.MeasureString("CHALLENGE MODE").X / 2) + 4, 174),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.71f);
                            // The longer six-line description uses smallCreditsFont and a 2-pixel
                            // shadow, so it fits inside the panel above the preview image that
                            // starts at y=460.
                            spriteBatch.DrawString(smallCreditsFont, "The same as normal mode, except that you\nmust also place Beat Blocks yourself by\nusing the RIGHT SHOULDER button.  The \n\"BLOCKS\" readout will indicate how many\nblocks you have.  Beware, because holding\non to too many can be deadly!", new Vector2(225, 240),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the challenge description, shifted only 2 pixels to suit
                            // the smaller font.
                            spriteBatch.DrawString(smallCreditsFont, "The same as normal mode, except that you\nmust also place Beat Blocks yourself by\nusing the RIGHT SHOULDER button.  The \n\"BLOCKS\" readout will indicate how many\nblocks you have.  Beware, because holding\non to too many can be deadly!", new Vector2(225 + 2, 240 + 2),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // A wider but shorter preview (511x112) placed lower, at y=460, so it
                            // clears the six lines of text above.
                            spriteBatch.Draw(dropMode, new Rectangle(375, 460, 511, 112), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.71f);
                            // A modeNum outside 1..3 matches no case and leaves the panel without
                            // a title, text or image.
                            break;
                    }
                    // Ends the mode select screen; the header, panel, hint and arrows above were
                    // drawn whatever modeNum is.
                    break;
                #endregion

                #region StageSelect
                // Stage select: chooses a colour for the difficulty, then draws the panel, the
                // stored record for the current stage, mode and difficulty, any lock notice, the
                // arrows, and the stage's banner, song caption and tempo.
                case GameState.StageSelect:
                    // A local colour chosen from the difficulty string. It tints only the fill of
                    // the stage bar drawn in the stage switch below, not the difficulty text.
                    Color difficultyColor;
                    // The match is exact and case-sensitive. Any other string, including one with
                    // different casing, falls through to white.
                    switch (difficulty)
                    {
                        // EASY gives a green bar fill.
                        case "EASY":
                            // This assignment is visible only through the bar fill's tint.
                            difficultyColor = Color.Green;
                            break;
                        // NORMAL gives orange.
                        case "NORMAL":
                            // Orange is also the warning colour used by the gameplay block
                            // indicator.
                            difficultyColor = Color.Orange;
                            break;
                        // HARD gives red.
                        case "HARD":
                            // The red fill is drawn behind the bar frame at 0.88, so the frame
                            // covers its edges.
                            difficultyColor = Color.Red;
                            break;
                        // ANOTHER gives midnight blue.
                        case "ANOTHER":
                            // A dark fill for the hidden difficulty, which the congratulations
                            // message describes.
                            difficultyColor = Color.MidnightBlue;
                            break;
                        // Any other difficulty string falls back to white.
                        default:
                            // White leaves the fill texture untinted.
                            difficultyColor = Color.White;
                            // Every path assigns difficultyColor, which C# requires before the
                            // local is read below.
                            break;
                    }
                    // The difficulty name is centred on (935, 565) and always drawn in white,
                    // whatever difficultyColor holds. It is drawn before the background, but that
                    // does not matter: depth 0.8 sorts it in front of the background at 1.0.
                    spriteBatch.DrawString(mainMenuSelectedFont, difficulty, new Vector2(935 - (mainMenuSelectedFont.MeasureString(difficulty).X / 2), 565 - (mainMenuSelectedFont.MeasureString(difficulty).Y / 2)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    // Its shadow is centred 5 pixels to the right and 5 down, at (940, 570), and
                    // drawn at depth 0.81.
                    spriteBatch.DrawString(mainMenuSelectedFont, difficulty, new Vector2(940 - (mainMenuSelectedFont.MeasureString(difficulty).X / 2), 570 - (mainMenuSelectedFont.MeasureString(difficulty).Y / 2)), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Header text
                    spriteBatch.DrawString(menuHeaderFont, "- SELECT A STAGE -", new Vector2(640 - (menuHeaderFont.MeasureString("- SELECT A STAGE -").X / 2), 85),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // The header shadow is shifted 4 pixels and sorted behind the header at 0.51.
                    spriteBatch.DrawString(menuHeaderFont, "- SELECT A STAGE -", new Vector2(640 - (menuHeaderFont.MeasureString("- SELECT A STAGE -").X / 2) + 4, 89),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    //Stage select info panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
                    // The stage background at 0.9 sits just in front of the generic panel at 0.91
                    // and fills the same rectangle.
                    spriteBatch.Draw(songselect_background, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                    // The empty bar frame sits at 0.88. The coloured fill drawn later at 0.89
                    // sorts behind it, so the frame overlays the fill's edges.
                    spriteBatch.Draw(difficultyBar, new Rectangle(313, 436, 233, 22), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.88f);
                    // The gloss at 0.6 is in front of the banner, caption and record text (0.74 to
                    // 0.89) but behind the hint and header at 0.5.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    // The hint string has two blank gaps where the D-pad icons go. The icons use
                    // fixed x values, so changing this text or its font moves the gaps away from
                    // them.
                    spriteBatch.DrawString(tinyCreditsFont, "Select stage:          Change difficulty:           ", new Vector2(640 - (tinyCreditsFont.MeasureString("Select stage:          Change difficulty:           ").X / 2), 605),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Two-pixel shadow of the hint line.
                    spriteBatch.DrawString(tinyCreditsFont, "Select stage:          Change difficulty:           ", new Vector2(640 - (tinyCreditsFont.MeasureString("Select stage:          Change difficulty:           ").X / 2) + 2, 607),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    // Left/right D-pad icon, placed in the first gap of the hint.
                    spriteBatch.Draw(xbcDPadLeftRight, new Rectangle(562, 600, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                    // Up/down D-pad icon, placed in the second gap at x=803.
                    spriteBatch.Draw(xbcDPadUpDown, new Rectangle(803, 600, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                    //Gamertag
                    string gt = "";
                    // The record holder's name for the current stage, mode and difficulty. The
                    // selectors are 1-based and the table is 0-based, so each selector is reduced
                    // by one. Any selector below 1 gives a negative index and throws. A null entry
                    // would also throw when .Length is read.
                    if (highScoreNames[stageNum - 1, modeNum - 1, difficultyNum - 1].Length > 15)
                    {
                        // Names longer than 15 characters are cut to their first 15 characters and
                        // followed by three dots. A 20-character name is therefore shown as 18
                        // characters.
                        gt = highScoreNames[stageNum - 1, modeNum - 1, difficultyNum - 1].Substring(0, 15) + "...";
                    }
                    else
                    {
                        // Names of 15 characters or fewer, including an empty string, are shown
                        // unchanged.
                        gt = highScoreNames[stageNum - 1, modeNum - 1, difficultyNum - 1];
                    }
                    // The name is right-aligned so it ends at x=1050, the same right edge as the
                    // score below it.
                    spriteBatch.DrawString(gamertagFont, gt, new Vector2(1050 - gamertagFont.MeasureString(gt).X, 215), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    // Shadow of the name, 3 pixels to the right and 3 down.
                    spriteBatch.DrawString(gamertagFont, gt, new Vector2(1050 - gamertagFont.MeasureString(gt).X + 3, 218), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    //Locked b/c trial
                    if (stageNum > 2 && Guide.IsTrialMode)
                    {
                        // Trial lock: in trial mode, stages 3 to 5 are covered. This test comes
                        // first, so a trial player on stage 5 sees the purchase notice rather than
                        // the unlock notice. The lock layer at 0.7 covers the stage banner (0.85)
                        // and the caption (0.8). The arrows (0.69) and notice text (0.5) stay in
                        // front of it.
                        spriteBatch.Draw(locked_layer, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.7f);
                        // Notice headline, centred at y=250 like the mode-select lock.
                        spriteBatch.DrawString(mainMenuSelectedFont, "FULL VERSION ONLY", new Vector2(640 - (mainMenuSelectedFont.MeasureString("FULL VERSION ONLY").X / 2), 250),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the notice headline.
                        spriteBatch.DrawString(mainMenuSelectedFont, "FULL VERSION ONLY", new Vector2(640 - (mainMenuSelectedFont.MeasureString("FULL VERSION ONLY").X / 2) + 5, 255),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // First purchase instruction line, at y=380.
                        spriteBatch.DrawString(mainMenuFont, "PURCHASE THE FULL VERSION", new Vector2(640 - (mainMenuFont.MeasureString("PURCHASE THE FULL VERSION").X / 2), 380),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the first instruction line.
                        spriteBatch.DrawString(mainMenuFont, "PURCHASE THE FULL VERSION", new Vector2(640 - (mainMenuFont.MeasureString("PURCHASE THE FULL VERSION").X / 2) + 3, 383),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // Second instruction line, at y=420.
                        spriteBatch.DrawString(mainMenuFont, "TO PLAY THIS SONG", new Vector2(640 - (mainMenuFont.MeasureString("TO PLAY THIS SONG").X / 2), 420),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the second instruction line.
                        spriteBatch.DrawString(mainMenuFont, "TO PLAY THIS SONG", new Vector2(640 - (mainMenuFont.MeasureString("TO PLAY THIS SONG").X / 2) + 3, 423),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // The label's trailing spaces leave room for the X icon at (718, 499), the
                        // same arrangement as on the mode select screen.
                        spriteBatch.DrawString(creditsFont, "Purchase:         ", new Vector2(640 - (creditsFont.MeasureString("Purchase:         ").X / 2), 500),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the purchase hint.
                        spriteBatch.DrawString(creditsFont, "Purchase:         ", new Vector2(640 - (creditsFont.MeasureString("Purchase:         ").X / 2) + 3, 503),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // X button icon placed in the hint's blank gap.
                        spriteBatch.Draw(xbcX, new Rectangle(718, 499, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                        // The locked banner uses the same rectangle as the stage banner but sorts
                        // nearer (0.75 against 0.85), so it hides the genre artwork. It still sits
                        // behind the translucent lock layer.
                        spriteBatch.Draw(lockedBanner, new Rectangle(230, 135, 558, 172), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.75f);
                        // The padlock at 0.74 sits just in front of the locked banner, at about
                        // its horizontal middle.
                        spriteBatch.Draw(lockImage, new Rectangle(445, 146, 112, 150), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.74f);
                    }
                    else if (stageNum == 5 && !stage5UnlockStatus[(modeNum - 1)])
                    {
                        // Outside trial mode, stage 5 stays locked for each mode until
                        // stage5UnlockStatus[modeNum-1] is true; modeNum 1 reads index 0. The lock
                        // layer and banners use the same depths as the trial lock.
                        spriteBatch.Draw(locked_layer, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.7f);
                        // Headline for the unlock lock, centred at y=250.
                        spriteBatch.DrawString(mainMenuSelectedFont, "LOCKED", new Vector2(640 - (mainMenuSelectedFont.MeasureString("LOCKED").X / 2), 250),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the unlock headline.
                        spriteBatch.DrawString(mainMenuSelectedFont, "LOCKED", new Vector2(640 - (mainMenuSelectedFont.MeasureString("LOCKED").X / 2) + 5, 255),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // First line of the unlock condition, at y=380.
                        spriteBatch.DrawString(mainMenuFont, "CLEAR EVERY SONG ON THIS MODE", new Vector2(640 - (mainMenuFont.MeasureString("CLEAR EVERY SONG ON THIS MODE").X / 2), 380),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the first condition line.
                        spriteBatch.DrawString(mainMenuFont, "CLEAR EVERY SONG ON THIS MODE", new Vector2(640 - (mainMenuFont.MeasureString("CLEAR EVERY SONG ON THIS MODE").X / 2) + 3, 383),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // Second condition line, at y=420.
                        spriteBatch.DrawString(mainMenuFont, "TO UNLOCK THIS SONG", new Vector2(640 - (mainMenuFont.MeasureString("TO UNLOCK THIS SONG").X / 2), 420),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the second condition line.
                        spriteBatch.DrawString(mainMenuFont, "TO UNLOCK THIS SONG", new Vector2(640 - (mainMenuFont.MeasureString("TO UNLOCK THIS SONG").X / 2) + 3, 423),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // The locked banner replaces the stage 5 artwork, the same as in the trial
                        // branch.
                        spriteBatch.Draw(lockedBanner, new Rectangle(230, 135, 558, 172), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.75f);
                        // The padlock sits over the locked banner.
                        spriteBatch.Draw(lockImage, new Rectangle(445, 146, 112, 150), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.74f);
                    }
                    //Stage select indicators
                    if (stageNum > 1)
                    {
                        // The left arrow appears for stages above 1 and sorts in front of any lock
                        // layer at 0.69.
                        spriteBatch.Draw(songselect_arrow_left, new Rectangle(74, 258, 200, 200), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.69f);
                    }
                    // Stages run from 1 to 5, so the right arrow is hidden on stage 5.
                    if (stageNum < 5)
                    {
                        // The right arrow uses the same 200x200 size and 0.69 depth as the left
                        // one.
                        spriteBatch.Draw(songselect_arrow_right, new Rectangle(1005, 258, 200, 200), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.69f);
                    }
                    //Stage-specific text
                    string songInfoText = "";
                    // Both strings start empty. If stageNum is outside 1..5, the caption and tempo
                    // positions then draw nothing visible.
                    string bpmText = "";
                    // Each stage case draws its banner, its genre title and the difficulty-bar
                    // fill, and picks its song caption and tempo text.
                    switch (stageNum)
                    {
                        // Stage 1.
                        case 1:
                            // The banner is tinted to grey 140, about 55 percent brightness, so
                            // the white title stands out. The other stages use 150 or 170.
                            spriteBatch.Draw(hiphop_banner, new Rectangle(230, 135, 558, 172), null, new Color((byte)140, (byte)140, (byte)140), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // The title is centred on x=510, the middle of the banner, which spans
                            // x=230 to 788.
                            spriteBatch.DrawString(hipHopFont, "Hip-Hop", new Vector2(510 - (hipHopFont.MeasureString("Hip-Hop").X / 2), 158),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title, shifted 5 pixels.
                            spriteBatch.DrawString(hipHopFont, "Hip-Hop", new Vector2(510 - (hipHopFont.MeasureString("Hip-Hop").X / 2) + 5, 163),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // The fill width grows with the stage: 47, 94, 141, 187 and 231 pixels
                            // for stages 1 to 5, about 47 pixels per stage, inside the 233-pixel
                            // frame. The fill starts one pixel inside the frame's top-left corner
                            // and is 2 pixels shorter than the frame.
                            spriteBatch.Draw(lifeBarTexture, new Rectangle(314, 437, 47, 20), null, difficultyColor, 0f, Vector2.Zero, SpriteEffects.None, 0.89f);
                            // A two-line caption: title, then credit. It is drawn left-aligned at
                            // (230, 350) after the switch.
                            songInfoText = "The Theme (Instrumental)\nVelvetone";
                            // The tempo is kept as text and right-aligned against x=316 after the
                            // switch.
                            bpmText = "96";
                            // Each case ends with its own break; none fall through.
                            break;

                        // Stage 2 has no centred title. Its two words sit at fixed positions,
                        // giving a staggered layout across the banner.
                        case 2:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(minimaltechno_banner, new Rectangle(230, 135, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // First word, top-left of the banner.
                            spriteBatch.DrawString(breakbeatFont, "Minimal", new Vector2(240, 137),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the first word.
                            spriteBatch.DrawString(breakbeatFont, "Minimal", new Vector2(245, 142),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Second word, lower and farther right.
                            spriteBatch.DrawString(breakbeatFont, "Techno", new Vector2(385, 212),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the second word.
                            spriteBatch.DrawString(breakbeatFont, "Techno", new Vector2(390, 217),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Fill for stage 2: 94 pixels, twice stage 1's width.
                            spriteBatch.Draw(lifeBarTexture, new Rectangle(314, 437, 94, 20), null, difficultyColor, 0f, Vector2.Zero, SpriteEffects.None, 0.89f);
                            // An extra 74x38 image drawn where the caption begins, at (230, 348),
                            // two pixels above the caption's y of 350.
                            spriteBatch.Draw(tsuyu, new Rectangle(230, 348, 74, 38), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                            // The caption's leading spaces keep its first line clear of the image
                            // drawn at the same start position.
                            songInfoText = "       Fresh\nDJskyline";
                            // Tempo text for stage 2.
                            bpmText = "132";
                            // Ends stage 2.
                            break;

                        // Stage 3.
                        case 3:
                            // Banner tinted to grey 150.
                            spriteBatch.Draw(chiptune_banner, new Rectangle(230, 135, 558, 172), null, new Color((byte)150, (byte)150, (byte)150), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=510 at y=177.
                            spriteBatch.DrawString(chiptuneFont, "Chiptune", new Vector2(510 - (chiptuneFont.MeasureString("Chiptune").X / 2), 177),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(chiptuneFont, "Chiptune", new Vector2(510 - (chiptuneFont.MeasureString("Chiptune").X / 2) + 5, 182),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Fill for stage 3: 141 pixels.
                            spriteBatch.Draw(lifeBarTexture, new Rectangle(314, 437, 141, 20), null, difficultyColor, 0f, Vector2.Zero, SpriteEffects.None, 0.89f);
                            // Two-line caption for stage 3.
                            songInfoText = "4:51 PM\nCasey Rowan";
                            // Tempo text for stage 3.
                            bpmText = "110";
                            // Ends stage 3.
                            break;

                        // Stage 4.
                        case 4:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(trance_banner, new Rectangle(230, 135, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // This title is centred on x=500, ten pixels left of the other stages'
                            // centre.
                            spriteBatch.DrawString(tranceFont, "Trance", new Vector2(500 - (tranceFont.MeasureString("Trance").X / 2), 140),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(tranceFont, "Trance", new Vector2(500 - (tranceFont.MeasureString("Trance").X / 2) + 5, 145),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Fill for stage 4: 187 pixels.
                            spriteBatch.Draw(lifeBarTexture, new Rectangle(314, 437, 187, 20), null, difficultyColor, 0f, Vector2.Zero, SpriteEffects.None, 0.89f);
                            // Two-line caption for stage 4.
                            songInfoText = "Kinetic Dream\nDJ Helix";
                            // Tempo text for stage 4.
                            bpmText = "150";
                            // Ends stage 4.
                            break;

                        // Stage 5. It still draws behind the lock layer when locked.
                        case 5:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(hardcore_banner, new Rectangle(230, 135, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=508.
                            spriteBatch.DrawString(hardcoreFont, "Hardcore", new Vector2(508 - (hardcoreFont.MeasureString("Hardcore").X / 2), 172),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(hardcoreFont, "Hardcore", new Vector2(508 - (hardcoreFont.MeasureString("Hardcore").X / 2) + 5, 177),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Fill for stage 5: 231 pixels, which leaves a one-pixel margin inside
                            // the 233-pixel frame.
                            spriteBatch.Draw(lifeBarTexture, new Rectangle(314, 437, 231, 20), null, difficultyColor, 0f, Vector2.Zero, SpriteEffects.None, 0.89f);
                            // Two-line caption for stage 5.
                            songInfoText = "Save the Earth (Unknown Remix)\nDj Kestrel";
                            // Tempo text for stage 5.
                            bpmText = "180";
                            // Ends stage 5.
                            break;
                    }
                    //Song info text
                    spriteBatch.DrawString(creditsFont, songInfoText, new Vector2(230, 350), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    // Shadow of the caption, 3 pixels to the right and 3 down, at 0.81.
                    spriteBatch.DrawString(creditsFont, songInfoText, new Vector2(230 + 3, 353), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    //BPM
                    spriteBatch.DrawString(creditsFont, bpmText, new Vector2(316 - creditsFont.MeasureString(bpmText).X, 530), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    // The tempo text is right-aligned to end at x=316, and its shadow follows at
                    // +3. An empty bpmText measures zero width and draws nothing.
                    spriteBatch.DrawString(creditsFont, bpmText, new Vector2(316 - creditsFont.MeasureString(bpmText).X + 3, 533), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    // Mode 2 stores a time in seconds rather than points, so it gets its own
                    // display branch.
                    if (modeNum != 2) //Normal scores
                    {
                        // A stored score of zero or less counts as no record and leaves the area
                        // blank.
                        if (scores[stageNum - 1, modeNum - 1, difficultyNum - 1] > 0)
                        {
                            // The score is right-aligned at x=1050, directly under the record
                            // holder's name. The score is converted to text once for drawing and
                            // again for measuring.
                            spriteBatch.DrawString(scoreFont, scores[stageNum - 1, modeNum - 1, difficultyNum - 1].ToString(), new Vector2(1050 - scoreFont.MeasureString(scores[stageNum - 1, modeNum - 1, difficultyNum - 1].ToString()).X, 245), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the score, at +3 on both axes.
                            spriteBatch.DrawString(scoreFont, scores[stageNum - 1, modeNum - 1, difficultyNum - 1].ToString(), new Vector2(1050 - scoreFont.MeasureString(scores[stageNum - 1, modeNum - 1, difficultyNum - 1].ToString()).X + 3, 248), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                        }
                    }
                    else //Time scores
                    {
                        // Times are shown only below 600 seconds; a stored value of 600 or more
                        // leaves the area blank. The limit also keeps the minutes to a single
                        // digit, so the longest display is 9:59. For example, 83 seconds shows as
                        // 1:23: Minutes gives 1, and Seconds formatted with "00" gives 23.
                        if (scores[stageNum - 1, modeNum - 1, difficultyNum - 1] < 600)
                        {
                            // The m:ss text is built twice in the same way, once to draw and once
                            // to measure, then right-aligned at x=1050.
                            spriteBatch.DrawString(scoreFont, TimeSpan.FromSeconds(scores[stageNum - 1, modeNum - 1, difficultyNum - 1]).Minutes.ToString() + ":" + TimeSpan.FromSeconds(scores[stageNum - 1, modeNum - 1, difficultyNum - 1]).Seconds.ToString("00"), new Vector2(1050 - scoreFont.MeasureString(TimeSpan.FromSeconds(scores[stageNum - 1, modeNum - 1, difficultyNum - 1]).Minutes.ToString() + ":" + TimeSpan.FromSeconds(scores[stageNum - 1, modeNum - 1, difficultyNum - 1]).Seconds.ToString("00")).X, 245), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the time, at +3.
                            spriteBatch.DrawString(scoreFont, TimeSpan.FromSeconds(scores[stageNum - 1, modeNum - 1, difficultyNum - 1]).Minutes.ToString() + ":" + TimeSpan.FromSeconds(scores[stageNum - 1, modeNum - 1, difficultyNum - 1]).Seconds.ToString("00"), new Vector2(1050 - scoreFont.MeasureString(TimeSpan.FromSeconds(scores[stageNum - 1, modeNum - 1, difficultyNum - 1]).Minutes.ToString() + ":" + TimeSpan.FromSeconds(scores[stageNum - 1, modeNum - 1, difficultyNum - 1]).Seconds.ToString("00")).X + 3, 248), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                        }
                    }
                    // Ends stage select. Everything above runs every frame, whether or not a lock
                    // applies.
                    break;
                #endregion

                #region InGame
                // Gameplay: the song background, the block field and cursor, the score and status
                // readouts, the life bar, the scrolling song caption, the countdown and the
                // failure banner. The block manager receives blackValue and the cursor receives
                // cursorColor. What they draw, and at which depths, is decided inside those calls.
                case GameState.InGame:
                    //Background
                    spriteBatch.Draw(songdata.backgroundImage, new Rectangle(GraphicsDevice.Viewport.X, GraphicsDevice.Viewport.Y, 1280, 720), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.95f);
                    //Block manager
                    blockManager.Draw(gameTime, spriteBatch, blackValue);
                    //Cursor
                    cursor.Draw(gameTime, spriteBatch, cursorColor);
                    //Static UI
                    #region Text
                    //Score
                    spriteBatch.DrawString(scoreFont, score.ToString(), new Vector2(393 - scoreFont.MeasureString(score.ToString()).X, 210),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    // The score is right-aligned to end at x=393 in the left column. Its shadow
                    // uses the 3-pixel offset shared by every readout on this screen.
                    spriteBatch.DrawString(scoreFont, score.ToString(), new Vector2(393 - scoreFont.MeasureString(score.ToString()).X + 3, 213),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    //High score
                    spriteBatch.DrawString(scoreFont, highScore.ToString(), new Vector2(393 - scoreFont.MeasureString(highScore.ToString()).X, 310),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    // The high score uses the same right edge, 100 pixels lower.
                    spriteBatch.DrawString(scoreFont, highScore.ToString(), new Vector2(393 - scoreFont.MeasureString(highScore.ToString()).X + 3, 313),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    //Time
                    spriteBatch.DrawString(scoreFont, time.Minutes.ToString() + ":" + time.Seconds.ToString("00"), new Vector2(1075 - scoreFont.MeasureString(time.Minutes.ToString() + ":" + time.Seconds.ToString("00")).X, 210),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    // Elapsed time shown as minutes and two-digit seconds, right-aligned to end at
                    // x=1075 in the right column. For example, one minute five seconds reads 1:05.
                    spriteBatch.DrawString(scoreFont, time.Minutes.ToString() + ":" + time.Seconds.ToString("00"), new Vector2(1075 - scoreFont.MeasureString(time.Minutes.ToString() + ":" + time.Seconds.ToString("00")).X + 3, 213),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    //Max chain
                    spriteBatch.DrawString(scoreFont, maxChain.ToString(), new Vector2(1075 - scoreFont.MeasureString(maxChain.ToString()).X, 410),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    // The maximum chain is right-aligned at x=1075, 200 pixels below the time.
                    spriteBatch.DrawString(scoreFont, maxChain.ToString(), new Vector2(1075 - scoreFont.MeasureString(maxChain.ToString()).X + 3, 413),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    //Difficulty
                    if (difficulty == "ANOTHER")
                    {
                        // ANOTHER is drawn in smallerScoreFont at y=412, two pixels lower than the
                        // other difficulty labels. It keeps the same right edge of 393.
                        spriteBatch.DrawString(smallerScoreFont, difficulty, new Vector2(393 - smallerScoreFont.MeasureString(difficulty).X, 412),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                        // Shadow of the ANOTHER label.
                        spriteBatch.DrawString(smallerScoreFont, difficulty, new Vector2(393 - smallerScoreFont.MeasureString(difficulty).X + 3, 415),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    }
                    else
                    {
                        // Every other difficulty name uses scoreFont at y=410, the same row as the
                        // maximum chain in the right column.
                        spriteBatch.DrawString(scoreFont, difficulty, new Vector2(393 - scoreFont.MeasureString(difficulty).X, 410),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                        // Shadow of the difficulty label.
                        spriteBatch.DrawString(scoreFont, difficulty, new Vector2(393 - scoreFont.MeasureString(difficulty).X + 3, 413),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    }
                    //Blocks
                    switch (modeNum)
                    {
                        // The right column's second readout depends on the mode. For mode 1 it
                        // shows blocksCleared.
                        case 1:
                            // Right-aligned at x=1075 on y=310.
                            spriteBatch.DrawString(scoreFont, blocksCleared.ToString(), new Vector2(1075 - scoreFont.MeasureString(blocksCleared.ToString()).X, 310),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the blocks-cleared count.
                            spriteBatch.DrawString(scoreFont, blocksCleared.ToString(), new Vector2(1075 - scoreFont.MeasureString(blocksCleared.ToString()).X + 3, 313),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends mode 1's readout.
                            break;
                        // Mode 2 shows blocksLeft in the same slot.
                        case 2:
                            // Right-aligned at x=1075, like the mode 1 value.
                            spriteBatch.DrawString(scoreFont, blocksLeft.ToString(), new Vector2(1075 - scoreFont.MeasureString(blocksLeft.ToString()).X, 310),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of blocksLeft.
                            spriteBatch.DrawString(scoreFont, blocksLeft.ToString(), new Vector2(1075 - scoreFont.MeasureString(blocksLeft.ToString()).X + 3, 313),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends mode 2's readout.
                            break;
                        // Mode 3 shows blocksInHand, coloured by how close it is to the limit.
                        case 3:
                            // The colour follows how close blocksInHand is to blocksInHandLimit.
                            // With a limit of 5, values 0 to 3 are white, 4 is orange and 5 or
                            // more are red. blockIndicatorColor is a field, so it keeps its value
                            // into later frames.
                            if (blocksInHand < blocksInHandLimit - 1) { blockIndicatorColor = Color.White; }
                            else if (blocksInHand == blocksInHandLimit - 1) { blockIndicatorColor = Color.Orange; }
                            else if (blocksInHand >= blocksInHandLimit) { blockIndicatorColor = Color.Red; }
                            // blockIndicatorScale scales both copies. The position is computed
                            // from the unscaled width and the origin is the top-left corner, so a
                            // scale above 1 makes the number extend right and down past the x=1075
                            // edge.
                            spriteBatch.DrawString(scoreFont, blocksInHand.ToString(), new Vector2(1075 - scoreFont.MeasureString(blocksInHand.ToString()).X, 310),
                                blockIndicatorColor, 0f, Vector2.Zero, blockIndicatorScale, SpriteEffects.None, 0.8f);
                            // The shadow is scaled the same way, so it stays 3 pixels offset only
                            // at scale 1.
                            spriteBatch.DrawString(scoreFont, blocksInHand.ToString(), new Vector2(1075 - scoreFont.MeasureString(blocksInHand.ToString()).X + 3, 313),
                                shadowColor, 0f, Vector2.Zero, blockIndicatorScale, SpriteEffects.None, 0.81f);
                            // Any modeNum outside 1..3 draws nothing in this slot.
                            break;
                    }
                    #endregion
                    //Life bar
                    int barOffset = 0;
                    // The life bar's rectangle depends on the song's on-screen layout, chosen by
                    // the start of songdata.songInfo. CHIPTUNE, HIP-HOP and HARDCORE each have
                    // their own position and height; every other song uses the last branch.
                    // StartsWith is case-sensitive, so the prefix must match exactly. barOffset is
                    // 0, so it currently takes nothing off the bar's length.
                    if (songdata.songInfo.StartsWith("CHIPTUNE"))
                    {
                        // The width grows in proportion to life on a 0..100 scale. At full life
                        // the bar is 476-2-barOffset = 474 pixels long, so life 50 gives
                        // (int)(0.5*474) = 237. Red stays at 255 while green and blue take
                        // lifeBarFlashValue: 255 shows white, and lower values tint the bar red.
                        spriteBatch.Draw(lifeBarTexture, new Rectangle(404, 116, (int)((life / 100f) * ((476 - 2) - barOffset)), 40),
                        null, new Color((byte)255, (byte)lifeBarFlashValue, (byte)lifeBarFlashValue), 0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                    }
                    else if (songdata.songInfo.StartsWith("HIP-HOP"))
                    {
                        // The hip-hop bar is one pixel lower and one pixel shorter than the
                        // chiptune bar, and 473 pixels long at full life.
                        spriteBatch.Draw(lifeBarTexture, new Rectangle(404, 117, (int)((life / 100f) * ((476 - 3) - barOffset)), 39),
                        null, new Color((byte)255, (byte)lifeBarFlashValue, (byte)lifeBarFlashValue), 0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                    }
                    else if (songdata.songInfo.StartsWith("HARDCORE"))
                    {
                        // Hardcore uses a thin 17-pixel bar farther down, at y=140, starting one
                        // pixel farther left at x=403.
                        spriteBatch.Draw(lifeBarTexture, new Rectangle(403, 140, (int)((life / 100f) * ((476 - 3) - barOffset)), 17),
                        null, new Color((byte)255, (byte)lifeBarFlashValue, (byte)lifeBarFlashValue), 0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                    }
                    else
                    {
                        // The default bar for any other song, one pixel above the hardcore bar and
                        // with the same size.
                        spriteBatch.Draw(lifeBarTexture, new Rectangle(403, 139, (int)((life / 100f) * ((476 - 3) - barOffset)), 17),
                        null, new Color((byte)255, (byte)lifeBarFlashValue, (byte)lifeBarFlashValue), 0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                    }
                    //Song info scroller
                    if (blackValue == 0 || failed)
                    {
                        // The caption is shown only when the screen is not faded, or after a
                        // failure. Its x starts 192 pixels left of the right edge and moves left
                        // as songInfoScrollOffset grows. At depth 0.96 it sorts behind the song
                        // background at 0.95, so it only shows through transparent parts of that
                        // image.
                        spriteBatch.DrawString(songInfoScrollFont, songdata.songInfo, new Vector2(1280 - 192 - songInfoScrollOffset, 571), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.96f);
                    }
                    //Countdown / Game start text
                    if (songCountdown > -1)
                    {
                        // A songCountdown of -1 or less hides the countdown. Positive values show
                        // a number, and zero shows START.
                        string countdownString;
                        // Values above zero are counting down to the start.
                        if (songCountdown > 0)
                        {
                            // Integer division groups the counts in fours: 12 to 15 show 4, 8 to
                            // 11 show 3, 4 to 7 show 2, and 1 to 3 show 1.
                            countdownString = ((songCountdown / 4) + 1).ToString();
                        }
                        else
                        {
                            // At exactly zero, the countdown reads START.
                            countdownString = "START";
                        }
                        // Centred on the viewport origin plus (640, 360), at depth 0.25. That puts
                        // it in front of the HUD but behind the fade overlay at 0.02.
                        spriteBatch.DrawString(countdownFont, countdownString, new Vector2(GraphicsDevice.Viewport.X + 640 - (countdownFont.MeasureString(countdownString).X / 2),
                            GraphicsDevice.Viewport.Y + 360 - (countdownFont.MeasureString(countdownString).Y / 2)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.25f);
                        // Shadow of the countdown, 5 pixels to the right and 5 down, at 0.26.
                        spriteBatch.DrawString(countdownFont, countdownString, new Vector2(GraphicsDevice.Viewport.X + 640 - (countdownFont.MeasureString(countdownString).X / 2) + 5,
                            GraphicsDevice.Viewport.Y + 360 - (countdownFont.MeasureString(countdownString).Y / 2) + 5), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.26f);
                    }
                    //Died text
                    if (failed)
                    {
                        // The failure image is a 640x250 picture centred on the screen at depth
                        // 0.1. The caption condition above also lets the caption show once failed
                        // is true.
                        spriteBatch.Draw(failedTexture, new Rectangle(320, 235, 640, 250), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                    }
                    // Paused play is drawn by the Paused case, not this one, so the block field is
                    // not shown behind the pause menu.
                    break;
                #endregion

                #region Paused
                // Pause screen: two items in the full game, three in trial mode, where a purchase
                // option is added. pauseMenuNum picks the highlighted item.
                case GameState.Paused:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Menu info panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
                    // The gloss at 0.6 sits over the panel at 0.91 and behind the menu text at
                    // 0.5.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    //Header
                    spriteBatch.DrawString(menuHeaderFont, "- PAUSED -", new Vector2(640 - (menuHeaderFont.MeasureString("- PAUSED -").X / 2), 90),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Header shadow, shifted 4 pixels.
                    spriteBatch.DrawString(menuHeaderFont, "- PAUSED -", new Vector2(640 - (menuHeaderFont.MeasureString("- PAUSED -").X / 2) + 4, 94),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    //Options
                    if (Guide.IsTrialMode)
                    {
                        //Item 1
                        if (pauseMenuNum == 1)
                        {
                            // The trial layout spaces three items 100 pixels apart, at y=260, 360
                            // and 460.
                            spriteBatch.DrawString(mainMenuSelectedFont, "RESUME GAME", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("RESUME GAME").X / 2),
                                260 - (mainMenuSelectedFont.MeasureString("RESUME GAME").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                            // Pause shadows are shifted 3 pixels on both axes, smaller than the 5
                            // used on the main menu.
                            spriteBatch.DrawString(mainMenuSelectedFont, "RESUME GAME", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("RESUME GAME").X / 2) + 3,
                                260 - (mainMenuSelectedFont.MeasureString("RESUME GAME").Y / 2) + 3),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        }
                        else
                        {
                            // Plain first item in trial mode.
                            spriteBatch.DrawString(mainMenuFont, "RESUME GAME", new Vector2(
                                640 - (mainMenuFont.MeasureString("RESUME GAME").X / 2),
                                260 - (mainMenuFont.MeasureString("RESUME GAME").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                            // Shadow of the plain first item.
                            spriteBatch.DrawString(mainMenuFont, "RESUME GAME", new Vector2(
                                640 - (mainMenuFont.MeasureString("RESUME GAME").X / 2) + 3,
                                260 - (mainMenuFont.MeasureString("RESUME GAME").Y / 2) + 3),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        }
                        //Item 2
                        if (pauseMenuNum == 2)
                        {
                            // Second trial item, highlighted, at y=360.
                            spriteBatch.DrawString(mainMenuSelectedFont, "BACK TO MAIN MENU", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("BACK TO MAIN MENU").X / 2),
                                360 - (mainMenuSelectedFont.MeasureString("BACK TO MAIN MENU").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                            // Shadow of the highlighted second item.
                            spriteBatch.DrawString(mainMenuSelectedFont, "BACK TO MAIN MENU", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("BACK TO MAIN MENU").X / 2) + 3,
                                360 - (mainMenuSelectedFont.MeasureString("BACK TO MAIN MENU").Y / 2) + 3),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        }
                        else
                        {
                            // Plain second trial item.
                            spriteBatch.DrawString(mainMenuFont, "BACK TO MAIN MENU", new Vector2(
                                640 - (mainMenuFont.MeasureString("BACK TO MAIN MENU").X / 2),
                                360 - (mainMenuFont.MeasureString("BACK TO MAIN MENU").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                            // Shadow of the plain second item.
                            spriteBatch.DrawString(mainMenuFont, "BACK TO MAIN MENU", new Vector2(
                                640 - (mainMenuFont.MeasureString("BACK TO MAIN MENU").X / 2) + 3,
                                360 - (mainMenuFont.MeasureString("BACK TO MAIN MENU").Y / 2) + 3),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        }
                        //Item 3
                        if (pauseMenuNum == 3)
                        {
                            // Third trial item, highlighted, at y=460. It exists only while
                            // Guide.IsTrialMode is true.
                            spriteBatch.DrawString(mainMenuSelectedFont, "BUY FULL VERSION", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("BUY FULL VERSION").X / 2),
                                460 - (mainMenuSelectedFont.MeasureString("BUY FULL VERSION").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                            // Shadow of the highlighted third item.
                            spriteBatch.DrawString(mainMenuSelectedFont, "BUY FULL VERSION", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("BUY FULL VERSION").X / 2) + 3,
                                460 - (mainMenuSelectedFont.MeasureString("BUY FULL VERSION").Y / 2) + 3),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        }
                        else
                        {
                            // Plain third trial item.
                            spriteBatch.DrawString(mainMenuFont, "BUY FULL VERSION", new Vector2(
                                640 - (mainMenuFont.MeasureString("BUY FULL VERSION").X / 2),
                                460 - (mainMenuFont.MeasureString("BUY FULL VERSION").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                            // Shadow of the plain third item.
                            spriteBatch.DrawString(mainMenuFont, "BUY FULL VERSION", new Vector2(
                                640 - (mainMenuFont.MeasureString("BUY FULL VERSION").X / 2) + 3,
                                460 - (mainMenuFont.MeasureString("BUY FULL VERSION").Y / 2) + 3),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        }
                    }
                    else
                    {
                        //Item 1
                        if (pauseMenuNum == 1)
                        {
                            // The full-game layout places its two items at y=310 and 410 instead,
                            // keeping the pair balanced around the screen's middle.
                            spriteBatch.DrawString(mainMenuSelectedFont, "RESUME GAME", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("RESUME GAME").X / 2),
                                310 - (mainMenuSelectedFont.MeasureString("RESUME GAME").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                            // Here the shadow's drop comes from the 313 base instead of a +3 term.
                            // The result is the same 3-pixel shift.
                            spriteBatch.DrawString(mainMenuSelectedFont, "RESUME GAME", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("RESUME GAME").X / 2) + 3,
                                313 - (mainMenuSelectedFont.MeasureString("RESUME GAME").Y / 2)),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        }
                        else
                        {
                            // Plain first item in the full-game layout.
                            spriteBatch.DrawString(mainMenuFont, "RESUME GAME", new Vector2(
                                640 - (mainMenuFont.MeasureString("RESUME GAME").X / 2),
                                310 - (mainMenuFont.MeasureString("RESUME GAME").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                            // Shadow of the plain first item, again using the 313 base.
                            spriteBatch.DrawString(mainMenuFont, "RESUME GAME", new Vector2(
                                640 - (mainMenuFont.MeasureString("RESUME GAME").X / 2) + 3,
                                313 - (mainMenuFont.MeasureString("RESUME GAME").Y / 2)),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        }
                        //Item 2
                        if (pauseMenuNum == 2)
                        {
                            // Highlighted second item at y=410.
                            spriteBatch.DrawString(mainMenuSelectedFont, "BACK TO MAIN MENU", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("BACK TO MAIN MENU").X / 2),
                                410 - (mainMenuSelectedFont.MeasureString("BACK TO MAIN MENU").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                            // Shadow of the highlighted second item, from the 413 base.
                            spriteBatch.DrawString(mainMenuSelectedFont, "BACK TO MAIN MENU", new Vector2(
                                640 - (mainMenuSelectedFont.MeasureString("BACK TO MAIN MENU").X / 2) + 3,
                                413 - (mainMenuSelectedFont.MeasureString("BACK TO MAIN MENU").Y / 2)),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        }
                        else
                        {
                            // Plain second item at y=410.
                            spriteBatch.DrawString(mainMenuFont, "BACK TO MAIN MENU", new Vector2(
                                640 - (mainMenuFont.MeasureString("BACK TO MAIN MENU").X / 2),
                                410 - (mainMenuFont.MeasureString("BACK TO MAIN MENU").Y / 2)),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                            // Shadow of the plain second item.
                            spriteBatch.DrawString(mainMenuFont, "BACK TO MAIN MENU", new Vector2(
                                640 - (mainMenuFont.MeasureString("BACK TO MAIN MENU").X / 2) + 3,
                                413 - (mainMenuFont.MeasureString("BACK TO MAIN MENU").Y / 2)),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        }
                    }
                    // A pauseMenuNum outside the shown range leaves every item in the plain font.
                    break;
                #endregion

                #region ResultsScreen
                // Results screen after a stage is cleared: the stage banner, the run's score or
                // time, the stored record and a new-record badge. The banner rectangle at (361,
                // 155) is horizontally centred, 131 pixels right of its stage-select position.
                case GameState.ResultsScreen:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Results info panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
                    // The results background at 0.9 sits in front of the generic panel at 0.91.
                    spriteBatch.Draw(results_background, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                    // The gloss over the results panel, at 0.6.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    //Header
                    spriteBatch.DrawString(menuHeaderFont, "- STAGE CLEARED -", new Vector2(640 - (menuHeaderFont.MeasureString("- STAGE CLEARED -").X / 2), 90), 
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Header shadow, shifted 4 pixels.
                    spriteBatch.DrawString(menuHeaderFont, "- STAGE CLEARED -", new Vector2(640 - (menuHeaderFont.MeasureString("- STAGE CLEARED -").X / 2) + 4, 94),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    //Song name
                    switch (stageNum)
                    {
                        // Because the banner is moved 131 pixels right, each title centre moves by
                        // the same amount; for example, 510 becomes 641.
                        case 1:
                            // Stage 1 banner, with the same grey-140 tint as on stage select.
                            spriteBatch.Draw(hiphop_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)140, (byte)140, (byte)140), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=641.
                            spriteBatch.DrawString(hipHopFont, "Hip-Hop", new Vector2(641 - (hipHopFont.MeasureString("Hip-Hop").X / 2), 178),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(hipHopFont, "Hip-Hop", new Vector2(641 - (hipHopFont.MeasureString("Hip-Hop").X / 2) + 5, 183),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends stage 1.
                            break;

                        // Stage 2 again uses fixed word positions, each moved 131 pixels right and
                        // 20 pixels down from stage select.
                        case 2:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(minimaltechno_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // First word.
                            spriteBatch.DrawString(breakbeatFont, "Minimal", new Vector2(371, 157),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the first word.
                            spriteBatch.DrawString(breakbeatFont, "Minimal", new Vector2(376, 162),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Second word.
                            spriteBatch.DrawString(breakbeatFont, "Techno", new Vector2(516, 232),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the second word.
                            spriteBatch.DrawString(breakbeatFont, "Techno", new Vector2(521, 237),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends stage 2. The extra image shown on stage select is not drawn on
                            // this screen.
                            break;

                        // Stage 3 banner.
                        case 3:
                            // Banner tinted to grey 150.
                            spriteBatch.Draw(chiptune_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)150, (byte)150, (byte)150), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=641.
                            spriteBatch.DrawString(chiptuneFont, "Chiptune", new Vector2(641 - (chiptuneFont.MeasureString("Chiptune").X / 2), 197),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(chiptuneFont, "Chiptune", new Vector2(641 - (chiptuneFont.MeasureString("Chiptune").X / 2) + 5, 202),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends stage 3.
                            break;

                        // Stage 4, centred on x=631, keeping the 10-pixel left shift used on stage
                        // select.
                        case 4:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(trance_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title at y=160.
                            spriteBatch.DrawString(tranceFont, "Trance", new Vector2(631 - (tranceFont.MeasureString("Trance").X / 2), 160),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(tranceFont, "Trance", new Vector2(631 - (tranceFont.MeasureString("Trance").X / 2) + 5, 165),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends stage 4.
                            break;

                        // Stage 5, centred on x=639.
                        case 5:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(hardcore_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title at y=192.
                            spriteBatch.DrawString(hardcoreFont, "Hardcore", new Vector2(639 - (hardcoreFont.MeasureString("Hardcore").X / 2), 192),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(hardcoreFont, "Hardcore", new Vector2(639 - (hardcoreFont.MeasureString("Hardcore").X / 2) + 5, 197),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // A stageNum outside 1..5 leaves the banner row empty.
                            break;
                    }
                    //Score
                    if (modeNum != 2) //Normal
                    {
                        // Modes other than 2 show the run's points, right-aligned at x=900 on
                        // y=407.
                        spriteBatch.DrawString(scoreFont, score.ToString(), new Vector2(900 - scoreFont.MeasureString(score.ToString()).X, 407),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                        // Shadow of the points, at +3.
                        spriteBatch.DrawString(scoreFont, score.ToString(), new Vector2(900 - scoreFont.MeasureString(score.ToString()).X + 3, 410),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    }
                    else //Blocks
                    {
                        // Mode 2 shows the run's time as m:ss in the same slot.
                        spriteBatch.DrawString(scoreFont, time.Minutes.ToString() + ":" + time.Seconds.ToString("00"), new Vector2(900 - scoreFont.MeasureString(time.Minutes.ToString() + ":" + time.Seconds.ToString("00")).X, 407),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    }
                    //High score
                    spriteBatch.DrawString(scoreFont, highScore, new Vector2(900 - scoreFont.MeasureString(highScore).X, 532), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    // highScore is drawn and measured directly as text, right-aligned at x=900 on
                    // y=532. Its shadow is shifted 3 pixels.
                    spriteBatch.DrawString(scoreFont, highScore, new Vector2(900 - scoreFont.MeasureString(highScore).X + 3, 535), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    //New Record
                    if (isNewRecord)
                    {
                        // The 215x46 badge is shown only while isNewRecord is true, between the
                        // run's result and the stored record.
                        spriteBatch.Draw(newrecord, new Rectangle(740, 445, 215, 46), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                    }
                    // Ends the results screen.
                    break;
                #endregion

                #region Jukebox
                // Jukebox: one song per page, chosen by jukeboxNum in 1..5, with a lock notice for
                // songs that are not unlocked.
                case GameState.Jukebox:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Header text
                    spriteBatch.DrawString(menuHeaderFont, "- JUKEBOX -", new Vector2(640 - (menuHeaderFont.MeasureString("- JUKEBOX -").X / 2), 85),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Header shadow, shifted 4 pixels.
                    spriteBatch.DrawString(menuHeaderFont, "- JUKEBOX -", new Vector2(640 - (menuHeaderFont.MeasureString("- JUKEBOX -").X / 2) + 4, 89),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    //Main panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
                    // The gloss at 0.6 sits behind the control hint at 0.2.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    //Controls info
                    spriteBatch.DrawString(tinyCreditsFont, "Play track:              Go back:              ", new Vector2(640 - (tinyCreditsFont.MeasureString("Play track:              Go back:              ").X / 2), 550),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);
                    // The A and B icons sit in the blank gaps of the hint string at depth 0.2.
                    // They line up only with this exact text and font.
                    spriteBatch.Draw(xbcA, new Rectangle(575, 546, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);
                    // The B icon, placed in the second gap at x=750.
                    spriteBatch.Draw(xbcB, new Rectangle(750, 546, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);
                    //Song select indicators
                    if (jukeboxNum > 1)
                    {
                        // The left arrow appears for songs above 1.
                        spriteBatch.Draw(songselect_arrow_left, new Rectangle(74, 258, 200, 200), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.69f);
                    }
                    // Songs run from 1 to 5, so the right arrow is hidden on the last song.
                    if (jukeboxNum < 5)
                    {
                        // The right arrow at x=1005.
                        spriteBatch.Draw(songselect_arrow_right, new Rectangle(1005, 258, 200, 200), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.69f);
                    }
                    //Locked
                    if (!jukeboxUnlockStatus[jukeboxNum - 1])
                    {
                        // jukeboxUnlockStatus is indexed by jukeboxNum-1. The lock layer at 0.7
                        // darkens the panel, but the song's banner and caption are still drawn
                        // underneath it by the switch below.
                        spriteBatch.Draw(locked_layer, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.7f);
                        // Lock headline at y=250.
                        spriteBatch.DrawString(mainMenuSelectedFont, "LOCKED", new Vector2(640 - (mainMenuSelectedFont.MeasureString("LOCKED").X / 2), 250),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the lock headline.
                        spriteBatch.DrawString(mainMenuSelectedFont, "LOCKED", new Vector2(640 - (mainMenuSelectedFont.MeasureString("LOCKED").X / 2) + 5, 255),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // First line of the unlock condition.
                        spriteBatch.DrawString(mainMenuFont, "CLEAR THIS SONG IN ANY", new Vector2(640 - (mainMenuFont.MeasureString("CLEAR THIS SONG IN ANY").X / 2), 380),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the first condition line.
                        spriteBatch.DrawString(mainMenuFont, "CLEAR THIS SONG IN ANY", new Vector2(640 - (mainMenuFont.MeasureString("CLEAR THIS SONG IN ANY").X / 2) + 3, 383),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // Second condition line, at y=420.
                        spriteBatch.DrawString(mainMenuFont, "MODE TO UNLOCK", new Vector2(640 - (mainMenuFont.MeasureString("MODE TO UNLOCK").X / 2), 420),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the second condition line.
                        spriteBatch.DrawString(mainMenuFont, "MODE TO UNLOCK", new Vector2(640 - (mainMenuFont.MeasureString("MODE TO UNLOCK").X / 2) + 3, 423),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                        // The locked banner covers the song banner at 0.85, using the rectangle
                        // shared with the results and records screens.
                        spriteBatch.Draw(lockedBanner, new Rectangle(361, 155, 558, 172), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.75f);
                        // The padlock is placed over the locked banner, at about its horizontal
                        // middle.
                        spriteBatch.Draw(lockImage, new Rectangle(576, 166, 112, 150), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.74f);
                    }
                    //Stage-specific info
                    string musicInfoText = "";
                    // Banner and caption for each song, using the same layout as the results and
                    // records screens. They are drawn even when the song is locked.
                    switch (jukeboxNum)
                    {
                        // Song 1.
                        case 1:
                            // Banner tinted to grey 140.
                            spriteBatch.Draw(hiphop_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)140, (byte)140, (byte)140), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=641.
                            spriteBatch.DrawString(hipHopFont, "Hip-Hop", new Vector2(641 - (hipHopFont.MeasureString("Hip-Hop").X / 2), 178),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(hipHopFont, "Hip-Hop", new Vector2(641 - (hipHopFont.MeasureString("Hip-Hop").X / 2) + 5, 183),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // The caption matches stage 1's caption on stage select.
                            musicInfoText = "The Theme (Instrumental)\nVelvetone";
                            // Ends song 1.
                            break;

                        // Song 2.
                        case 2:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(minimaltechno_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // First word at a fixed position.
                            spriteBatch.DrawString(breakbeatFont, "Minimal", new Vector2(371, 157),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the first word.
                            spriteBatch.DrawString(breakbeatFont, "Minimal", new Vector2(376, 162),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Second word.
                            spriteBatch.DrawString(breakbeatFont, "Techno", new Vector2(516, 232),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the second word.
                            spriteBatch.DrawString(breakbeatFont, "Techno", new Vector2(521, 237),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // The extra image is drawn at (230, 348), the same spot as on stage
                            // select, where this song's caption leaves its leading spaces.
                            spriteBatch.Draw(tsuyu, new Rectangle(230, 348, 74, 38), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                            // The leading spaces leave room for the image above.
                            musicInfoText = "       Fresh\nDJskyline";
                            // Ends song 2.
                            break;

                        // Song 3.
                        case 3:
                            // Banner tinted to grey 150.
                            spriteBatch.Draw(chiptune_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)150, (byte)150, (byte)150), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=641.
                            spriteBatch.DrawString(chiptuneFont, "Chiptune", new Vector2(641 - (chiptuneFont.MeasureString("Chiptune").X / 2), 197),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(chiptuneFont, "Chiptune", new Vector2(641 - (chiptuneFont.MeasureString("Chiptune").X / 2) + 5, 202),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Two-line caption for song 3.
                            musicInfoText = "4:51 PM\nCasey Rowan";
                            // Ends song 3.
                            break;

                        // Song 4.
                        case 4:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(trance_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=631.
                            spriteBatch.DrawString(tranceFont, "Trance", new Vector2(631 - (tranceFont.MeasureString("Trance").X / 2), 160),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(tranceFont, "Trance", new Vector2(631 - (tranceFont.MeasureString("Trance").X / 2) + 5, 165),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Two-line caption for song 4.
                            musicInfoText = "Kinetic Dream\nDJ Helix";
                            // Ends song 4.
                            break;

                        // Song 5.
                        case 5:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(hardcore_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=639.
                            spriteBatch.DrawString(hardcoreFont, "Hardcore", new Vector2(639 - (hardcoreFont.MeasureString("Hardcore").X / 2), 192),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(hardcoreFont, "Hardcore", new Vector2(639 - (hardcoreFont.MeasureString("Hardcore").X / 2) + 5, 197),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Two-line caption for song 5.
                            musicInfoText = "Save the Earth (Unknown Remix)\nDj Kestrel";
                            // Ends song 5. A jukeboxNum outside 1..5 leaves the caption empty.
                            break;
                    }
                    //Song info text
                    spriteBatch.DrawString(creditsFont, musicInfoText, new Vector2(230, 350), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                    // Shadow of the caption, at +3.
                    spriteBatch.DrawString(creditsFont, musicInfoText, new Vector2(230 + 3, 353), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    // Ends the jukebox screen.
                    break;
                #endregion

                #region Tutorial
                // Tutorial: four pages chosen by tutorialPage, with arrows and a control hint.
                // Pages 1 to 3 pair text with an illustration; page 4 is a single image.
                case GameState.Tutorial:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Header text
                    spriteBatch.DrawString(menuHeaderFont, "- TUTORIAL PAGE " + tutorialPage.ToString() + " OF 4 -", new Vector2(640 - (menuHeaderFont.MeasureString("- TUTORIAL PAGE " + tutorialPage.ToString() + " OF 4 -").X / 2), 80),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // The header is rebuilt from tutorialPage every frame. The page count of 4 is
                    // fixed in the string and must match the four cases below and the right-arrow
                    // limit.
                    spriteBatch.DrawString(menuHeaderFont, "- TUTORIAL PAGE " + tutorialPage.ToString() + " OF 4 -", new Vector2(640 - (menuHeaderFont.MeasureString("- TUTORIAL PAGE " + tutorialPage.ToString() + " OF 4 -").X / 2) + 4, 84),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    //Main panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
                    // The gloss at 0.6 sits over the page content at 0.7.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    // The spaces in the hint leave gaps for the D-pad and B icons at fixed x
                    // values.
                    spriteBatch.DrawString(tinyCreditsFont, "Change page:           Go back:                  ", new Vector2(640 - (tinyCreditsFont.MeasureString("Change page:           Go back:                  ").X / 2), 605),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Two-pixel shadow of the hint.
                    spriteBatch.DrawString(tinyCreditsFont, "Change page:           Go back:                  ", new Vector2(640 - (tinyCreditsFont.MeasureString("Change page:           Go back:                  ").X / 2) + 2, 607),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    // The D-pad icon sits in the first gap.
                    spriteBatch.Draw(xbcDPadLeftRight, new Rectangle(592, 600, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                    // The B icon sits in the second gap.
                    spriteBatch.Draw(xbcB, new Rectangle(745, 600, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                    //Page arrows
                    if (tutorialPage > 1)
                    {
                        // The left arrow appears from page 2 onward.
                        spriteBatch.Draw(songselect_arrow_left, new Rectangle(74, 258, 200, 200), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.69f);
                    }
                    // The right arrow disappears on page 4.
                    if (tutorialPage < 4)
                    {
                        // The right arrow at x=1005, at depth 0.69.
                        spriteBatch.Draw(songselect_arrow_right, new Rectangle(1005, 258, 200, 200), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.69f);
                    }
                    //Page-specific stuff
                    switch (tutorialPage)
                    {
                        // Pages 1 to 3 place an illustration on the right, spanning x=780 to 1071,
                        // and left-aligned text starting at (206, 130).
                        case 1:
                            // The page 1 illustration is 291x360, at depth 0.7.
                            spriteBatch.Draw(tutorial_1, new Rectangle(780, 194, 291, 360), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.7f);
                            // The text is broken into lines with \n. DrawString does not wrap, so
                            // these breaks alone decide how far right each line reaches.
                            spriteBatch.DrawString(tutorialFont, "During gameplay, you can move the colored\nblocks around the play area by swapping them\nwith adjacent blocks.  As the song plays, special\nBEAT BLOCKS will appear on the play field and\nwill eventually explode in time with the music.\nWhen a BEAT BLOCK explodes, it will destroy\nthe four blocks adjacent to it, which will each\nrespectively chain onto any neighboring blocks\nthat have the same color.  Larger chains yield\nmore points!  However, if a BEAT BLOCK\nexplodes without any significant chains\nattached to it, you will lose a small quantity of\nlife.  Listen to the music to anticipate upcoming\nexplosions and make sure that your chains are\nconstructed in time!  If your life reaches zero,\nyou fail the stage and must try again.", new Vector2(206, 130),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.7f);
                            // Shadow of the page text, shifted 2 pixels to (208, 132).
                            spriteBatch.DrawString(tutorialFont, "During gameplay, you can move the colored\nblocks around the play area by swapping them\nwith adjacent blocks.  As the song plays, special\nBEAT BLOCKS will appear on the play field and\nwill eventually explode in time with the music.\nWhen a BEAT BLOCK explodes, it will destroy\nthe four blocks adjacent to it, which will each\nrespectively chain onto any neighboring blocks\nthat have the same color.  Larger chains yield\nmore points!  However, if a BEAT BLOCK\nexplodes without any significant chains\nattached to it, you will lose a small quantity of\nlife.  Listen to the music to anticipate upcoming\nexplosions and make sure that your chains are\nconstructed in time!  If your life reaches zero,\nyou fail the stage and must try again.", new Vector2(208, 132),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.71f);
                            // Ends page 1.
                            break;

                        // Page 2.
                        case 2:
                            // The page 2 illustration uses the same rectangle as page 1.
                            spriteBatch.Draw(tutorial_2, new Rectangle(780, 194, 291, 360), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.7f);
                            // The page 2 text includes a blank line made by a double \n.
                            spriteBatch.DrawString(tutorialFont, "During gameplay, you may also come across\nvarious MULTIPLIER BLOCKS.  When placed next\nto a chain line, multiplier blocks will multiply\nyour total chain score by the indicated amount.\nThey will not, however, continue the chain, so\nbe sure to place them near the ends of your\nchains.\n\nIn NORMAL MODE, you will slowly lose life over\ntime.  Successfully chaining blocks will increase\nyour life, while failing to do so will lower\nyour life further.  Survive until the end of the\nsong and go for the high score!", new Vector2(206, 130),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.7f);
                            // Shadow of the page 2 text.
                            spriteBatch.DrawString(tutorialFont, "During gameplay, you may also come across\nvarious MULTIPLIER BLOCKS.  When placed next\nto a chain line, multiplier blocks will multiply\nyour total chain score by the indicated amount.\nThey will not, however, continue the chain, so\nbe sure to place them near the ends of your\nchains.\n\nIn NORMAL MODE, you will slowly lose life over\ntime.  Successfully chaining blocks will increase\nyour life, while failing to do so will lower\nyour life further.  Survive until the end of the\nsong and go for the high score!", new Vector2(208, 132),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.71f);
                            // Ends page 2.
                            break;

                        // Page 3.
                        case 3:
                            // The page 3 illustration uses the same rectangle.
                            spriteBatch.Draw(tutorial_3, new Rectangle(780, 194, 291, 360), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.7f);
                            // The page 3 text has no automatic wrapping; its line lengths come
                            // only from the embedded breaks.
                            spriteBatch.DrawString(tutorialFont, "TIME ATTACK MODE is similar to NORMAL MODE, except that instead\nof aiming for the high score, you aim to clear a set number of blocks\nin the quickest time possible.  The game ends\nif your life runs out or you clear enough blocks.\n\nCHALLENGE MODE forces you to place Beat\nBlocks yourself by pressing the RIGHT\nSHOULDER button while still neutralizing the\nBeat Blocks that normally appear as a\npart of the music.  The \"BLOCKS\" indicator\nwill show how many Beat Blocks you currently\npossess.  Lay them down quickly, because\nholding on to too many can be deadly!", new Vector2(206, 130),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.7f);
                            // Shadow of the page 3 text.
                            spriteBatch.DrawString(tutorialFont, "TIME ATTACK MODE is similar to NORMAL MODE, except that instead\nof aiming for the high score, you aim to clear a set number of blocks\nin the quickest time possible.  The game ends\nif your life runs out or you clear enough blocks.\n\nCHALLENGE MODE forces you to place Beat\nBlocks yourself by pressing the RIGHT\nSHOULDER button while still neutralizing the\nBeat Blocks that normally appear as a\npart of the music.  The \"BLOCKS\" indicator\nwill show how many Beat Blocks you currently\npossess.  Lay them down quickly, because\nholding on to too many can be deadly!", new Vector2(208, 132),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.71f);
                            // Ends page 3.
                            break;

                        // Page 4.
                        case 4:
                            // Page 4 is a single controls image covering the whole panel
                            // rectangle, with no text.
                            spriteBatch.Draw(controls, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.7f);
                            // Ends page 4. A tutorialPage outside 1..4 still gets a header and
                            // arrows but no page content.
                            break;
                    }
                    // Ends the tutorial screen.
                    break;
                #endregion

                #region Options Menu
                // Options: six rows 60 pixels apart, from y=190 to y=490, chosen by optionNum.
                // Selection is shown by wrapping the row in "> " and " <" rather than by changing
                // the font. bgmString, sfxString and rumbleString are only read here.
                case GameState.OptionsMenu:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Controls text
                    spriteBatch.DrawString(tinyCreditsFont, "Choose options:                                Confirm:               Cancel:               ", new Vector2(640 - (tinyCreditsFont.MeasureString("Choose options:                                Confirm:               Cancel:               ").X / 2), 550),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);
                    // The hint line's gaps hold four icons at fixed x values: the two D-pad icons,
                    // then A and Start, then B.
                    spriteBatch.Draw(xbcDPadLeftRight, new Rectangle(470, 546, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);
                    // The up/down D-pad icon sits next to the left/right one, 60 pixels apart.
                    spriteBatch.Draw(xbcDPadUpDown, new Rectangle(530, 546, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);
                    // The A icon.
                    spriteBatch.Draw(xbcA, new Rectangle(590, 546, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);
                    // The Start icon sits at y=541, five pixels higher than the others.
                    spriteBatch.Draw(xbcStart, new Rectangle(757, 541, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);
                    // The B icon at x=917.
                    spriteBatch.Draw(xbcB, new Rectangle(917, 546, 40, 40), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);
                    //Options
                    //Option 1
                    if (optionNum == 1)
                    {
                        // The markers are added on both sides of the text and the whole string is
                        // measured, so the row stays centred when selected.
                        spriteBatch.DrawString(mainMenuFont, "> BGM VOLUME: " + bgmString + " <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> BGM VOLUME: " + bgmString + " <").X / 2),
                            190 - (mainMenuFont.MeasureString("> BGM VOLUME: " + bgmString + " <").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the selected music-volume row, shifted 5 pixels.
                        spriteBatch.DrawString(mainMenuFont, "> BGM VOLUME: " + bgmString + " <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> BGM VOLUME: " + bgmString + " <").X / 2) + 5,
                            190 - (mainMenuFont.MeasureString("> BGM VOLUME: " + bgmString + " <").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Unselected music-volume row, without markers.
                        spriteBatch.DrawString(mainMenuFont, "BGM VOLUME: " + bgmString, new Vector2(
                            640 - (mainMenuFont.MeasureString("BGM VOLUME: " + bgmString).X / 2),
                            190 - (mainMenuFont.MeasureString("BGM VOLUME: " + bgmString).Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the unselected row.
                        spriteBatch.DrawString(mainMenuFont, "BGM VOLUME: " + bgmString, new Vector2(
                            640 - (mainMenuFont.MeasureString("BGM VOLUME: " + bgmString).X / 2) + 5,
                            190 - (mainMenuFont.MeasureString("BGM VOLUME: " + bgmString).Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Option 2
                    if (optionNum == 2)
                    {
                        // Sound-effects row, selected, at y=250.
                        spriteBatch.DrawString(mainMenuFont, "> SFX VOLUME: " + sfxString + " <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> SFX VOLUME: " + sfxString + " <").X / 2),
                            250 - (mainMenuFont.MeasureString("> SFX VOLUME: " + sfxString + " <").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the selected sound-effects row.
                        spriteBatch.DrawString(mainMenuFont, "> SFX VOLUME: " + sfxString + " <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> SFX VOLUME: " + sfxString + " <").X / 2) + 5,
                            250 - (mainMenuFont.MeasureString("> SFX VOLUME: " + sfxString + " <").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Unselected sound-effects row.
                        spriteBatch.DrawString(mainMenuFont, "SFX VOLUME: " + sfxString, new Vector2(
                            640 - (mainMenuFont.MeasureString("SFX VOLUME: " + sfxString).X / 2),
                            250 - (mainMenuFont.MeasureString("SFX VOLUME: " + sfxString).Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the unselected sound-effects row.
                        spriteBatch.DrawString(mainMenuFont, "SFX VOLUME: " + sfxString, new Vector2(
                            640 - (mainMenuFont.MeasureString("SFX VOLUME: " + sfxString).X / 2) + 5,
                            250 - (mainMenuFont.MeasureString("SFX VOLUME: " + sfxString).Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Option 3
                    if (optionNum == 3)
                    {
                        // Rumble row, selected, at y=310.
                        spriteBatch.DrawString(mainMenuFont, "> RUMBLE: " + rumbleString + " <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> RUMBLE: " + rumbleString + " <").X / 2),
                            310 - (mainMenuFont.MeasureString("> RUMBLE: " + rumbleString + " <").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the selected rumble row.
                        spriteBatch.DrawString(mainMenuFont, "> RUMBLE: " + rumbleString + " <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> RUMBLE: " + rumbleString + " <").X / 2) + 5,
                            310 - (mainMenuFont.MeasureString("> RUMBLE: " + rumbleString + " <").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Unselected rumble row.
                        spriteBatch.DrawString(mainMenuFont, "RUMBLE: " + rumbleString, new Vector2(
                            640 - (mainMenuFont.MeasureString("RUMBLE: " + rumbleString).X / 2),
                            310 - (mainMenuFont.MeasureString("RUMBLE: " + rumbleString).Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the unselected rumble row.
                        spriteBatch.DrawString(mainMenuFont, "RUMBLE: " + rumbleString, new Vector2(
                            640 - (mainMenuFont.MeasureString("RUMBLE: " + rumbleString).X / 2) + 5,
                            310 - (mainMenuFont.MeasureString("RUMBLE: " + rumbleString).Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Option 4
                    if (optionNum == 4)
                    {
                        // Load row, selected, at y=370. It has no value text.
                        spriteBatch.DrawString(mainMenuFont, "> LOAD <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> LOAD <").X / 2),
                            370 - (mainMenuFont.MeasureString("> LOAD <").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the selected load row.
                        spriteBatch.DrawString(mainMenuFont, "> LOAD <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> LOAD <").X / 2) + 5,
                            370 - (mainMenuFont.MeasureString("> LOAD <").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Unselected load row.
                        spriteBatch.DrawString(mainMenuFont, "LOAD", new Vector2(
                            640 - (mainMenuFont.MeasureString("LOAD").X / 2),
                            370 - (mainMenuFont.MeasureString("LOAD").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the unselected load row.
                        spriteBatch.DrawString(mainMenuFont, "LOAD", new Vector2(
                            640 - (mainMenuFont.MeasureString("LOAD").X / 2) + 5,
                            370 - (mainMenuFont.MeasureString("LOAD").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Option 5
                    if (optionNum == 5)
                    {
                        // Save row, selected, at y=430.
                        spriteBatch.DrawString(mainMenuFont, "> SAVE <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> SAVE <").X / 2),
                            430 - (mainMenuFont.MeasureString("> SAVE <").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the selected save row.
                        spriteBatch.DrawString(mainMenuFont, "> SAVE <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> SAVE <").X / 2) + 5,
                            430 - (mainMenuFont.MeasureString("> SAVE <").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Unselected save row.
                        spriteBatch.DrawString(mainMenuFont, "SAVE", new Vector2(
                            640 - (mainMenuFont.MeasureString("SAVE").X / 2),
                            430 - (mainMenuFont.MeasureString("SAVE").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the unselected save row.
                        spriteBatch.DrawString(mainMenuFont, "SAVE", new Vector2(
                            640 - (mainMenuFont.MeasureString("SAVE").X / 2) + 5,
                            430 - (mainMenuFont.MeasureString("SAVE").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    //Option 6
                    if (optionNum == 6)
                    {
                        // Storage-device row, selected, at y=490. It is the last option.
                        spriteBatch.DrawString(mainMenuFont, "> CHOOSE STORAGE DEVICE <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> CHOOSE STORAGE DEVICE <").X / 2),
                            490 - (mainMenuFont.MeasureString("> CHOOSE STORAGE DEVICE <").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the selected storage row.
                        spriteBatch.DrawString(mainMenuFont, "> CHOOSE STORAGE DEVICE <", new Vector2(
                            640 - (mainMenuFont.MeasureString("> CHOOSE STORAGE DEVICE <").X / 2) + 5,
                            490 - (mainMenuFont.MeasureString("> CHOOSE STORAGE DEVICE <").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    else
                    {
                        // Unselected storage row.
                        spriteBatch.DrawString(mainMenuFont, "CHOOSE STORAGE DEVICE", new Vector2(
                            640 - (mainMenuFont.MeasureString("CHOOSE STORAGE DEVICE").X / 2),
                            490 - (mainMenuFont.MeasureString("CHOOSE STORAGE DEVICE").Y / 2)),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                        // Shadow of the unselected storage row.
                        spriteBatch.DrawString(mainMenuFont, "CHOOSE STORAGE DEVICE", new Vector2(
                            640 - (mainMenuFont.MeasureString("CHOOSE STORAGE DEVICE").X / 2) + 5,
                            490 - (mainMenuFont.MeasureString("CHOOSE STORAGE DEVICE").Y / 2) + 5),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.11f);
                    }
                    // An optionNum outside 1..6 shows every row without markers.
                    break;
                #endregion

                #region HighScores
                // Records: one page per stage, chosen by highScorePage in 1..5, with a 3x4 table
                // of modes by difficulties below the stage banner.
                case GameState.HighScores:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Header text
                    spriteBatch.DrawString(menuHeaderFont, "- RECORDS -", new Vector2(640 - (menuHeaderFont.MeasureString("- RECORDS -").X / 2), 85),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Header shadow, shifted 4 pixels.
                    spriteBatch.DrawString(menuHeaderFont, "- RECORDS -", new Vector2(640 - (menuHeaderFont.MeasureString("- RECORDS -").X / 2) + 4, 89),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    //Main panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
                    // The records background at 0.9 sits in front of the panel at 0.91.
                    spriteBatch.Draw(highscore_background, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                    // The gloss at 0.6 sits over the table text at 0.8.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    //Difficulty arrows
                    if (highScorePage > 1)
                    {
                        // On this screen the arrows sit beside the banner, at y=143, instead of at
                        // mid-screen.
                        spriteBatch.Draw(songselect_arrow_left, new Rectangle(210, 143, 200, 200), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.69f);
                    }
                    // The right arrow shows on pages 1 to 4. On page 5 it shows only if stage 5 is
                    // unlocked in at least one of the three modes.
                    if (highScorePage < 5 || (highScorePage == 5 && (stage5UnlockStatus[0] || stage5UnlockStatus[1] || stage5UnlockStatus[2])))
                    {
                        // The right arrow at x=870, mirroring the left one at 210.
                        spriteBatch.Draw(songselect_arrow_right, new Rectangle(870, 143, 200, 200), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.69f);
                    }
                    //Track name
                    switch (highScorePage)
                    {
                        // Page 1 shows the stage 1 banner.
                        case 1:
                            // Banner tinted to grey 140.
                            spriteBatch.Draw(hiphop_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)140, (byte)140, (byte)140), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=641.
                            spriteBatch.DrawString(hipHopFont, "Hip-Hop", new Vector2(641 - (hipHopFont.MeasureString("Hip-Hop").X / 2), 178),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(hipHopFont, "Hip-Hop", new Vector2(641 - (hipHopFont.MeasureString("Hip-Hop").X / 2) + 5, 183),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends page 1.
                            break;

                        // Page 2.
                        case 2:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(minimaltechno_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // First word.
                            spriteBatch.DrawString(breakbeatFont, "Minimal", new Vector2(371, 157),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the first word.
                            spriteBatch.DrawString(breakbeatFont, "Minimal", new Vector2(376, 162),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Second word.
                            spriteBatch.DrawString(breakbeatFont, "Techno", new Vector2(516, 232),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the second word.
                            spriteBatch.DrawString(breakbeatFont, "Techno", new Vector2(521, 237),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends page 2.
                            break;

                        // Page 3.
                        case 3:
                            // Banner tinted to grey 150.
                            spriteBatch.Draw(chiptune_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)150, (byte)150, (byte)150), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=641.
                            spriteBatch.DrawString(chiptuneFont, "Chiptune", new Vector2(641 - (chiptuneFont.MeasureString("Chiptune").X / 2), 197),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(chiptuneFont, "Chiptune", new Vector2(641 - (chiptuneFont.MeasureString("Chiptune").X / 2) + 5, 202),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends page 3.
                            break;

                        // Page 4.
                        case 4:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(trance_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=631.
                            spriteBatch.DrawString(tranceFont, "Trance", new Vector2(631 - (tranceFont.MeasureString("Trance").X / 2), 160),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(tranceFont, "Trance", new Vector2(631 - (tranceFont.MeasureString("Trance").X / 2) + 5, 165),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends page 4.
                            break;

                        // Page 5.
                        case 5:
                            // Banner tinted to grey 170.
                            spriteBatch.Draw(hardcore_banner, new Rectangle(361, 155, 558, 172), null, new Color((byte)170, (byte)170, (byte)170), 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                            // Title centred on x=639.
                            spriteBatch.DrawString(hardcoreFont, "Hardcore", new Vector2(639 - (hardcoreFont.MeasureString("Hardcore").X / 2), 192),
                                Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                            // Shadow of the title.
                            spriteBatch.DrawString(hardcoreFont, "Hardcore", new Vector2(639 - (hardcoreFont.MeasureString("Hardcore").X / 2) + 5, 197),
                                shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                            // Ends page 5.
                            break;
                    }

                    //High score table
                    for (int i = 0; i < 3; i++)
                    {
                        // Rows i are modes, matching modeNum-1 elsewhere, and columns j are the
                        // four difficulties. Each cell is right-aligned to end at x = 535 + 182j
                        // on row y = 435 + 60i. For i=2 and j=3, the text ends at x=1081 on y=555.
                        for (int j = 0; j < 4; j++)
                        {
                            // Row 1 holds times, the same mode that uses the time format on stage
                            // select.
                            if (i != 1)
                            {
                                // A stored score of zero or less leaves its cell empty.
                                if (scores[highScorePage - 1, i, j] > 0)
                                {
                                    // Points are right-aligned in their cell.
                                    spriteBatch.DrawString(creditsFont, scores[highScorePage - 1, i, j].ToString(), new Vector2(535 + (j * 182) - creditsFont.MeasureString(scores[highScorePage - 1, i, j].ToString()).X, 435 + (i * 60)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                                    // Shadow of the points, at +3.
                                    spriteBatch.DrawString(creditsFont, scores[highScorePage - 1, i, j].ToString(), new Vector2(535 + (j * 182) - creditsFont.MeasureString(scores[highScorePage - 1, i, j].ToString()).X + 3, 435 + (i * 60) + 3), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                                }
                            }
                            else
                            {
                                // A time of 600 seconds or more leaves its cell empty. For
                                // example, 125 shows as 2:05.
                                if (scores[highScorePage - 1, i, j] < 600)
                                {
                                    // The m:ss text is built twice, once to draw it and once to
                                    // measure it for right alignment.
                                    spriteBatch.DrawString(creditsFont, TimeSpan.FromSeconds(scores[highScorePage - 1, i, j]).Minutes.ToString() + ":" + TimeSpan.FromSeconds(scores[highScorePage - 1, i, j]).Seconds.ToString("00"), new Vector2(535 + (j * 182) - creditsFont.MeasureString(TimeSpan.FromSeconds(scores[highScorePage - 1, i, j]).Minutes.ToString() + ":" + TimeSpan.FromSeconds(scores[highScorePage - 1, i, j]).Seconds.ToString("00")).X, 435 + (i * 60)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                                    // Shadow of the time, at +3.
                                    spriteBatch.DrawString(creditsFont, TimeSpan.FromSeconds(scores[highScorePage - 1, i, j]).Minutes.ToString() + ":" + TimeSpan.FromSeconds(scores[highScorePage - 1, i, j]).Seconds.ToString("00"), new Vector2(535 + (j * 182) - creditsFont.MeasureString(TimeSpan.FromSeconds(scores[highScorePage - 1, i, j]).Minutes.ToString() + ":" + TimeSpan.FromSeconds(scores[highScorePage - 1, i, j]).Seconds.ToString("00")).X + 3, 435 + (i * 60) + 3), shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                                }
                            }
                        }
                    }
                    // Ends the records screen.
                    break;
                #endregion

                #region Credits
                // Credits: every element sits at a fixed distance from creditsOffset, so changing
                // that value scrolls the whole list together. All credits text is at depth 0, the
                // nearest layer, so it draws even over the fade overlay at 0.02.
                case GameState.Credits:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Credits text
                    spriteBatch.DrawString(creditsFont, "- BeatBlox -", new Vector2(640 - (creditsFont.MeasureString("- BeatBlox -").X / 2), creditsOffset - 200), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // Each entry pairs a role label at x=128 with a name right-aligned to end at
                    // x=1152 on the same y. For example, with creditsOffset at 720 this first
                    // entry sits at y=720, just below the visible area.
                    spriteBatch.DrawString(creditsFont, "GAME DESIGN & CONCEPT", new Vector2(128, creditsOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // The name is right-aligned against x=1152.
                    spriteBatch.DrawString(creditsFont, "Sam Porter", new Vector2(1152 - creditsFont.MeasureString("Sam Porter").X, creditsOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(tinyCreditsFont, "<http://developer.example>", new Vector2(1152 - tinyCreditsFont.MeasureString("<http://developer.example>").X, creditsOffset + 35), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // Entries are spaced 150 pixels apart.
                    spriteBatch.DrawString(creditsFont, "PROGRAMMING", new Vector2(128, creditsOffset + 150), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // The programming name, right-aligned.
                    spriteBatch.DrawString(creditsFont, "Sam Porter", new Vector2(1152 - creditsFont.MeasureString("Sam Porter").X, creditsOffset + 150), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // The smaller line under it, 35 pixels lower.
                    spriteBatch.DrawString(tinyCreditsFont, "<http://developer.example>", new Vector2(1152 - tinyCreditsFont.MeasureString("<http://developer.example>").X, creditsOffset + 185), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // The graphic design entry lists several names on the right side, 100 pixels
                    // apart.
                    spriteBatch.DrawString(creditsFont, "GRAPHIC DESIGN", new Vector2(128, creditsOffset + 300), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // First name.
                    spriteBatch.DrawString(creditsFont, "Chris Dalton", new Vector2(1152 - creditsFont.MeasureString("Chris Dalton").X, creditsOffset + 300), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Smaller line under the first name.
                    spriteBatch.DrawString(tinyCreditsFont, "<artist@school.example>", new Vector2(1152 - tinyCreditsFont.MeasureString("<artist@school.example>").X, creditsOffset + 335), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Second name, 100 pixels lower.
                    spriteBatch.DrawString(creditsFont, "Jordan Hale", new Vector2(1152 - creditsFont.MeasureString("Jordan Hale").X, creditsOffset + 400), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Third name.
                    spriteBatch.DrawString(creditsFont, "Morgan \"Echo\" Price", new Vector2(1152 - creditsFont.MeasureString("Morgan \"Echo\" Price").X, creditsOffset + 500), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Fourth name.
                    spriteBatch.DrawString(creditsFont, "Sam Porter", new Vector2(1152 - creditsFont.MeasureString("Sam Porter").X, creditsOffset + 600), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Smaller line under the fourth name.
                    spriteBatch.DrawString(tinyCreditsFont, "<http://developer.example>", new Vector2(1152 - tinyCreditsFont.MeasureString("<http://developer.example>").X, creditsOffset + 635), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // A centred section heading, 800 pixels below the first entry.
                    spriteBatch.DrawString(creditsFont, "- MUSIC PRODUCTION -", new Vector2(640 - (creditsFont.MeasureString("- MUSIC PRODUCTION -").X / 2), creditsOffset + 800), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // Song entries are 100 pixels apart, starting at creditsOffset+1000.
                    spriteBatch.DrawString(creditsFont, "HIP-HOP / The Theme", new Vector2(128, creditsOffset + 1000), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // A small note 245 pixels right of the label's start. This fixed offset only
                    // lines up with this label in this font.
                    spriteBatch.DrawString(tinyCreditsFont, "(Instrumental)", new Vector2(128 + 245, creditsOffset + 1035), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Song credit, right-aligned.
                    spriteBatch.DrawString(creditsFont, "Velvetone", new Vector2(1152 - creditsFont.MeasureString("Velvetone").X, creditsOffset + 1000), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Smaller line under the credit.
                    spriteBatch.DrawString(tinyCreditsFont, "<http://velvetone.example>", new Vector2(1152 - tinyCreditsFont.MeasureString("<http://velvetone.example>").X, creditsOffset + 1035), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // The spaces in this label leave room for the image drawn next.
                    spriteBatch.DrawString(creditsFont, "MINIMAL TECHNO /        Fresh", new Vector2(128, creditsOffset + 1100), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // creditsOffset is used in a Rectangle here, so it must be an integer. The
                    // image sits at x=543 (128+415), two pixels above the label's y, and moves
                    // with the rest of the list.
                    spriteBatch.Draw(tsuyu, new Rectangle(128 + 415, creditsOffset + 1098, 74, 38), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                    // Song credit, right-aligned.
                    spriteBatch.DrawString(creditsFont, "DJskyline", new Vector2(1152 - creditsFont.MeasureString("DJskyline").X, creditsOffset + 1100), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Smaller line under it.
                    spriteBatch.DrawString(tinyCreditsFont, "<http://djskyline.example>", new Vector2(1152 - tinyCreditsFont.MeasureString("<http://djskyline.example>").X, creditsOffset + 1135), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // Fourth song-production entry.
                    spriteBatch.DrawString(creditsFont, "CHIPTUNE / 4:51 PM", new Vector2(128, creditsOffset + 1200), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Its credit, right-aligned.
                    spriteBatch.DrawString(creditsFont, "Casey Rowan", new Vector2(1152 - creditsFont.MeasureString("Casey Rowan").X, creditsOffset + 1200), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // Fifth song-production entry.
                    spriteBatch.DrawString(creditsFont, "TRANCE / Kinetic Dream", new Vector2(128, creditsOffset + 1300), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Its credit.
                    spriteBatch.DrawString(creditsFont, "DJ Helix", new Vector2(1152 - creditsFont.MeasureString("DJ Helix").X, creditsOffset + 1300), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Smaller line under it.
                    spriteBatch.DrawString(tinyCreditsFont, "<http://djhelix.example>", new Vector2(1152 - tinyCreditsFont.MeasureString("<http://djhelix.example>").X, creditsOffset + 1335), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // Last song entry.
                    spriteBatch.DrawString(creditsFont, "HARDCORE / Save the Earth", new Vector2(128, creditsOffset + 1400), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Small note 285 pixels right of the label's start.
                    spriteBatch.DrawString(tinyCreditsFont, "(Unknown Remix)", new Vector2(128 + 285, creditsOffset + 1435), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Its credit, right-aligned.
                    spriteBatch.DrawString(creditsFont, "Dj Kestrel", new Vector2(1152 - creditsFont.MeasureString("Dj Kestrel").X, creditsOffset + 1400), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // Centred heading 300 pixels below the last song entry.
                    spriteBatch.DrawString(creditsFont, "- SPECIAL THANKS -", new Vector2(640 - (creditsFont.MeasureString("- SPECIAL THANKS -").X / 2), creditsOffset + 1700), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Centred entry under the heading.
                    spriteBatch.DrawString(creditsFont, "NightOwls", new Vector2(640 - (creditsFont.MeasureString("NightOwls").X / 2), creditsOffset + 1775), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Second centred entry, 100 pixels lower.
                    spriteBatch.DrawString(creditsFont, "Taylor Quinn", new Vector2(640 - (creditsFont.MeasureString("Taylor Quinn").X / 2), creditsOffset + 1875), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // A centred line at creditsOffset+2000.
                    spriteBatch.DrawString(creditsFont, "Soundtrack available for download at", new Vector2(640 - (creditsFont.MeasureString("Soundtrack available for download at").X / 2), creditsOffset + 2000), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // The following centred line, 50 pixels lower.
                    spriteBatch.DrawString(creditsFont, "<http://developer.example/beatblox>", new Vector2(640 - (creditsFont.MeasureString("<http://developer.example/beatblox>").X / 2), creditsOffset + 2050), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                    // The final line sits at creditsOffset+2300. The list is fully off the top of
                    // the screen once creditsOffset drops below -2300 minus this line's height.
                    spriteBatch.DrawString(creditsFont, "THANK YOU FOR PLAYING!!!", new Vector2(640 - (creditsFont.MeasureString("THANK YOU FOR PLAYING!!!").X / 2), creditsOffset + 2300), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                    // Ends the credits screen.
                    break;
                #endregion

                #region Unlock Code
                // Unlock code screen: a panel with a status message and a hint for returning to
                // the main menu.
                case GameState.UnlockCodeScreen:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Main panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
                    // The gloss at 0.6 sits over the panel.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    //Header text
                    spriteBatch.DrawString(menuHeaderFont, "- UNLOCK CODE ENTRY -", new Vector2(640 - (menuHeaderFont.MeasureString("- UNLOCK CODE ENTRY -").X / 2), 90),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Header shadow, shifted 4 pixels.
                    spriteBatch.DrawString(menuHeaderFont, "- UNLOCK CODE ENTRY -", new Vector2(640 - (menuHeaderFont.MeasureString("- UNLOCK CODE ENTRY -").X / 2) + 4, 94),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    // unlockedAll switches the centre message between the entry prompt and the
                    // success notice.
                    if (!unlockedAll)
                    {
                        // Prompt centred at y=330.
                        spriteBatch.DrawString(creditsFont, "Enter your code at any time.", new Vector2(640 - (creditsFont.MeasureString("Enter your code at any time.").X / 2), 330),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Two-pixel shadow of the prompt.
                        spriteBatch.DrawString(creditsFont, "Enter your code at any time.", new Vector2(640 - (creditsFont.MeasureString("Enter your code at any time.").X / 2) + 2, 333),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    }
                    else
                    {
                        // Success notice in the same position.
                        spriteBatch.DrawString(creditsFont, "- UNLOCK SUCCESSFUL -", new Vector2(640 - (creditsFont.MeasureString("- UNLOCK SUCCESSFUL -").X / 2), 330),
                            Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                        // Shadow of the success notice.
                        spriteBatch.DrawString(creditsFont, "- UNLOCK SUCCESSFUL -", new Vector2(640 - (creditsFont.MeasureString("- UNLOCK SUCCESSFUL -").X / 2) + 2, 333),
                            shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    }
                    // The trailing spaces leave room for the Start icon.
                    spriteBatch.DrawString(tinyCreditsFont, "Return to main menu:                  ", new Vector2(640 - (tinyCreditsFont.MeasureString("Return to main menu:                  ").X / 2), 585),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // A 50x50 Start icon at depth 0.2, in front of the gloss.
                    spriteBatch.Draw(xbcStart, new Rectangle(710, 570, 50, 50), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);
                    // Ends the unlock code screen.
                    break;
                #endregion

                #region Controller Disconnected
                // Controller-disconnected screen: the panel, a header and a one-line instruction.
                case GameState.Disconnected:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Main panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
                    // The gloss at 0.6 sits over the panel.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    //Header text
                    spriteBatch.DrawString(menuHeaderFont, "- CONTROLLER DISCONNECTED -", new Vector2(640 - (menuHeaderFont.MeasureString("- CONTROLLER DISCONNECTED -").X / 2), 90),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Header shadow, shifted 4 pixels.
                    spriteBatch.DrawString(menuHeaderFont, "- CONTROLLER DISCONNECTED -", new Vector2(640 - (menuHeaderFont.MeasureString("- CONTROLLER DISCONNECTED -").X / 2) + 4, 94),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    // Instruction centred at y=360, the screen's vertical middle.
                    spriteBatch.DrawString(creditsFont, "Please connect a controller and press A.", new Vector2(640 - (creditsFont.MeasureString("Please connect a controller and press A.").X / 2), 360),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Two-pixel shadow of the instruction.
                    spriteBatch.DrawString(creditsFont, "Please connect a controller and press A.", new Vector2(640 - (creditsFont.MeasureString("Please connect a controller and press A.").X / 2) + 2, 363),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    // Ends the disconnected screen.
                    break;
                #endregion

                #region Congratulatory Message
                // Congratulation screen: a header, a long message in the panel, and an A icon at
                // the bottom right.
                case GameState.AnotherMessage:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Header text
                    spriteBatch.DrawString(menuHeaderFont, "- CONGRATULATIONS -", new Vector2(640 - (menuHeaderFont.MeasureString("- CONGRATULATIONS -").X / 2), 80),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Header shadow, shifted 4 pixels.
                    spriteBatch.DrawString(menuHeaderFont, "- CONGRATULATIONS -", new Vector2(640 - (menuHeaderFont.MeasureString("- CONGRATULATIONS -").X / 2) + 4, 84),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    //Main panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                    // The panel on this screen uses depth 0.9 rather than 0.91. It still sorts
                    // behind the message at 0.65 and the gloss at 0.6.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    //Message text
                    spriteBatch.DrawString(creditsFont, "Congratulations!\n\nYou have cleared a song on HARD\ndifficulty.  A new, harder difficulty\nlevel is available.  To access ANOTHER\ndifficulty, select HARD difficulty on the\nStage Select screen and press DOWN\nfive times in a row.\n\nGood luck -- you're going to need it!", new Vector2(200, 150),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.65f);
                    // The message is left-aligned at (200, 150) with line breaks built into the
                    // string. Its shadow is shifted 5 pixels at 0.66.
                    spriteBatch.DrawString(creditsFont, "Congratulations!\n\nYou have cleared a song on HARD\ndifficulty.  A new, harder difficulty\nlevel is available.  To access ANOTHER\ndifficulty, select HARD difficulty on the\nStage Select screen and press DOWN\nfive times in a row.\n\nGood luck -- you're going to need it!", new Vector2(200 + 5, 150 + 5),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.66f);
                    // A 50x50 A icon near the panel's bottom-right corner.
                    spriteBatch.Draw(xbcA, new Rectangle(1042, 550, 50, 50), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                    // Ends the congratulation screen.
                    break;
                #endregion

                #region Alternate SaveWarning
                // Save warning screen: the same structure as the congratulation screen, with a
                // different header and message.
                case GameState.SaveWarning:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Header text
                    spriteBatch.DrawString(menuHeaderFont, "- WARNING -", new Vector2(640 - (menuHeaderFont.MeasureString("- WARNING -").X / 2), 80),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Header shadow, shifted 4 pixels.
                    spriteBatch.DrawString(menuHeaderFont, "- WARNING -", new Vector2(640 - (menuHeaderFont.MeasureString("- WARNING -").X / 2) + 4, 84),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    //Main panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                    // The gloss at 0.6 sits in front of the message at 0.65.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    //Message text
                    spriteBatch.DrawString(creditsFont, "Saving and loading will be unavailable\nunless you are signed in under\na valid user profile with a valid\nstorage device selected.\n\nIf you later wish to adjust these\nsettings, you may do so via the\nOptions menu.", new Vector2(200, 200),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.65f);
                    // The message is left-aligned at (200, 200) with line breaks built in. Its
                    // shadow is shifted 3 pixels.
                    spriteBatch.DrawString(creditsFont, "Saving and loading will be unavailable\nunless you are signed in under\na valid user profile with a valid\nstorage device selected.\n\nIf you later wish to adjust these\nsettings, you may do so via the\nOptions menu.", new Vector2(200 + 3, 200 + 3),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.66f);
                    // The A icon is in the same corner as on the congratulation screen.
                    spriteBatch.Draw(xbcA, new Rectangle(1042, 550, 50, 50), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                    // Ends the save warning screen.
                    break;
                #endregion

                #region Need Privileges
                // Purchase-error screen: the panel, a header, a multi-line explanation and an A
                // icon.
                case GameState.NeedPrivileges:
                    //Background
                    spriteBatch.Draw(background, new Rectangle(0, 0, 1280, 720), null, new Color((byte)90, (byte)90, (byte)90, (byte)255), 0f, Vector2.Zero, SpriteEffects.None, 1.0f);
                    //Main panel
                    spriteBatch.Draw(menu_info_panel, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
                    // The gloss at 0.6 sits over the panel.
                    spriteBatch.Draw(songselect_gloss, new Rectangle(128, 72, 1024, 576), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.6f);
                    //Header text
                    spriteBatch.DrawString(menuHeaderFont, "- PURCHASE ERROR -", new Vector2(640 - (menuHeaderFont.MeasureString("- PURCHASE ERROR -").X / 2), 90),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // Header shadow, shifted 4 pixels.
                    spriteBatch.DrawString(menuHeaderFont, "- PURCHASE ERROR -", new Vector2(640 - (menuHeaderFont.MeasureString("- PURCHASE ERROR -").X / 2) + 4, 94),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    // The explanation is left-aligned at (200, 250) with line breaks built into
                    // the string.
                    spriteBatch.DrawString(creditsFont, "The currently active profile is not a\nLIVE profile or does not have the\nprivileges to purchase content.  Please\nlog in to a profile that has permission\nto purchase content in order to buy\nthe full version.", new Vector2(200, 250),
                        Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
                    // This shadow is shifted only down, by 3 pixels, with no horizontal offset.
                    spriteBatch.DrawString(creditsFont, "The currently active profile is not a\nLIVE profile or does not have the\nprivileges to purchase content.  Please\nlog in to a profile that has permission\nto purchase content in order to buy\nthe full version.", new Vector2(200, 250 + 3),
                        shadowColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.51f);
                    // The A icon is in the same corner used by the other message screens.
                    spriteBatch.Draw(xbcA, new Rectangle(1042, 550, 50, 50), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                    // Ends the last state case.
                    break;
                    #endregion
            }
            // End sorts everything queued since Begin by depth and submits it to the device. It
            // must run after every drawing call of the frame.
            spriteBatch.End();
            // base.Draw lets the framework draw any registered drawable game components after this
            // frame's screen.
            base.Draw(gameTime);
        }
    }
}
