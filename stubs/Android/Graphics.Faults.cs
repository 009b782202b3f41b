// Stand-in for AndroidX.Core's DrawableCompat and the drawable members the repair teams' map (TPCMapFragment) calls.
namespace AndroidX.Core.Graphics.Drawable
{
    public static partial class DrawableCompat
    {
        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) { drawable.SetTint(tint); }
    }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable
    {
        public void Draw(Android.Graphics.Canvas canvas) { }
    }
}
