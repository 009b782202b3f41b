/*
 * Fragment that only inflates the UnderConstruction layout. Its string constructor stores a value
 * in passVal, but nothing shown reads it. SendErrorException reports exceptions under this page's
 * code.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using CyviMex.Helpers;
using System.Diagnostics;
using System;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace CyviMex.Fragments
{
    public class UnderConstructionFragment : Fragment
    {
        string pageCode = "M408";
        string passVal = "";
        public UnderConstructionFragment()
        {
        }
        /// <summary>
        /// The value is kept only in a field, not in Arguments, so a re-created instance has
        /// passVal set to "".
        /// </summary>
        public UnderConstructionFragment(string qtVal1)
        {
            passVal = qtVal1;

        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.UnderConstruction, container, false);
            return view;

        }
        /// <summary>
        /// Reports the top frame's file line number with pageCode and swallows any failure while
        /// reporting.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var st = new StackTrace(ex, true);
                var frame = st.GetFrame(0);
                var line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, pageCode, ex, line).Execute();
            }
            catch (Exception) { }
        }

    }
}
