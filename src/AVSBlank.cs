/*
 * Activity with no layout that finishes itself during creation, so it closes as soon as it starts.
 */
using Android.App;
using Android.OS;

namespace CyviMex
{
    [Activity]
    public class AVSBlank : Android.App.Activity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Finish();
        }
    }
}
