/*
 * Bundles one song's notes, background, life drain and boost amounts, elapsed time and tempo,
 * recomputing the beat length whenever BPM is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace BeatBlox
{
    public struct SongData
    {
        public string songInfo;

        public Note[] notes;

        public Texture2D backgroundImage;

        public float lifeDrainPerBeat;
        public float lifeBoostPerBlock;
        public float lifeDrainPerBadChain;
        public float lifeDrainForTooManyBlocksInHand;

        public double songTimeElapsed;

        /// <summary>
        /// Only the BPM setter updates this, so writing it directly lets the two disagree.
        /// </summary>
        public float millisecondsPerBeat; 
        public float BPM
        {
            get
            {
                return _bpm;
            }
            set
            {
                _bpm = value;
                // At 120 BPM: 120 / 60 = 2 beats per second, 1000 / 2 = 500 ms. A BPM of 0 gives
                // float infinity, not an exception.
                millisecondsPerBeat = 1000 / ((_bpm / 60));
            }
        }
        private float _bpm;

        public int timeUntilNextChain;
    }
}
