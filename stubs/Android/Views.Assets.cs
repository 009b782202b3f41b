// Stand-in for the view members the asset screens call: a view's window token and right edge, a
// text field's compound drawables (read from its layout's drawableLeft/Top/Right/Bottom), a
// drawable's bounds and alpha, and RecyclerView's child position.
using System;
using System.Linq;
using System.Xml.Linq;
using StandIn;

namespace Android.Views
{
    public partial class View
    {
        sealed class WindowBinder : Android.OS.IBinder { }
        static readonly Android.OS.IBinder window = new WindowBinder();
        public Android.OS.IBinder WindowToken => window;
        public int Right => Left + Width;
    }
}

namespace Android.Widget
{
    public partial class TextView : Android.Views.IXmlConfigured
    {
        readonly Android.Graphics.Drawables.Drawable[] compound = new Android.Graphics.Drawables.Drawable[4];
        public Android.Graphics.Drawables.Drawable[] GetCompoundDrawables() { return compound; }

        void Android.Views.IXmlConfigured.Configure(XElement e, Func<string, string> resolve)
        {
            XNamespace a = "http://schemas.android.com/apk/res/android";
            string[][] sides = { new[] { "drawableLeft", "drawableStart" }, new[] { "drawableTop" }, new[] { "drawableRight", "drawableEnd" }, new[] { "drawableBottom" } };
            for (int i = 0; i < 4; i++)
            {
                string d = sides[i].Select(n => (string)e.Attribute(a + n)).FirstOrDefault(s => s != null);
                if (d != null) compound[i] = Android.Content.Res.Resources.Instance.GetDrawable(Host.ResValue("Drawable", d.Split('/')[1]));
            }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable
    {
        public Rect Bounds => new Rect(0, 0, IntrinsicWidth, IntrinsicHeight);
        public void SetAlpha(int alpha) { Alpha = alpha; }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView
    {
        public int GetChildPosition(Android.Views.View child) { return GetChildAdapterPosition(child); }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView
    {
        Android.Widget.EditText srcText;

        /// <summary>The search box's own text field (search_src_text), as the pickers look it up.</summary>
        public override Android.Views.View Find(Func<Android.Views.View, bool> match)
        {
            srcText ??= new Android.Widget.EditText(Context) { Id = Host.ResValue("Id", "search_src_text") };
            return base.Find(match) ?? (match(srcText) ? srcText : null);
        }
    }
}
