// Stand-in for Android.Content.DialogClickEventArgs (the dialog button click arguments live in
// Android.Content, as the asset filter names them).
namespace Android.Content
{
    public partial class DialogClickEventArgs : System.EventArgs
    {
        public int Which { get; }
        public DialogClickEventArgs(int which) { Which = which; }
    }
}
