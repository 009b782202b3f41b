/*
 * Dialog for entering a latitude and longitude and handing them to OnCoordinateSearchComplete. The
 * values are typed into two fields or pasted from the clipboard as one "lat,lng" text. The paste
 * button strips spaces, checks the text with IsValidLatLng and splits it at the comma into the two
 * fields. Submit only checks that both fields hold non-blank decimals, then raises the event and
 * dismisses. Errors go to the device error log under code M404.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace CyviMex
{
    /// <summary>
    /// Carries the latitude and longitude as the field texts exactly as typed, not as parsed
    /// numbers.
    /// </summary>
    internal class DialogNetworkFilterEventArgs : EventArgs
    {
        string mSearch_Lat_text;
        string mSearch_Lng_text;

        public string address_Lat_Text
        {
            set { mSearch_Lat_text = value; }
            get { return mSearch_Lat_text; }
        }
        public string address_Lng_Text
        {
            set { mSearch_Lng_text = value; }
            get { return mSearch_Lng_text; }
        }
        public DialogNetworkFilterEventArgs(string sLat, string sLng)
        {
            address_Lat_Text = sLat;
            address_Lng_Text = sLng;
        }
    }

    internal class DialogNetworkFilter : DialogFragment
    {
        EditText mTxtCoordinateLat;
        EditText mTxtCoordinateLng;
        Button mBtnCoordinateSearchSubmit;
        Button mBtnCoordinateSearchCancel;
        ImageButton mBtnPastClipboard;

        public event EventHandler<DialogNetworkFilterEventArgs> OnCoordinateSearchComplete;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.dialognetwork_filter, container, false);
            // If any view or handler fails to wire, the user gets a toast and the error is logged,
            // but the partly wired view is still returned.
            try
            {
                mTxtCoordinateLat = view.FindViewById<EditText>(Resource.Id.cSearch_Address_Lat);
                mTxtCoordinateLng = view.FindViewById<EditText>(Resource.Id.cSearch_Address_Lng);

                mBtnCoordinateSearchSubmit = view.FindViewById<Button>(Resource.Id.cSearchAddressSubmit);
                mBtnCoordinateSearchSubmit.Click += MBtnCoordinateSearchSubmit_Click;

                mBtnCoordinateSearchCancel = view.FindViewById<Button>(Resource.Id.cSearchAdrressCancel);
                mBtnCoordinateSearchCancel.Click += MBtnCoordinateSearchCancel_Click;

                mBtnPastClipboard = view.FindViewById<ImageButton>(Resource.Id.btnPastClipboard);
                mBtnPastClipboard.Click += MBtnPastClipboard_Click;
            }
            catch (Exception ex)
            {
                Toast.MakeText(Activity, "พบปัญหาบางอย่างทำให้ไม่สามารถใช้งานฟังก์ชันได้", ToastLength.Short).Show();
                SendErrorException(ex);
            }
            return view;
        }

        private void MBtnPastClipboard_Click(object sender, EventArgs e)
        {
            string cText = "";
            try
            {
                ClipboardManager clipboardManager = (ClipboardManager)Activity.GetSystemService(Activity.ClipboardService);
                // A null primary clip means nothing has been copied. Only the first item of a clip
                // is read.
                if (clipboardManager.PrimaryClip != null)
                {
                    cText = clipboardManager.PrimaryClip.GetItemAt(0).Text.ToString();
                }
                else
                {
                    Toast.MakeText(Activity, "ไม่มีการคัดลอก", ToastLength.Short).Show();
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the clipboard is logged and ends the handler without a
                // toast.
                SendErrorException(ex);
                return;
            }
            // An empty clip gets the same toast as no clip at all.
            if (cText == string.Empty || cText == "")
            {
                Toast.MakeText(Activity, "ไม่มีการคัดลอก", ToastLength.Short).Show();
                return;
            }
            else
            {
                // Spaces are removed first, so "13.75, 100.5" becomes "13.75,100.5" before
                // validation.
                string inputCoordinate = cText.Replace(" ", string.Empty);
                bool isCoordinate = IsValidLatLng(inputCoordinate);
                if (isCoordinate)
                {
                    // The pattern allows exactly one comma, so the split always yields the two
                    // parts read here.
                    string[] splitCoordinateRaw = inputCoordinate.Split(',');
                    mTxtCoordinateLat.Text = splitCoordinateRaw[0];
                    mTxtCoordinateLng.Text = splitCoordinateRaw[1];
                    Toast.MakeText(Activity, "วางเรียบร้อย", ToastLength.Short).Show();
                    return;
                }
                // Text that fails the check leaves both fields as they were.
                Toast.MakeText(Activity, "ไม่มีการคัดลอก", ToastLength.Short).Show();
                return;
            }
        }

        /// <summary>
        /// Accepts a latitude from -90 to 90 and a longitude from -180 to 180, separated by a comma
        /// with optional spaces after it and an optional sign on each. Fractions are allowed, but
        /// 90 and 180 may only be followed by zeros. For example, "13.75,100.5" passes, while
        /// "91,0", "90.5,0" and "45,181" fail. Null, empty input and a match that runs past the 250
        /// ms timeout all return false.
        /// </summary>
        public bool IsValidLatLng(string strIn)
        {
            if (string.IsNullOrEmpty(strIn)) { return false; }
            else
            { 
                try
                {
                    return System.Text.RegularExpressions.Regex.IsMatch(strIn, @"^[-+]?([1-8]?\d(\.\d+)?|90(\.0+)?),\s*[-+]?(180(\.0+)?|((1[0-7]\d)|([1-9]?\d))(\.\d+)?)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
                }
                catch (System.Text.RegularExpressions.RegexMatchTimeoutException)
                {
                    return false;
                }
            }
        }

        private void MBtnCoordinateSearchCancel_Click(object sender, EventArgs e)
        {
            this.Dismiss();
        }

        /// <summary>
        /// Checks run in order: blank latitude, blank longitude, then longitude and latitude as
        /// decimals. The first failure focuses that field and returns with the dialog still open.
        /// Only decimal format, in the current culture, is checked here, not the range that
        /// IsValidLatLng enforces for pasted text.
        /// </summary>
        private void MBtnCoordinateSearchSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                if(mTxtCoordinateLat.Text.Trim() == "")
                {
                    mTxtCoordinateLat.RequestFocus();
                    return;
                }
                if (mTxtCoordinateLng.Text.Trim() == "")
                {
                    mTxtCoordinateLng.RequestFocus();
                    return;
                }
                decimal outTmp = 0;
                if (!decimal.TryParse(mTxtCoordinateLng.Text.Trim(), out outTmp))
                {
                    mTxtCoordinateLng.RequestFocus();
                    return;
                }
                decimal outTmp1 = 0;
                if (!decimal.TryParse(mTxtCoordinateLat.Text.Trim(), out outTmp1))
                {
                    mTxtCoordinateLat.RequestFocus();
                    return;
                }
                // Without a subscriber no event is raised, but the dialog still closes below.
                if(OnCoordinateSearchComplete!=null)
                {
                    this.OnCoordinateSearchComplete(this, new DialogNetworkFilterEventArgs(mTxtCoordinateLat.Text, mTxtCoordinateLng.Text));
                }
            }
            catch(Exception ex)
            {
                // After a logged exception, execution falls through to Dismiss, so the dialog
                // closes either way.
                SendErrorException(ex);
            }
            this.Dismiss();
            return;
        }

        /// <summary>
        /// Logs under code M404 with the top stack frame's line number, or 0 without file info.
        /// Errors while logging are swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                string errorcode = "M404";
                var st = new System.Diagnostics.StackTrace(ex, true);
                var frame = st.GetFrame(0);

                int fileNo = frame.GetFileLineNumber();

                SendMobileDeviceErrorLog errorLog = new SendMobileDeviceErrorLog(Activity, errorcode, ex, fileNo);
                errorLog.Execute();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// The title feature is requested before the base call sets the content view, which is when
        /// such requests stop being accepted. The animation is set afterwards.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            //Remove Title
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            base.OnActivityCreated(savedInstanceState);
            //Apply animation
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
        }
    }
}
