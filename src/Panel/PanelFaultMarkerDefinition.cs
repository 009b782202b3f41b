/*
 * Shows a dialog fragment inflated from the panel fault marker layout, with no title bar and the
 * dialog_animation style for its window transitions.
 */
using Android.App;
using Android.OS;
using Android.Views;

namespace CyviMex.Panel
{
    public class PanelFaultMarkerDefinition : DialogFragment
    {        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_panel_fault_marker_defination, container, false);
            
            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // This must run before base.OnActivityCreated, which sets the dialog's content; asking
            // for a window feature after content is added makes Android throw.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.dialog_animation;
        }
    }
}
