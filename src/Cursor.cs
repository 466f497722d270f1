/*
 * Tracks a cursor cell on a grid 10 columns wide and 8 rows tall, moves it by direction strings
 * without leaving that grid, and draws its texture at the matching screen spot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BeatBlox
{
    public class Cursor
    {
        Texture2D cursorTexture;   

        /// <summary>
        /// The constructor overwrites this value, so every cursor starts at (4, 3).
        /// </summary>
        public Point position = new Point(4, 5);

        public Cursor(Texture2D tex)
        {
            cursorTexture = tex;
            position = new Point(4, 3);
        }

        /// <summary>
        /// Only these exact lowercase strings do anything; any other string leaves the position
        /// unchanged. Each case keeps X within 0..9 and Y within 0..7.
        /// </summary>
        public void Move(string direction)
        {
            switch (direction)
            {
                case "up":
                    if (position.Y > 0)
                        position.Y--;
                    break;

                case "down":
                    if (position.Y < 7)
                        position.Y++;
                    break;

                case "right":
                    if (position.X < 9)
                        position.X++;
                    break;

                case "left":
                    if (position.X > 0)
                        position.X--;
                    break;

                // A diagonal move happens only if both axes have room, so at (0, 7) "down-left"
                // does nothing rather than sliding along an edge.
                case "down-left":
                    if (position.Y < 7 && position.X > 0) { position.Y++; position.X--; }
                    break;

                case "down-right":
                    if (position.Y < 7 && position.X < 9) { position.Y++; position.X++; }
                    break;

                case "up-left":
                    if (position.Y > 0 && position.X > 0) { position.Y--; position.X--; }
                    break;

                case "up-right":
                    if (position.Y > 0 && position.X < 9) { position.Y--; position.X++; }
                    break;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Color color)
        {
            // Each cell is 48 pixels, so cell (4, 3) is drawn at (GRID_X + 165, 282); depth 0.3
            // matters only when the batch sorts by depth.
            spriteBatch.Draw(cursorTexture, new Vector2(BeatBlox.GRID_X + ((position.X) * 48)-27, 165 + ((position.Y) * 48)-27), null, color, 0, Vector2.Zero, 1, SpriteEffects.None, 0.3f);
        }
    }
}
