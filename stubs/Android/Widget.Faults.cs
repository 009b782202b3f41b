// Stand-in for the view members the fault, repair-team and installation screens call: text
// alignment and ellipsis, image size limits, and clearing a RecyclerView's child-attach listeners.
namespace Android.Views
{
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    public partial class View
    {
        public TextAlignment TextAlignment { get; set; }
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        public int LineHeight { get; set; }
        public Android.Text.TextUtils.TruncateAt Ellipsize { get; set; }
    }

    public partial class ImageView
    {
        public int MaxWidth { get; private set; }
        public int MaxHeight { get; private set; }
        public void SetMaxWidth(int w) { MaxWidth = w; }
        public void SetMaxHeight(int h) { MaxHeight = h; }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView
    {
        public void ClearOnChildAttachStateChangeListeners() { attachListeners.Clear(); }
    }
}
