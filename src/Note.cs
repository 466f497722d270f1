/*
 * Holds one note's beat and timer values, whether it is still active, and an optional grid cell.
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
    public struct Note
    {
        public float beat;
        public float timer;

        /// <summary>
        /// Both constructors set this to true, while default(Note) leaves it false with location
        /// (0, 0).
        /// </summary>
        public bool active;
        public Point location;

        public Note(float beat, float timer)
        {
            this.beat = beat;
            this.timer = timer;
            this.active = true;
            // (-1, -1) lies outside the 0-based grid, marking a note with no cell.
            this.location = new Point(-1, -1);
        }

        public Note(float beat, float timer, Point location)
        {
            this.beat = beat;
            this.timer = timer;
            this.active = true;
            this.location = location;
        }
    }
}
