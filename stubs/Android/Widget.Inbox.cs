// Stand-in for Android.Widget.TextView's single-line mode (the inbox rows collapse and expand their text).
namespace Android.Widget
{
    public partial class TextView
    {
        public bool SingleLine { get; private set; }
    }
}
