/*
 * Lets the user pick a province and then a zone, each from lists fetched from the web service and
 * shown in DialogGeneralListView, and returns the choice through itemSelect. The zone field starts
 * disabled. Choosing a province fills in its name, enables the zone field and immediately loads
 * zones for that name. A zone pick, or a single-zone result shown as ALL, sets provinceID, and
 * Save sends "province - zone" together with provinceID. Provinces are cached after the first
 * non-empty load, while zones are fetched on every load.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using ListView = Android.Widget.ListView;

namespace CyviMex
{
    internal class DialogOCSFilterEventArgs : EventArgs
    {
        string edtSearch1;
        string edtSearch2;

        public string edtSearchFn1
        {
            set { edtSearch1 = value; }
            get { return edtSearch1; }
        }
        public string edtSearchFn2
        {
            set { edtSearch2 = value; }
            get { return edtSearch2; }
        }

        public DialogOCSFilterEventArgs(string edtSearchP1, string edtSearchP2)
        {
            edtSearchFn1 = edtSearchP1;
            edtSearchFn2 = edtSearchP2;
        }
    }

    internal class DialogOCSFilter : DialogFragment
    {
        Button btn;
        ListView lv;
        SearchView sv;
        List<TableItem> TableItems = new List<TableItem>();
        List<TableItem> lstData = new List<TableItem>();
        List<TableItem> filteredList;
        /// <summary>
        /// Cached province list. While it is empty, each tap on the province field fetches it
        /// again.
        /// </summary>
        List<TableItem> lstProvince = new List<TableItem>();
        /// <summary>
        /// Overwritten by every zone load.
        /// </summary>
        List<TableItem> lstZone = new List<TableItem>();
        /// <summary>
        /// provinceID is set only by a zone pick or a single-zone result, and is sent as the second
        /// value on save.
        /// </summary>
        string typeSel, txtSel, provinceID;
        EditText edtProvince, edtZone;
        Button btnCancel, btnSave;

        public event EventHandler<DialogOCSFilterEventArgs> itemSelect;

        public DialogOCSFilter()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.dialogocsfilter, container, false);

            Dialog.Window.SetBackgroundDrawable(new ColorDrawable());

            edtProvince = view.FindViewById<EditText>(Resource.Id.edtProvince);
            edtZone = view.FindViewById<EditText>(Resource.Id.edtZone);
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);
            btnSave = view.FindViewById<Button>(Resource.Id.btnSave);

            edtProvince.Click += DialogProvinceSearch;
            edtZone.Click += DialogZoneSearch;
            btnCancel.Click += BtnCancelClick;
            btnSave.Click += BtnSaveClick;

            // Disabled and unclickable until a province is chosen in
            // DialogCoordinateSearch_itemSelect.
            edtZone.Enabled = false;
            edtZone.Clickable = false;

            return view;
        }

        /// <summary>
        /// Nothing happens when itemSelect has no subscriber. If either field is empty, a toast is
        /// shown and the dialog stays open. Otherwise, for province "Phuket" and zone "ALL", the
        /// first value is "Phuket - ALL" and the second is provinceID, and only then does the
        /// dialog close.
        /// </summary>
        void BtnSaveClick(object sender, EventArgs e)
        {
            try
            {
                if (this.itemSelect != null)
                {
                    if (edtProvince.Text == "" || edtZone.Text == "")
                    {
                        Toast.MakeText(Activity, "กรุณาระบุข้อมูลให้ครบถ้วน", ToastLength.Short).Show();
                    }
                    else
                    {
                        this.itemSelect(this, new DialogOCSFilterEventArgs(edtProvince.Text + " - " + edtZone.Text, provinceID));
                        this.Dismiss();
                    }
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        void BtnCancelClick(object sender, EventArgs e)
        {
            try {
                Dismiss();
            } catch (Exception ex) {
                SendErrorException(ex);
            }
        }

        void CloseList(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Clearing the zone text blocks Save until a zone is filled in again. With a cached list
        /// the picker opens at once; otherwise LoadProvince fetches the list and opens it.
        /// </summary>
        private void DialogProvinceSearch(object sender, EventArgs e)
        {
            edtZone.Text = "";
            if (lstProvince.Count > 0)
            {
                // The second argument is the adapter type and the third is the search hint.
                DialogGeneralListView gListView = new DialogGeneralListView(lstProvince, "OCSProvince", "ค้นหาจังหวัด");
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                gListView.itemSelect += DialogCoordinateSearch_itemSelect;

                // With Cancelable false, the picker closes only through its close button or a row
                // tap.
                gListView.Cancelable = false;
                gListView.Show(ft, "dialog fragment");
            }
            else
            {
                LoadProvince();
            }
        }

        private void DialogZoneSearch(object sender, EventArgs e)
        {
            // Zones are requested again on every tap, using the current province text.
            LoadZone();
        }

        /// <summary>
        /// Takes the province name from the tapped row's second label, moves the cursor to its end,
        /// enables the zone field and loads zones for that name right away.
        /// </summary>
        private void DialogCoordinateSearch_itemSelect(object sender, DialogGeneralListViewEventArgs e)
        {
            edtProvince.Text = e.returnText2;
            edtProvince.SetSelection(edtProvince.Text.Length);
            edtZone.Enabled = true;
            edtZone.Clickable = true;
            LoadZone();
        }

        /// <summary>
        /// The zone name comes from the row's first label and provinceID from its second.
        /// </summary>
        private void DialogCoordinateZoneSearch_itemSelect(object sender, DialogGeneralListViewEventArgs e)
        {
            edtZone.Text = e.returnText1;
            edtZone.SetSelection(edtZone.Text.Length);
            provinceID = e.returnText2;
        }

        /// <summary>
        /// Shows a progress dialog and posts an empty form to getParamOCSProvince.php. The reply is
        /// handled through Activity.RunOnUiThread because it updates views and opens a dialog.
        /// </summary>
        private void LoadProvince()
        {
            newMyloading loadingDialog;
            try
            {
                loadingDialog = new newMyloading();
                loadingDialog.showProgress(Activity, "Data Loading...", true);

                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "getParamOCSProvince.php");
                NameValueCollection parameters = new NameValueCollection();
                webClient.UploadValuesAsync(uri, parameters);

                webClient.UploadValuesCompleted += (object sender, UploadValuesCompletedEventArgs e) =>
                {
                    Activity.RunOnUiThread(() =>
                    {
                        try
                        {
                            // e.Result throws when the request failed, which lands in the catch
                            // below: the progress dialog is hidden and an error toast is shown.
                            String response = Encoding.UTF8.GetString(e.Result);

                            // A body of "null" is treated as an empty list, which shows the no-data
                            // toast.
                            lstProvince = JsonConvert.DeserializeObject<List<TableItem>>(response) ?? new List<TableItem>();
                            loadingDialog.hideProgress();

                            // Only a non-empty result leaves lstProvince usable as the cache in
                            // DialogProvinceSearch.
                            if (lstProvince.Count > 0)
                            {
                                DialogGeneralListView gListView = new DialogGeneralListView(lstProvince, "OCSProvince", "ค้นหาจังหวัด");
                                FragmentTransaction ft = FragmentManager.BeginTransaction();
                                gListView.itemSelect += DialogCoordinateSearch_itemSelect;

                                gListView.Cancelable = false;
                                gListView.Show(ft, "dialog fragment");
                            }
                            else
                            {
                                Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception)
                        {
                            loadingDialog.hideProgress();
                            Toast.MakeText(Activity, "ไม่สามารถดึงขข้อมูลได้", ToastLength.Short).Show();
                        }
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Posts the current province field text as ProvinceName to getParamOCSZone.php and handles
        /// the reply on the UI thread, as LoadProvince does.
        /// </summary>
        private void LoadZone()
        {
            newMyloading loadingDialog;
            try
            {
                loadingDialog = new newMyloading();
                loadingDialog.showProgress(Activity, "Data Loading...", true);

                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "getParamOCSZone.php");
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("ProvinceName", edtProvince.Text);
                webClient.UploadValuesAsync(uri, parameters);

                webClient.UploadValuesCompleted += (object sender, UploadValuesCompletedEventArgs e) =>
                {
                    Activity.RunOnUiThread(() =>
                    {
                        try
                        {
                            String response = Encoding.UTF8.GetString(e.Result);

                            lstZone = JsonConvert.DeserializeObject<List<TableItem>>(response);
                            loadingDialog.hideProgress();

                            if (lstZone.Count > 0)
                            {
                                // A single zone is not offered as a choice. The field shows ALL
                                // and provinceID takes that item's SubHeading2, so Save can go
                                // through without opening a list.
                                if (lstZone.Count == 1)
                                {
                                    edtZone.Text = "ALL";
                                    edtZone.SetSelection(edtZone.Text.Length);
                                    provinceID = lstZone.FirstOrDefault().SubHeading2;
                                }
                                else
                                {
                                    // Uses an empty adapter type; the tapped row is handled by
                                    // DialogCoordinateZoneSearch_itemSelect.
                                    DialogGeneralListView gListView = new DialogGeneralListView(lstZone, "", "ค้นหาโซน");
                                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                                    gListView.itemSelect += DialogCoordinateZoneSearch_itemSelect;

                                    gListView.Cancelable = false;
                                    gListView.Show(ft, "dialog fragment");
                                }

                            }
                            else
                            {
                                Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception)
                        {
                            loadingDialog.hideProgress();
                            Toast.MakeText(Activity, "ไม่สามารถดึงขข้อมูลได้", ToastLength.Short).Show();
                        }
                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Logs under code M405 with the top stack frame's line number, or 0 without file info. Any
        /// failure while logging is swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                string errorcode = "M405";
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
        /// The no-title request must precede the base call, which sets the dialog's content view.
        /// The animation style is applied after it.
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
