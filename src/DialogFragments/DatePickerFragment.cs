/*
 * Date picker dialog that reports the picked date as text through the DateSelected event.
 * OnCreateView inflates the layout and hooks the select and close buttons. The select handler
 * builds a "day/month/year" string from the DatePicker and raises DateSelected, and both buttons
 * dismiss the dialog. OnActivityCreated removes the title bar and applies the dialog animation.
 */
using System;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using CyviMex.Helpers;
using System.Diagnostics;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace CyviMex.DialogFragments
{
    /// <summary>
    /// Carries the formatted date text to DateSelected subscribers.
    /// </summary>
    class DatePickerFragmentEventArgs : EventArgs
    {
        private string select_date_text;
        public string return_date_text
        {
            get { return select_date_text; }
            set { select_date_text = value; }
        }

        public DatePickerFragmentEventArgs(string sDate)
        {
            return_date_text = sDate;
        }
    }
    [Obsolete]
    class DatePickerFragment : Android.App.DialogFragment
    {
        DatePicker txtDatePicker;
        Button btnSelect;
        Button btnClose;

        DateTime startDate = DateTime.Now;

        /// <summary>
        /// Raised only by the select button, and only when at least one handler is subscribed.
        /// </summary>
        public event EventHandler<DatePickerFragmentEventArgs> DateSelected;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.date_picker_dl, container, false);
            txtDatePicker = view.FindViewById<DatePicker>(Resource.Id.datePicker_dl);           
           

            btnSelect = view.FindViewById<Button>(Resource.Id.dl_UpdateButton);
            btnClose = view.FindViewById<Button>(Resource.Id.dl_btn_Close);

            btnSelect.Click += OnDateSelected;
            btnClose.Click += OnDateClosed;


            return view;
        }

        private void OnDateSelected(object sender, EventArgs e)
        {
            // With no subscribers, nothing is formatted, but the dialog is still dismissed.
            if (DateSelected != null)
            {
                string year_ = txtDatePicker.Year.ToString();
                // DatePicker.Month is zero-based, hence the +1. No zero-padding is added, so day 5
                // with Month 0 gives "5/1/" followed by the year.
                int month_int = txtDatePicker.Month + 1; string month_ = month_int.ToString();
                string day_ = txtDatePicker.DayOfMonth.ToString();

                string newdate = day_ + "/" + month_ + "/" + year_;

                DateSelected(this, new DatePickerFragmentEventArgs(newdate.ToString()));


            }
            // Dismiss runs after DateSelected returns, so subscribers handle the date while the
            // dialog is still showing.
            Dismiss();
        }
        private void OnDateClosed(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void Recalculate()
        {
        }
        /// <summary>
        /// Reports the exception together with the file line number of the top stack frame, which
        /// is 0 when no debug info exists. Any failure while reporting, including a missing frame,
        /// is swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {

                string pageCode = "M309";
                var st = new StackTrace(ex, true);
                var frame = st.GetFrame(0);
                var line = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(Activity, pageCode, ex, line).Execute();
            }
            catch (Exception) { }
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // The title feature must be requested before the base call sets the dialog content.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
        }
    }
}
