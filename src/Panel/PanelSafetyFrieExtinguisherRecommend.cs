/*
 * Shows a static recommendation layout in a title-less, animated dialog that closes when its text
 * view is tapped. The class and its overrides are marked obsolete.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using CyviMex.Helpers;

namespace CyviMex.Panel
{
    [Obsolete]
    public class PanelSafetyFrieExtinguisherRecommend : DialogFragment
    {
        TextView close;
        [Obsolete]
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        [Obsolete]
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.panel_safety_fire_extinguisher_recommend_layout, container, false);
            // The tap target is the view with ID textShowPlace, held in a field named close.
            close = view.FindViewById<TextView>(Resource.Id.textShowPlace);
            close.Click += delegate
            {
                this.Dismiss();
            };

            return view;
        }

        [Obsolete]
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // The feature request and animation come before the base call, which installs the
            // dialog content. Requesting a window feature after content is added throws.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.dialog_animation_2;
            base.OnActivityCreated(savedInstanceState);

        }


    }
}
