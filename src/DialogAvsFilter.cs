/*
 * Presents a filter dialog where the user picks either an employee or a location, plus at least
 * one result box and one type box. Save raises itemSelect with those choices as strings. Employee
 * and location values come from server lookups that open list dialogs, and the selection callbacks
 * write the chosen text back into the edit boxes. OnCreateView restores the previous choice from
 * GlobalVariable and wires the controls. The lvEmployeeClick flag links these steps: list picks
 * and restored values set it, any edit clears it, and Save refuses an employee filter without it.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using CyviMex.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;

namespace CyviMex
{
    /// <summary>
    /// Carries the chosen filter to itemSelect subscribers. The checkbox values arrive as the bool
    /// strings "True" or "False".
    /// </summary>
    class DialogAVSFilterEventArgs : EventArgs
    {
        string edtSearch, rdoSearch,
                chkSearch1, chkSearch2, chkSearch3, chkSearchType1, chkSearchType2; // ref element

        public string edtSearchFn
        {
            get { return edtSearch; }
            set { edtSearch = value; }
        }

        public string rdoSearchFn
        {
            get { return rdoSearch; }
            set { rdoSearch = value; }
        }
        public string chkSearch1Fn
        {
            get { return chkSearch1; }
            set { chkSearch1 = value; }
        }
        public string chkSearch2Fn
        {
            get { return chkSearch2; }
            set { chkSearch2 = value; }
        }
        public string chkSearch3Fn
        {
            get { return chkSearch3; }
            set { chkSearch3 = value; }
        }
        public string chkSearchType1Fn
        {
            get { return chkSearchType1; }
            set { chkSearchType1 = value; }
        }

        public string chkSearchType2Fn
        {
            get { return chkSearchType2; }
            set { chkSearchType2 = value; }
        }

        // constructor 
        public DialogAVSFilterEventArgs(string rdoSearchP, string edtSearchP, string chkSearch1P, string chkSearch2P, string chkSearch3P, string chkSearchType1P, string chkSearchType2P)
        {
            // The first constructor parameter is the query type and goes to rdoSearchFn. The
            // second is the search value and goes to edtSearchFn.
            edtSearchFn = edtSearchP;
            rdoSearchFn = rdoSearchP;
            chkSearch1Fn = chkSearch1P;
            chkSearch2Fn = chkSearch2P;
            chkSearch3Fn = chkSearch3P;
            chkSearchType1Fn = chkSearchType1P;
            chkSearchType2Fn = chkSearchType2P;
        }

    }

    //Processes and control the dialog
    class DialogAVSFilter : DialogFragment
    {

        /// <summary>
        /// Raised by BtnSaveClick when every check passes. With no subscriber, Save does nothing
        /// and the dialog stays open.
        /// </summary>
        public event EventHandler<DialogAVSFilterEventArgs> itemSelect;

        List<TableItem> TableItems = new List<TableItem>();
        List<TableItem> lstData = new List<TableItem>();

        /// <summary>
        /// Location list, first taken from the cache in GlobalVariable.lstLocationGlob and replaced
        /// by each server load.
        /// </summary>
        List<TableItem> lstLocation = new List<TableItem>();
        /// <summary>
        /// Result of the last employee search. It is not cached between searches.
        /// </summary>
        List<TableItem> lstEmployee = new List<TableItem>();

        ListView lv;

        private Button btn;
        private SearchView sv;
        List<TableItem> filteredList;
        String typeSel, txtSel;

        EditText edtEmployee,
                edtLocationCode;

        RadioButton rdoEmployee,
            rdoLocationCode;

        Button btnSave, btnCancel;

        String queryTypeID, queryTypeValue;

        CheckBox checkBoxRec1, checkBoxRec2, checkBoxRec3,
             checkBoxType1, checkBoxType2;

        /// <summary>
        /// 1 when the employee text came from a list pick or a restored filter, 0 after any edit.
        /// Save requires 1 in employee mode.
        /// </summary>
        int lvEmployeeClick;

        ImageButton btnSearch;

        string TermsNo, RoundYear, Region;

        /// <summary>
        /// Parameterless constructor for the framework to use when recreating the fragment. Values
        /// then come from Arguments in OnCreate.
        /// </summary>
        public DialogAVSFilter()
        {
        }

        /// <summary>
        /// Stores the values both in fields and in the Arguments bundle, which survives recreation
        /// of the fragment.
        /// </summary>
        public DialogAVSFilter(string TermsNoPass, string RoundYearPass)
        {
            TermsNo = TermsNoPass;
            RoundYear = RoundYearPass;
            Arguments = new Bundle();
            Arguments.PutString("TermsNo", TermsNoPass);
            Arguments.PutString("RoundYear", RoundYearPass);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A value in Arguments replaces the field, and without one the field keeps its value.
            TermsNo = Arguments?.GetString("TermsNo", TermsNo) ?? TermsNo;
            RoundYear = Arguments?.GetString("RoundYear", RoundYear) ?? RoundYear;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
        Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);




            // Inflated without attaching to container, because the dialog attaches the returned
            // view itself.
            View view = inflater.Inflate(Resource.Layout.dialog_avs_filter, container, false); //Add "false"

            // A ColorDrawable with no color set is transparent, so only the layout's own
            // background shows.
            Dialog.Window.SetBackgroundDrawable(new ColorDrawable());

            edtLocationCode = view.FindViewById<EditText>(Resource.Id.edtLocationCode);
            edtEmployee = view.FindViewById<EditText>(Resource.Id.edtEmployee);

            rdoEmployee = view.FindViewById<RadioButton>(Resource.Id.rdoEmployee);
            rdoLocationCode = view.FindViewById<RadioButton>(Resource.Id.rdoLocation);

            checkBoxRec1 = view.FindViewById<CheckBox>(Resource.Id.dialog_avs_filter_checkBoxRec1);
            checkBoxRec2 = view.FindViewById<CheckBox>(Resource.Id.dialog_avs_filter_checkBoxRec2);
            checkBoxRec3 = view.FindViewById<CheckBox>(Resource.Id.dialog_avs_filter_checkBoxRec3);

            checkBoxType1 = view.FindViewById<CheckBox>(Resource.Id.dialog_avs_filter_checkBoxType1);
            checkBoxType2 = view.FindViewById<CheckBox>(Resource.Id.dialog_avs_filter_checkBoxType2);

            btnSave = view.FindViewById<Button>(Resource.Id.buttonSave);
            btnCancel = view.FindViewById<Button>(Resource.Id.buttonCancel);

            btnSearch = view.FindViewById<ImageButton>(Resource.Id.image_search);

            rdoEmployee.Click += rdoEmployeeClick;
            rdoLocationCode.Click += rdoLocationCodeClick;

            edtLocationCode.Click += DialogLocationSearch;
            // The location box starts disabled because employee mode is the default. The restore
            // block below may enable it.
            edtLocationCode.Enabled = false;

            // Cached locations let DialogLocationSearch open the list without a server call.
            lstLocation = GlobalVariable.lstLocationGlob;

            Android.Graphics.Typeface tf = ResourcesCompat.GetFont(Context, Resource.Font.THSarabun);

            checkBoxRec1.SetTypeface(tf, Android.Graphics.TypefaceStyle.Normal);
            checkBoxRec2.SetTypeface(tf, Android.Graphics.TypefaceStyle.Normal);
            checkBoxRec3.SetTypeface(tf, Android.Graphics.TypefaceStyle.Normal);

            checkBoxType1.SetTypeface(tf, Android.Graphics.TypefaceStyle.Normal);
            checkBoxType2.SetTypeface(tf, Android.Graphics.TypefaceStyle.Normal);


            // Search stays off until at least four characters are typed.
            btnSearch.Enabled = false;

            // Index 2 of the compound drawables is the right-hand one, used as a clear icon. Alpha
            // 0 hides it while the box is empty.
            edtEmployee.GetCompoundDrawables()[2].SetAlpha(0);

            // A touch-down at or past the icon's left edge clears the text and hides the icon.
            // That edge is computed as the box's Right minus the icon width. Handled stays false,
            // so normal focus and cursor handling still run.
            edtEmployee.Touch += (s, e) =>
            {
                bool handled = false;
                if (e.Event.Action == Android.Views.MotionEventActions.Down)
                {
                    var rightDrawableBounds = this.edtEmployee.Right - this.edtEmployee.GetCompoundDrawables()[2].Bounds.Width();
                    if (e.Event.GetX() >= rightDrawableBounds)
                    {
                        this.edtEmployee.Text = "";
                        edtEmployee.GetCompoundDrawables()[2].SetAlpha(0);
                    }
                }
                e.Handled = handled;
            };

            edtEmployee.FocusChange += (s, e) =>
            {

            };

            // Any edit cancels an earlier list pick by resetting lvEmployeeClick. The clear icon
            // is fully shown for non-empty text, and search is enabled from four characters: "abc"
            // keeps it off, "abcd" turns it on.
            edtEmployee.TextChanged += (s, e) =>
            {
                lvEmployeeClick = 0;
                if (edtEmployee.Text != "")
                {
                    edtEmployee.GetCompoundDrawables()[2].SetAlpha(255);
                }
                else
                {
                    edtEmployee.GetCompoundDrawables()[2].SetAlpha(0);
                }

                if (edtEmployee.Text.Length >= 4)
                {
                    btnSearch.Enabled = true;
                }
                else
                {
                    btnSearch.Enabled = false;
                }
            };


            btnCancel.Click += BtnCancelClick;
            btnSave.Click += BtnSaveClick;

            btnSearch.Click += DialogEmployeeSearch;

            // Restores the last applied filter. Case "1" is employee, "3" is location, and
            // anything else starts an empty employee filter.
            if (GlobalVariable.AssetFilterCase == "1")
            {
                rdoEmployee.Checked = true;
                // Setting Text fires TextChanged, which sets lvEmployeeClick to 0. The flag is
                // therefore set back to 1 below for a non-empty restored value.
                edtEmployee.Text = GlobalVariable.AssetFilterValue;
                edtEmployee.Enabled = true;
                edtLocationCode.Enabled = false;
                edtEmployee.SetSelection(edtEmployee.Text.Length);

                if (edtEmployee.Text != "")
                {
                    lvEmployeeClick = 1;
                }
            }
            else if (GlobalVariable.AssetFilterCase == "3")
            {
                rdoLocationCode.Checked = true;
                edtLocationCode.Text = GlobalVariable.AssetFilterValue;
                edtEmployee.Enabled = false;
                edtLocationCode.Enabled = true;
            }
            else
            {
                rdoEmployee.Checked = true;
                edtEmployee.Text = "";
            }

            // The type and result checkboxes come back from the last applied filter.
            checkBoxType1.Checked = GlobalVariable.AssetFilterType1;
            checkBoxType2.Checked = GlobalVariable.AssetFilterType2;

            checkBoxRec1.Checked = GlobalVariable.AssetFilterRst1;
            checkBoxRec2.Checked = GlobalVariable.AssetFilterRst2;
            checkBoxRec3.Checked = GlobalVariable.AssetFilterRst3;

            return view;
        }



        /// <summary>
        /// Runs the employee lookup only with four or more characters. Shorter input shows a prompt
        /// instead.
        /// </summary>
        private void DialogEmployeeSearch(object sender, EventArgs e)
        {
            if (edtEmployee.Text.Length >= 4)
            {
                LoadEmployeeNo("");
            }
            else
            {
                Toast.MakeText(Activity, "กรุณาระบุชื่อหรือรหัสพนักงานอย่างน้อย 4 ตัวอักษร", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Checks and applies the filter. Employee mode needs a list pick, the value must be
        /// non-empty, and at least one result box and one type box must be checked. Each failed
        /// check shows a toast and keeps the dialog open. On success itemSelect gets the type id
        /// "1" or "3", the value and five bool strings, then the dialog closes.
        /// </summary>
        void BtnSaveClick(object sender, EventArgs e)
        {

            try
            {
                if (itemSelect != null)
                {
                    if (rdoEmployee.Checked)
                    {
                        if (lvEmployeeClick == 0)
                        {
                            Toast.MakeText(Activity, "กรุณากดค้นหาพนักงงาน", ToastLength.Short).Show();
                            return;
                        }
                        else
                        {
                            queryTypeID = "1";
                            queryTypeValue = edtEmployee.Text;
                        }
                    }
                    else if (rdoLocationCode.Checked)
                    {
                        queryTypeID = "3";
                        queryTypeValue = edtLocationCode.Text;
                    }

                    // An empty employee or location text stops the save here.
                    if (queryTypeValue == "")
                    {
                        Toast.MakeText(Activity, "กรุณาระบุระบุเงื่อนไขการค้นหา", ToastLength.Short).Show();
                        return;
                    }

                    // The three result boxes; at least one must be checked.
                    if (checkBoxRec1.Checked == false && checkBoxRec2.Checked == false && checkBoxRec3.Checked == false)
                    {
                        Toast.MakeText(Activity, "กรุณาระบุผลการตรวจอย่างน้อย 1 เงือนไข", ToastLength.Short).Show();
                        return;
                    }

                    // The two type boxes; at least one must be checked.
                    if (checkBoxType1.Checked == false && checkBoxType2.Checked == false)
                    {
                        Toast.MakeText(Activity, "กรุณาระบุประเภทอุปกรณ์ย่างน้อย 1 เงือนไข", ToastLength.Short).Show();
                        return;
                    }





                    //set the values
                    itemSelect(this, new DialogAVSFilterEventArgs(queryTypeID, queryTypeValue, checkBoxRec1.Checked.ToString(), checkBoxRec2.Checked.ToString(), checkBoxRec3.Checked.ToString(), checkBoxType1.Checked.ToString(), checkBoxType2.Checked.ToString()));

                    //close the dialog
                    this.Dismiss();
                }
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        //cancel without saving

        void BtnCancelClick(object sender, EventArgs e)
        {
            try
            {
                this.Dismiss();
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Switches to employee mode. Both radios are set explicitly so only one stays checked, and
        /// the location text is cleared and its box disabled.
        /// </summary>
        void rdoEmployeeClick(object sender, EventArgs e)
        {
            rdoLocationCode.Checked = false;
            rdoEmployee.Checked = true;

            edtLocationCode.Text = "";
            edtLocationCode.Enabled = false;
            edtEmployee.Enabled = true;
        }

        /// <summary>
        /// Switches to location mode the same way. Clearing the employee text also resets
        /// lvEmployeeClick through TextChanged.
        /// </summary>
        void rdoLocationCodeClick(object sender, EventArgs e)
        {
            rdoLocationCode.Checked = true;
            rdoEmployee.Checked = false;

            edtEmployee.Text = "";
            edtLocationCode.Enabled = true;
            edtEmployee.Enabled = false;

        }

        void CloseList(object sender, EventArgs e)
        {
            this.Dismiss();
        }


        /// <summary>
        /// Callback for a pick from the employee list. For example, returnText1 "A1" and
        /// returnText2 "B" give "A1 B". Text is set before the flag because TextChanged would
        /// otherwise reset lvEmployeeClick to 0.
        /// </summary>
        void DialogEmployeeSetValue(object sender, DialogEmployeeListViewEventArgs e)
        {
            edtEmployee.Text = e.returnText1 + " " + e.returnText2;
            edtEmployee.SetSelection(edtEmployee.Text.Length);
            lvEmployeeClick = 1;
        }

        /// <summary>
        /// Callback for a pick from the location list. The text is returnText1, then " | ", then
        /// returnText2, and Save sends this whole string as the filter value.
        /// </summary>
        void DialogLocationSetValue(object sender, DialogGeneralListViewEventArgs e)
        {
            edtLocationCode.Text = e.returnText1+ " | "+e.returnText2 ;
            edtLocationCode.SetSelection(edtLocationCode.Text.Length);
        }

        /// <summary>
        /// Opens the location list from the cache when it has entries. Otherwise it loads the list
        /// from the server, which opens the list itself on success.
        /// </summary>
        void DialogLocationSearch(object sender, EventArgs e)
        {
            if (lstLocation.Count > 0)
            {
                DialogGeneralListView dialog = new DialogGeneralListView(lstLocation, "AssetLocation", "ค้นหาสถานที่");
                var trans = FragmentManager.BeginTransaction();
                dialog.itemSelect += DialogLocationSetValue;
                // With Cancelable false, a back press or an outside tap does not close the list.
                dialog.Cancelable = false;
                dialog.Show(trans, "dialog fragment");
            }
            else
            {
                LoadLocationCode("");
            }
        }

        /// <summary>
        /// Posts the user's region, TermsNo and RoundYear to getParamAssetLocationCode.php. A
        /// non-empty result replaces lstLocation, is cached in GlobalVariable.lstLocationGlob and
        /// opens the list. An empty result only shows a toast and is not cached, so the next tap
        /// asks the server again.
        /// </summary>
        private void LoadLocationCode(string typetxt)
        {
            newMyloading loadingDialog;

            try
            {
                loadingDialog = new newMyloading();
                loadingDialog.showProgress(this.Activity, "Data Loading...", true);

                var client = new WebClient();
                Uri url = new Uri(GlobalVariable.ServicePath + "getParamAssetLocationCode.php");
                var valueCollection = new System.Collections.Specialized.NameValueCollection();

                valueCollection.Add("region", GlobalVariable.UserRegion);

                // The form key tearm carries TermsNo, and year carries RoundYear.
                valueCollection.Add("tearm", TermsNo);
                valueCollection.Add("year", RoundYear);

                client.UploadValuesAsync(url, valueCollection);
                client.UploadValuesCompleted += (o, e) =>
                {
                    Activity.RunOnUiThread(() =>
                    {
                        try
                        {

                            // e.Result throws when the request failed, so failures and bad JSON
                            // both reach the catch, which hides the progress and shows a fixed
                            // message.
                            string listJson = Encoding.UTF8.GetString(e.Result);
                            lstLocation = JsonConvert.DeserializeObject<List<TableItem>>(listJson);
                            loadingDialog.hideProgress();

                            if (lstLocation.Count > 0)
                            {
                                GlobalVariable.lstLocationGlob = lstLocation;
                                DialogGeneralListView dialog = new DialogGeneralListView(lstLocation, "AssetLocation", "ค้นหาสถานที่");
                                var trans = FragmentManager.BeginTransaction();
                                dialog.itemSelect += DialogLocationSetValue;
                                dialog.Cancelable = false;
                                dialog.Show(trans, "dialog fragment");
                            }
                            else
                            {
                                Toast.MakeText(Activity, "ไม่พบข้อมูลสถานที่", ToastLength.Short).Show();
                            }

                        }
                        catch (Exception)
                        {
                            loadingDialog.hideProgress();
                            Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลสถานที่ได้", ToastLength.Short).Show();
                        }

                    });
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }


        }



        /// <summary>
        /// Posts the user's region and a search term to getParamEmployee.php. A non-empty result
        /// opens the employee list.
        /// </summary>
        private void LoadEmployeeNo(string typetxt)
        {
            newMyloading loadingDialog;

            try
            {
                loadingDialog = new newMyloading();
                loadingDialog.showProgress(this.Activity, "Data Loading...", true);

                var client = new WebClient();
                Uri url = new Uri(GlobalVariable.ServicePath + "getParamEmployee.php");
                var valueCollection = new System.Collections.Specialized.NameValueCollection();

                valueCollection.Add("region", GlobalVariable.UserRegion);

                string[] splitString;
                // Only the first space-separated token is sent, so after a pick such as "A1 B" a
                // new search queries "A1".
                splitString = edtEmployee.Text.Trim().Split(" ");
                valueCollection.Add("q", splitString[0]); ;

                client.UploadValuesAsync(url, valueCollection);
                client.UploadValuesCompleted += (o, e) =>
                {
                    Activity.RunOnUiThread(() =>
                    {
                        try
                        {

                            string listJson = Encoding.UTF8.GetString(e.Result);
                            lstEmployee = JsonConvert.DeserializeObject<List<TableItem>>(listJson);
                            loadingDialog.hideProgress();

                            if (lstEmployee.Count > 0)
                            {
                                // A new list dialog is built for each search, with
                                // DialogEmployeeSetValue receiving the pick.
                                DialogEmployeeListView dialog = new DialogEmployeeListView(lstEmployee);
                                var trans = FragmentManager.BeginTransaction();
                                dialog.itemSelect += DialogEmployeeSetValue;
                                dialog.Cancelable = false;
                                dialog.Show(trans, "dialog fragment");
                            }
                            else
                            {
                                Toast.MakeText(Activity, "ไม่พบข้อมูลพนักงาน", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception)
                        {
                            // A failed request or an unreadable reply ends here with a fixed
                            // message.
                            Toast.MakeText(Activity, "ไม่สามารถดึงรายชื่อพนักงานได้", ToastLength.Short).Show();
                            loadingDialog.hideProgress();
                        }

                    });
                };
            }
            catch (System.Exception ex)
            {
                SendErrorException(ex);
            }


        }


        /// <summary>
        /// This method is to save error  data to web service. 
        /// </summary>
        private void SendErrorException(System.Exception ex)
        {
            // Reports the exception with page code M401 and the file line number of the top stack
            // frame. Failures while reporting are swallowed.
            try
            {
                string pageCode = "M401";
                var st = new StackTrace(ex, true);
                var frame = st.GetFrame(0);
                int lineNumber = frame.GetFileLineNumber();

                string[] param = { };
                new SendMobileDeviceErrorLog(Activity, pageCode, ex, lineNumber).Execute(param);
            }
            catch (System.Exception)
            {

            }
        }

        //expand the fragment size
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // The no-title feature is requested before the base call, because window features must
            // be requested before the dialog's content is set.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);
            // Applies the dialogstyle animations to the dialog window.
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.dialogstyle;
        }

    }
}
