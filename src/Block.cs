/*
 * Represents one grid block and animates it: an optional delayed explosion from a sprite sheet, a
 * grey pulse that quickens as timer falls, a slide that eases drawOffset back to zero, and a
 * fade-in that shrinks from triple size while turning opaque. Update advances each effect from
 * elapsed milliseconds, each with its own accumulator. Draw only reads that state, except that it
 * disables the block once the explosion reaches frame (3,3). Color 6 is a larger block drawn from
 * a 96-pixel texture region around its 48-pixel cell and scaled by the caller's beatBlockScale.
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
    public class Block
    {
        Texture2D textureImage;
        Texture2D explosionTexture;

        public int color;
        public float timer;
        public int multiplier;
        public Point currentFrame = Point.Zero;
        public Point sheetSize;
        public int disabledTimer = -800;
        int timeSinceLastFrame;
        int timeSinceLastMovement;
        int millisecondsPerFrame;
        int fadeTimer;
        
        public bool disabled;
        public bool exploding;
        public float explodeCountdown;
        public Vector2 drawOffset = Vector2.Zero;
        public float drawLayer = .8f;

        /// <summary>
        /// Slide speed is 10 pixels every 15 ms.
        /// </summary>
        int moveMillisecondsPerFrame = 15;
        int pixelsPerFrame = 10; //how many pixels to move per frame
        /// <summary>
        /// Fade speed is 12 alpha every 16 ms, starting from 1.
        /// </summary>
        int fadeIncrement = 12;
        int fadeDelay = 16;
        int fadeAlphaValue = 1;

        /// <summary>
        /// Starts at 3 and falls to 1 as fadeAlphaValue reaches 255.
        /// </summary>
        float scale = 3; //used for fading in
        /// <summary>
        /// Grey level of the color-6 pulse, kept between 50 and 255.
        /// </summary>
        int pulseFadeValue = 255;

        int redPulseCountdown = 20;

        bool redGoingDown = true;
        bool fadingIn = true;

        /// <summary>
        /// Only stores the arguments; sheetSize and explodeCountdown stay zero until the caller
        /// sets them, so a block built with exploding true starts its animation with no delay.
        /// </summary>
        public Block(Texture2D textureImage, int color, int multiplier, float timer, int millisecondsPerFrame, bool disabled, bool exploding, Texture2D explosionTexture)
        {
            this.textureImage = textureImage;
            this.color = color;
            this.multiplier = multiplier;
            this.timer = timer;
            this.millisecondsPerFrame = millisecondsPerFrame;
            this.disabled = disabled;
            this.exploding = exploding;
            this.explosionTexture = explosionTexture;
        }
        public void Update(GameTime gameTime)
        {
            if (exploding) //if exploding, make explosion animation
            {
                // While explodeCountdown is above zero, Draw still shows the ordinary sprite.
                if (explodeCountdown > 0) //wait a bit before exploding
                {
                    explodeCountdown -= gameTime.ElapsedGameTime.Milliseconds;
                }
                else
                {
                    timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds; //increment the frame counter
                    if (timeSinceLastFrame >= millisecondsPerFrame)
                    {
                        // Subtracting keeps leftover time so frames don't drift. Frames step along
                        // a row, then down to the next row, and wrap to (0,0); if sheetSize is
                        // still zero, the frame stays at (0,0).
                        timeSinceLastFrame -= millisecondsPerFrame; //reset the frame counter

                        //Increment the frame
                        ++currentFrame.X;
                        if (currentFrame.X >= sheetSize.X)
                        {
                            currentFrame.X = 0;
                            ++currentFrame.Y;
                            if (currentFrame.Y >= sheetSize.Y)
                            {
                                currentFrame.Y = 0;
                            }
                        }
                    }
                }
            }
            else if (!(currentFrame.Equals(Point.Zero)))
            {
                // A block that is not exploding always uses the first sprite cell, so any leftover
                // frame is cleared.
                currentFrame = Point.Zero;
            }

            // timer is only read here, never decremented; large values pulse slowly and small ones
            // swing hard.
            if (timer > 0)
            {
                redPulseCountdown -= gameTime.ElapsedGameTime.Milliseconds;
                if (redPulseCountdown <= 0)
                {
                    // Adds rather than resets, so each step stays on a 20 ms grid.
                    redPulseCountdown += 20;

                    // Step sizes per tick, down then up: above 24 they are 5 and 10, above 16 they
                    // are 10 and 15, above 8 they are 15 and 25, above 4 they are 50 and 50, and
                    // otherwise 100 and 100.
                    if (timer > 24)
                    {
                        if (redGoingDown)
                        {
                            pulseFadeValue -= 5;
                        }
                        else
                        {
                            pulseFadeValue += 10;
                        }
                    }
                    else if (timer > 16)
                    {
                        if (redGoingDown)
                        {
                            pulseFadeValue -= 10;
                        }
                        else
                        {
                            pulseFadeValue += 15;
                        }
                    }
                    else if (timer > 8)
                    {
                        if (redGoingDown)
                        {
                            pulseFadeValue -= 15;
                        }
                        else
                        {
                            pulseFadeValue += 25;
                        }
                    }
                    else if (timer > 4)
                    {
                        if (redGoingDown)
                        {
                            pulseFadeValue -= 50;
                        }
                        else
                        {
                            pulseFadeValue += 50;
                        }
                    }
                    else
                    {
                        if (redGoingDown)
                        {
                            pulseFadeValue -= 100;
                        }
                        else
                        {
                            pulseFadeValue += 100;
                        }
                    }

                    // Clamping at either bound flips direction, so the value bounces between 50
                    // and 255.
                    if (pulseFadeValue <= 50)
                    {
                        pulseFadeValue = 50;
                        redGoingDown = false;
                    }
                    else if (pulseFadeValue >= 255)
                    {
                        pulseFadeValue = 255;
                        redGoingDown = true;
                    }
                }
            }

            // Eases the block back into its cell by 10 px per 15 ms on each axis and clamps so it
            // stops exactly at zero; X = -48 goes -38, -28, -18, -8, 0 in five steps, about 75 ms.
            if (!drawOffset.Equals(Vector2.Zero))
            {
                timeSinceLastMovement += gameTime.ElapsedGameTime.Milliseconds;
                if (timeSinceLastMovement >= moveMillisecondsPerFrame)
                {
                    timeSinceLastMovement -= moveMillisecondsPerFrame;

                    if (drawOffset.X < 0) //if negative, move to the right a few pixels at a time until zero
                    {
                        drawOffset.X += pixelsPerFrame;
                        if (drawOffset.X > 0)
                        {
                            drawOffset.X = 0;
                        }
                    }
                    else if (drawOffset.X > 0) //else if postive, move to the left a few pixels at a time until zero
                    {
                        drawOffset.X -= pixelsPerFrame;
                        if (drawOffset.X < 0)
                        {
                            drawOffset.X = 0;
                        }
                    }
                    //do the same for y
                    if (drawOffset.Y < 0)
                    {
                        drawOffset.Y += pixelsPerFrame;
                        if (drawOffset.Y > 0)
                        {
                            drawOffset.Y = 0;
                        }
                    }
                    else if (drawOffset.Y > 0)
                    {
                        drawOffset.Y -= pixelsPerFrame;
                        if (drawOffset.Y < 0)
                        {
                            drawOffset.Y = 0;
                        }
                    }
                }
            }
            if (fadingIn)
            {
                fadeTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (fadeTimer >= fadeDelay)
                {
                    fadeTimer -= fadeDelay;
                    fadeAlphaValue += fadeIncrement;
                    // scale maps alpha 0..255 onto 3..1; after the first step alpha is 13 and
                    // scale about 2.9. It takes 22 steps, about 352 ms, to pass 255, where both
                    // values are clamped.
                    scale = 3 - (fadeAlphaValue / 255f) * 2;
                    if (fadeAlphaValue >= 255)
                    {
                        fadeAlphaValue = 255;
                        scale = 1;
                        fadingIn = false;
                    }
                }
            }
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 location, float beatBlockScale, int blackValue)
        {
            if (!disabled)
            {
               
                // Reaching frame (3,3) ends the block: it is disabled, and this last frame is
                // still drawn. Sheet cells are 128 px and are drawn shifted 40 px left and 35 px
                // up.
                if (exploding && explodeCountdown <= 0)
                {
                    if (currentFrame.X == 3 && currentFrame.Y == 3)
                    {
                        disabled = true;
                        exploding = false;
                        sheetSize = Point.Zero;
                    }
                    spriteBatch.Draw(explosionTexture, new Vector2(location.X - 40, location.Y - 35),
                        new Rectangle(currentFrame.X * 128, currentFrame.Y * 128, 128, 128), Color.White, 0, Vector2.Zero,
                        1, SpriteEffects.None, 0.7f);
                }
                else if (fadingIn && blackValue == 0)
                {
                    // The fade-in is drawn only when blackValue is 0; otherwise a fading block
                    // takes the normal branch below. Offsetting by (scale - 1) * 24 keeps the 48
                    // px sprite centred on location + 24: at scale 3 it starts 48 px up and left
                    // and spans 144 px. Color 6 uses a 96 px region offset by scale * 48 - 24,
                    // which centres it on the same point.
                    if (color != 6)
                        spriteBatch.Draw(textureImage, new Vector2(location.X - (scale - 1) * 24, location.Y - (scale - 1) * 24),
                            new Rectangle(0, 0, 48, 48), new Color(Color.White, (byte)fadeAlphaValue), 0, Vector2.Zero, scale, SpriteEffects.None, 0.71f);
                    else
                        spriteBatch.Draw(textureImage, new Vector2(location.X - (scale * 48 - 24), location.Y - (scale * 48 - 24)),
                            new Rectangle(0, 0, 96, 96), new Color(Color.White, (byte)fadeAlphaValue), 0, Vector2.Zero, scale, SpriteEffects.None, 0.715f);
                }
               
                else
                {
                    // The 48 px source cell comes from currentFrame, which Update keeps at zero
                    // unless the block is exploding, and the slide offset is added. Color 6 shifts
                    // by 24 + (beatBlockScale - 1) * 48, so its 96 px region scaled by
                    // beatBlockScale stays centred on location + 24, tinted grey by
                    // pulseFadeValue.
                    if (color != 6)
                        spriteBatch.Draw(textureImage, new Vector2(location.X + drawOffset.X, location.Y + drawOffset.Y),
                            new Rectangle(currentFrame.X * 48, currentFrame.Y * 48, 48, 48), Color.White, 0, Vector2.Zero,
                            1, SpriteEffects.None, drawLayer);
                    else
                        spriteBatch.Draw(textureImage, new Vector2(location.X + drawOffset.X - 24 - (beatBlockScale - 1) * 48, 
                            location.Y + drawOffset.Y - 24 - (beatBlockScale - 1) * 48), 
                            new Rectangle(0, 0, 96, 96), new Color((byte)pulseFadeValue, (byte)pulseFadeValue, (byte)pulseFadeValue), 0, Vector2.Zero,
                            beatBlockScale, SpriteEffects.None, 0.72f);
                }
                    
            }
        }
    }
}
