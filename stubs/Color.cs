// Stand-in for the game engine's colour type (Microsoft.Xna.Framework.Color): only the colour the
// plug-in sends its messages in.
namespace Microsoft.Xna.Framework
{
    public readonly record struct Color(byte R, byte G, byte B)
    {
        public static Color MediumVioletRed => new Color(199, 21, 133);
    }
}
