// Stand-in for the XNA 3.1 sprite batch states that MonoGame does not have: SpriteBlendMode, SaveStateMode
// and SpriteBatch.Begin(SpriteBlendMode, SpriteSortMode, SaveStateMode), handed on to MonoGame's Begin.
// XNA 3.1's AlphaBlend is non-premultiplied blending.
namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        AlphaBlend,
    }

    public enum SaveStateMode
    {
        /// <summary>
        /// XNA 3.1 also has SaveState, which restores the device state at End
        /// </summary>
        None,
    }

    public static class SpriteBatchExtensions
    {
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            spriteBatch.Begin(sortMode, BlendState.NonPremultiplied);
        }
    }
}
