// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Net (Xbox LIVE networking), which MonoGame does not have.
// The game only names the namespace in a using directive; it calls nothing in it.
namespace Microsoft.Xna.Framework.Net
{
}
