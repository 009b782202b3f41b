/*
 * Shows the accident recommendation layout as a dialog with no title bar and a custom window
 * animation, closed by tapping its close text.
 */
using Android.App;

using Android.Views;
using Android.Widget;

namespace CyviMex
{
    public class PanelAccidentRecommend : DialogFragment
    {

        TextView close;
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                Android.OS.Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_accident_recommend, container, false);

            close = view.FindViewById<TextView>(Resource.Id.close);
            close.Click += delegate {
                Dismiss();
            };

            return view;
        }
        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            // The title feature must be requested before the base call gives the dialog its
            // content view.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);

            // Set after the base call, once the dialog window is fully set up.
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.GrabBottomSheetDialogStyle;
        }


    }
}
