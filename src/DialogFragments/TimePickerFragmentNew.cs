/*
 * Dialog that lets the user pick a time on a 24-hour picker and hands it back as text.
 * OnCreateView inflates the layout and wires the select and close buttons. Selecting formats the
 * picker's hour and minute, raises TimeSelected with a TimePickerFragmentNewEventArgs carrying
 * that text, and dismisses. OnActivityCreated removes the title bar and applies the dialog
 * animation.
 */
using System;
using System.Net.Http.Headers;
using System.Net.Http;

using Android;
using Android.OS;
using Android.Views;
using Android.App;
using Android.Graphics;
using Android.Content;
using Android.Text;
using Android.Widget;
using Android.Net;
using Android.Provider;
using Android.Runtime;

using AndroidX.Core.Content;
using AndroidX.Core.App;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

using Newtonsoft.Json;


using H = CyviMex.Helpers;
using M = CyviMex.Models;

namespace CyviMex.DialogFragments
{
    /// <summary>
    /// Carries the chosen time text, formatted as H:mm, to TimeSelected subscribers.
    /// </summary>
    class TimePickerFragmentNewEventArgs : EventArgs
    {
        private string select_time_text;

        public string return_time_text
        {
            get { return select_time_text; }
            set { select_time_text = value; }
        }

        public TimePickerFragmentNewEventArgs(string sDate)
        {
            return_time_text = sDate;
        }
    }

    [Obsolete]
    class TimePickerFragmentNew : DialogFragment
    {

        
        TimePicker txtDatePicker;
        Button btnSelect;
        Button btnClose;

        public event EventHandler<TimePickerFragmentNewEventArgs> TimeSelected;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.TimePickerNewLayout, container, false);

            txtDatePicker = view.FindViewById<TimePicker>(Resource.Id.txtTimePicker);
            btnSelect = view.FindViewById<Button>(Resource.Id.btnTimeSelect);
            btnClose = view.FindViewById<Button>(Resource.Id.btnTimeClose);

            btnSelect.Click += OnTimeSelected;
            btnClose.Click += OnTimeClosed;

            // In 24-hour mode CurrentHour runs from 0 to 23, so the text needs no AM/PM part.
            txtDatePicker.SetIs24HourView(Java.Lang.Boolean.True);

            return view;
        }

        /// <summary>
        /// Pads only the minute to two digits and writes the hour as it is. Example: 9:05 gives
        /// "9:05", 14:30 gives "14:30", midnight gives "0:00".
        /// </summary>
        public string getTime()
        {
            string min = "";

            if (txtDatePicker.CurrentMinute.IntValue() < 10)
            {
                min = "0" + txtDatePicker.CurrentMinute;

            }
            else
            {
                min = txtDatePicker.CurrentMinute + "";
            }

            return txtDatePicker.CurrentHour + ":" + min;
        }

        void OnTimeSelected(object sender, EventArgs e)
        {
            string selectedTime = getTime();
            // Subscribers get the text before the dialog is dismissed.
            TimeSelected(this, new TimePickerFragmentNewEventArgs(selectedTime.ToString()));
            Dismiss();
        }

        void OnTimeClosed(object sender, EventArgs e)
        {

            Dismiss();
        }

        void Recalculate()
        {

        }

        /// <summary>
        /// Reports under page code M406 with the top frame's line number, and swallows any failure
        /// while reporting.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                string pageCode = "M406";
                int linenum = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this.Activity, pageCode, ex, linenum).Execute();
            }
            catch (Exception)
            {

            }
        }

        private DateTime startDate = DateTime.Now;

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // The title feature must be requested before the base call, which sets the dialog's
            // content view; requesting it afterwards throws.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);

            // Applies the enter and exit animations from the DialogAnimation style.
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
        }
    }
}
