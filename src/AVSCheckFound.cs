/*
 * Records the audit result for one asset tag within the term and year passed in the Intent.
 * OnCreate binds the views, hides every form section and calls loadData. loadData posts to
 * getTagAllFromAVS.php, and the FoundStatus in the reply picks the form: "1" shows the detail and
 * update form for a listed asset, and any other value shows the add form. Location, category and
 * status fields open list dialogs, fetching their lists from the service when no cached list is
 * available. The two save buttons post to different services but share ClientUploadValuesCompleted
 * for the reply, and they may call SendMessage to notify a new holder.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using CyviMex.Helpers;
using System.Text;
using Xamarin.Essentials;

namespace CyviMex
{
    /// <summary>
    /// Portrait is locked, and the Orientation and ScreenSize config changes are declared as
    /// handled here, so a rotation or size change does not recreate the activity and drop the data
    /// already loaded into fields. StateHidden keeps the soft keyboard closed when the screen
    /// opens.
    /// </summary>
    [Activity(Label = "รายละเอียดทรัพย์สิน", WindowSoftInputMode = SoftInput.AdjustUnspecified | SoftInput.StateHidden, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AVSCheckFound : AppCompatActivity
    {
        //Defain my collection
        LinearLayout lineAssetDetail, lineAssetForm, lineAssetFormAdd, lineAssetFoundCase, lineAssetFoundCommentRec;
        /// <summary>
        /// The new-owner and location groups are shown or hidden by the selected status text.
        /// lineAssetCheckName shows the last saver's name, and only in the FoundStatus "2" path of
        /// loadData.
        /// </summary>
        public LinearLayout lineAssetNewOwnerGroup, lineAssetLocationGroup, lineAssetCheckName;
        TextView txtViewTagSSerial, txtViewTagSModel, txtViewTagSStatus, txtViewTagSLocationCode, txtViewTagSLocationName, txtViewTagSEmpID, txtViewTagSEmpName;
        TextView txtViewTagSWarranty, txtViewTagSCategory, txtViewTagSBrand, txtViewTagSTag, txtViewTagSUserAV, txtViewTagSCheckDate;
        TextView txtViewAssetAddStatusFT, txtViewAssetAddStatusSec, txtViewAssetCheckName;
        /// <summary>
        /// Screen code sent with every error report from SendErrorException, so crash logs can be
        /// traced to this screen.
        /// </summary>
        private string pageCode = "M201-3";
        /// <summary>
        /// Asset tag read from the Intent and posted as "tag" to getTagAllFromAVS.php; it stays
        /// empty when the Intent has no such extra.
        /// </summary>
        private string Tag = "";
        /// <summary>
        /// TermsNo and RoundYear scope every service request to one audit round; OnCreate sets each
        /// to empty when its Intent extra is missing, so later ToString calls never see null.
        /// </summary>
        string TermsNo, RoundYear, FlagPage;
        private List<string> iLocationCode = new List<string>();
        private List<string> iCategory = new List<string>();
        /// <summary>
        /// Id of an existing add-form record. It stays "0" unless loadData takes the FoundStatus
        /// "2" path and receives a non-empty NewID. btnSaveAddClick posts it with
        /// insertAVSNewTag.php; for example, a reply with NewID "" leaves the value at "0".
        /// </summary>
        private string NewID = "0";
        /// <summary>
        /// Ten quick-remark checkboxes, filled by OnCreate from ids checkBoxRec, checkBoxRec2 …
        /// checkBoxRec10 in that order; the setup loop indexes all ten.
        /// </summary>
        private CheckBox[] checkBoxRec = new CheckBox[10];
        RadioButton radioFound, radioNotFound;
        EditText txtViewAssetFoundCase, txtViewRemark, txtViewAssetLocation, txtViewAssetNewOwner;
        EditText txtViewRemarkAdd, txtViewAssetLocationAdd, txtViewAssetNewOwnerAdd, txtViewAssetTagAdd, txtViewAssetSerialAdd, txtViewAssetBrandAdd, txtViewAssetModelAdd, txtViewAssetCategoryAdd;
        Button btnSave, btnSaveAdd, btnCancel, btnCancelAdd, btnAssetAddNew;
        ImageButton btnSearch, btnSearchAdd;
        ProgressDialog progressDialogLoading;
        /// <summary>
        /// lvEmployeeClick and lvEmployeeClickAdd are 1 only after an employee has been picked from
        /// the dialog, and any text edit resets them to 0. The focus handlers clear the owner text
        /// whenever the flag is not 1, so only picked values survive a focus change.
        /// </summary>
        int tickSet, lvLocationClick, lvLocationKeyup, lvEmployeeClick, lvEmployeeClickAdd;
        /// <summary>
        /// Reply from getTagAllFromAVS.php, deserialized and read by loadData to fill the form.
        /// </summary>
        ModelTagAll _Item_Detail;
        /// <summary>
        /// Starts as the shared GlobalVariable.lstLocationGlob list. LoadLocationCode replaces it
        /// and also writes a non-empty result back to the global, so later location clicks skip the
        /// network.
        /// </summary>
        private List<TableItem> lstLocation = new List<TableItem>();
        /// <summary>
        /// Filled lazily with the four fixed status entries the first time the status dialog opens.
        /// </summary>
        private List<TableItem> lstStatus = new List<TableItem>();
        /// <summary>
        /// Shared singleton loading indicator; in this screen only LoadCategory uses it, and the
        /// other loaders create their own ProgressDialog.
        /// </summary>
        newMyloading my_progressDialogMain = newMyloading.getInstance();
        private List<TableItem> lstCategory = new List<TableItem>();
        private List<TableItem> lstEmployee = new List<TableItem>();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The base call comes first so the AppCompat activity is set up before the layout and
            // toolbar are used.
            base.OnCreate(savedInstanceState);
            try
            {
                // Initializes Xamarin.Essentials with this activity and its saved state before any
                // Essentials feature is used.
                Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.avs_check_found);

                //Binding Controller
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_ab_back_material);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Stores this screen's name in the shared tracker's FunctionUsedName property.
                MainMenu.ThedeiceTracker.FunctionUsedName = "AVSCheckFound";
                lstLocation = GlobalVariable.lstLocationGlob;
                //======================================
                //Define Objects
                TermsNo = Intent.GetStringExtra("TermsNo") ?? "";
                RoundYear = Intent.GetStringExtra("RoundYear") ?? "";
                Tag = Intent.GetStringExtra("Tag") ?? "";
                FlagPage = Intent.GetStringExtra("FlagPage") ?? "";
                btnSave = FindViewById<Button>(Resource.Id.btnSave);
                btnSaveAdd = FindViewById<Button>(Resource.Id.btnSaveAdd);
                btnCancel = FindViewById<Button>(Resource.Id.btnCancel);
                btnCancelAdd = FindViewById<Button>(Resource.Id.btnCancelAdd);
                txtViewTagSSerial = FindViewById<TextView>(Resource.Id.txtViewTagSSerial);
                txtViewTagSModel = FindViewById<TextView>(Resource.Id.txtViewTagSModel);
                txtViewTagSStatus = FindViewById<TextView>(Resource.Id.txtViewTagSStatus);
                txtViewTagSLocationCode = FindViewById<TextView>(Resource.Id.txtViewTagSLocationCode);
                txtViewTagSLocationName = FindViewById<TextView>(Resource.Id.txtViewTagSLocationName);
                txtViewTagSEmpID = FindViewById<TextView>(Resource.Id.txtViewTagSEmpID);
                txtViewTagSEmpName = FindViewById<TextView>(Resource.Id.txtViewTagSEmpName);
                txtViewTagSWarranty = FindViewById<TextView>(Resource.Id.txtViewTagSWarranty);
                txtViewTagSCategory = FindViewById<TextView>(Resource.Id.txtViewTagSCategory);
                txtViewTagSBrand = FindViewById<TextView>(Resource.Id.txtViewTagSBrand);
                txtViewTagSTag = FindViewById<TextView>(Resource.Id.txtViewTagSTag);
                txtViewTagSUserAV = FindViewById<TextView>(Resource.Id.txtViewTagSUserAV);
                txtViewAssetFoundCase = FindViewById<EditText>(Resource.Id.txtViewAssetFoundCase);
                txtViewAssetAddStatusFT = FindViewById<TextView>(Resource.Id.txtViewAssetAddStatusFT);
                txtViewAssetCheckName = FindViewById<TextView>(Resource.Id.txtViewAssetCheckName);
                txtViewAssetAddStatusSec = FindViewById<TextView>(Resource.Id.txtViewAssetAddStatusSec);
                txtViewTagSCheckDate = FindViewById<TextView>(Resource.Id.txtViewTagSCheckDate);
                //Define Collections
                lineAssetDetail = FindViewById<LinearLayout>(Resource.Id.lineAssetDetail);
                lineAssetForm = FindViewById<LinearLayout>(Resource.Id.lineAssetForm);
                lineAssetFormAdd = FindViewById<LinearLayout>(Resource.Id.lineAssetFormAdd);
                lineAssetFoundCase = FindViewById<LinearLayout>(Resource.Id.lineAssetFoundCase);
                lineAssetFoundCommentRec = FindViewById<LinearLayout>(Resource.Id.lineAssetFoundCommentRec);
                lineAssetLocationGroup = FindViewById<LinearLayout>(Resource.Id.lineAssetLocationGroup);
                lineAssetCheckName = FindViewById<LinearLayout>(Resource.Id.lineAssetCheckName);
                lineAssetNewOwnerGroup = FindViewById<LinearLayout>(Resource.Id.lineAssetNewOwnerGroup);
                // All sections start hidden and stay hidden until the loadData reply chooses the
                // update or add layout; if that request fails, they stay hidden.
                lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Gone;
                lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Gone;
                lineAssetDetail.Visibility = Android.Views.ViewStates.Gone;
                lineAssetForm.Visibility = Android.Views.ViewStates.Gone;
                lineAssetFormAdd.Visibility = Android.Views.ViewStates.Gone;
                // Checkbox ids are mapped in order, so index i holds checkBoxRec(i+1), with the
                // first id having no number; the loop below relies on all ten entries being set.
                checkBoxRec[0] = FindViewById<CheckBox>(Resource.Id.checkBoxRec);
                checkBoxRec[1] = FindViewById<CheckBox>(Resource.Id.checkBoxRec2);
                checkBoxRec[2] = FindViewById<CheckBox>(Resource.Id.checkBoxRec3);
                checkBoxRec[3] = FindViewById<CheckBox>(Resource.Id.checkBoxRec4);
                checkBoxRec[4] = FindViewById<CheckBox>(Resource.Id.checkBoxRec5);
                checkBoxRec[5] = FindViewById<CheckBox>(Resource.Id.checkBoxRec6);
                checkBoxRec[6] = FindViewById<CheckBox>(Resource.Id.checkBoxRec7);
                checkBoxRec[7] = FindViewById<CheckBox>(Resource.Id.checkBoxRec8);
                checkBoxRec[8] = FindViewById<CheckBox>(Resource.Id.checkBoxRec9);
                checkBoxRec[9] = FindViewById<CheckBox>(Resource.Id.checkBoxRec10);

                txtViewRemark = FindViewById<EditText>(Resource.Id.txtViewRemark);
                txtViewAssetFoundCase = FindViewById<EditText>(Resource.Id.txtViewAssetFoundCase);
                txtViewAssetLocation = FindViewById<EditText>(Resource.Id.txtViewAssetLocation);
                txtViewAssetNewOwner = FindViewById<EditText>(Resource.Id.txtViewAssetNewOwner);
                btnSearch = FindViewById<ImageButton>(Resource.Id.btnSearch);
                btnSearchAdd = FindViewById<ImageButton>(Resource.Id.btnSearchAdd);
                radioFound = FindViewById<RadioButton>(Resource.Id.radioFound);
                radioNotFound = FindViewById<RadioButton>(Resource.Id.radioNotFound);
                //Define Objects For Asset Add
                txtViewRemarkAdd = FindViewById<EditText>(Resource.Id.txtViewRemarkAdd);
                txtViewAssetTagAdd = FindViewById<EditText>(Resource.Id.txtViewAssetTagAdd);
                txtViewAssetSerialAdd = FindViewById<EditText>(Resource.Id.txtViewAssetSerialAdd);
                txtViewAssetBrandAdd = FindViewById<EditText>(Resource.Id.txtViewAssetBrandAdd);
                txtViewAssetModelAdd = FindViewById<EditText>(Resource.Id.txtViewAssetModelAdd);
                txtViewAssetCategoryAdd = FindViewById<EditText>(Resource.Id.txtViewAssetCategoryAdd);
                txtViewAssetLocationAdd = FindViewById<EditText>(Resource.Id.txtViewAssetLocationAdd);
                txtViewAssetNewOwnerAdd = FindViewById<EditText>(Resource.Id.txtViewAssetNewOwnerAdd);
                //======================================
                //Event For Radion Button
                radioFound.Click += radioFoundClick;
                radioNotFound.Click += radionotFoundClick;
                //======================================
                Android.Graphics.Typeface sfProFont = ResourcesCompat.GetFont(this, Resource.Font.SFProText_Regular);
                for (int i = 0; i < 10; i++)
                {
                    checkBoxRec[i].SetTypeface(sfProFont, Android.Graphics.TypefaceStyle.Normal);
                    // Each checkbox works as a phrase button: checking it appends its text to the
                    // remark. For example, from an empty remark, ticking "A" then "B" gives "A,
                    // B", because the first phrase is added with no separator and later ones with
                    // a comma and a space.
                    checkBoxRec[i].Click += (sender2, e2) =>
                    {
                        var onClickCheck = (CheckBox)sender2;
                        if (onClickCheck.Checked)
                        {
                            if (txtViewRemark.Text == "")
                            {
                                txtViewRemark.Text = txtViewRemark.Text + onClickCheck.Text;
                            }
                            else
                            {
                                txtViewRemark.Text = txtViewRemark.Text + ", " + onClickCheck.Text;
                            }
                            // Unchecking right away lets the same box be ticked again to add its
                            // phrase again, instead of leaving a toggled state.
                            onClickCheck.Checked = false;
                            txtViewRemark.Focusable = true;
                            txtViewRemark.RequestFocus();
                            // The caret moves to the end of the remark so the user can keep typing
                            // after the appended phrase.
                            int pos = txtViewRemark.Text.Length;
                            txtViewRemark.SetSelection(pos);
                        }
                    };
                }

                // loadData only starts the request; it returns before the reply arrives, so the
                // handlers below are wired while the request is still running.
                loadData();
                //======================================
                //Event Method
                btnSave.Click += btnSaveClick;
                btnCancel.Click += btnCancelClick;
                btnSaveAdd.Click += btnSaveAddClick;
                btnCancelAdd.Click += btnCancelClick;
                //======================================
                btnSearch.Enabled = false;
                // FocusChange fires both when the field gains and when it loses focus. Unless a
                // value was picked from the dialog (lvEmployeeClick is 1), typed text is cleared,
                // so free text never reaches the save.
                txtViewAssetNewOwner.FocusChange += (c, e) =>
                {

                    if (lvEmployeeClick != 1)
                    {
                        if (txtViewAssetNewOwner.Text != "")
                        {
                            txtViewAssetNewOwner.Text = "";
                        }
                    }
                };
                txtViewAssetNewOwner.TextChanged += (c, e) =>
                {
                    // Any edit resets the picked flag, including the edit DialogEmployeeSetValue
                    // makes when it sets Text. That method sets the flag to 1 only after setting
                    // Text, so the flag ends at 1 only for picked values.
                    lvEmployeeClick = 0;
                    if (txtViewAssetNewOwner.Text.Length >= 4)
                    {
                        btnSearch.Enabled = true;
                    }
                    else
                    {
                        btnSearch.Enabled = false;
                    }
                };

                // Add-form copy of the owner search rules, using btnSearchAdd,
                // txtViewAssetNewOwnerAdd and lvEmployeeClickAdd.
                btnSearchAdd.Enabled = false;
                txtViewAssetNewOwnerAdd.FocusChange += (c, e) =>
                {

                    if (lvEmployeeClickAdd != 1)
                    {
                        if (txtViewAssetNewOwnerAdd.Text != "")
                        {
                            txtViewAssetNewOwnerAdd.Text = "";
                        }
                    }
                };
                txtViewAssetNewOwnerAdd.TextChanged += (c, e) =>
                {
                    lvEmployeeClickAdd = 0;
                    if (txtViewAssetNewOwnerAdd.Text.Length >= 4)
                    {
                        btnSearchAdd.Enabled = true;
                    }
                    else
                    {
                        btnSearchAdd.Enabled = false;
                    }
                };


                // Each search button and picker field opens its dialog on click; the location,
                // status and category fields are filled through dialogs rather than by typing.
                btnSearch.Click += DialogEmployeeSearch;
                btnSearchAdd.Click += DialogEmployeeNewSearch;
                txtViewAssetLocation.Click += DialogLocationSearch;
                txtViewAssetFoundCase.Click += DialogStatusSearch;
                txtViewAssetCategoryAdd.Click += DialogCategorySearch;
                txtViewAssetLocationAdd.Click += DialogLocationAddSearch;
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Shows the status field and fills the first status entry's text when the status is empty.
        /// Both correction groups are hidden here whatever the status says; they are shown again
        /// only through DialogStatusSetValue or loadData.
        /// </summary>
        private void radioFoundClick(object sender, EventArgs e)
        {
            radioNotFound.Checked = false;
            radioFound.Checked = true;
            lineAssetFoundCase.Visibility = ViewStates.Visible;
            if (txtViewAssetFoundCase.Text.ToString() == "")
            {
                txtViewAssetFoundCase.Text = "ปกติ";
            }
            lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Gone;
            lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Gone;
        }

        /// <summary>
        /// Choosing not found clears the status and hides the status and correction groups. The
        /// owner and location texts are cleared later, in btnSaveClick, for the not-found path.
        /// </summary>
        private void radionotFoundClick(object sender, EventArgs e)
        {
            radioFound.Checked = false;
            radioNotFound.Checked = true;
            lineAssetFoundCase.Visibility = ViewStates.Gone;
            txtViewAssetFoundCase.Text = "";
            lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Gone;
            lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Gone;
        }

        /***************************************** Load Function **********************************/
        void DialogEmployeeNewSearch(object sender, EventArgs e)
        {
            // Runs the employee lookup for the add form; the "add" argument makes LoadEmployeeNo
            // read the add-form field and attach DialogEmployeeNewSetValue.
            if (txtViewAssetNewOwnerAdd.Text.Length >= 4)
            {
                LoadEmployeeNo("add");
            }
            else
            {
                Toast.MakeText(this, "กรุณาระบุชื่อหรือรหัสพนักงานอย่างน้อย 4 ตัวอักษร", ToastLength.Short).Show();
            }


        }

        /// <summary>
        /// Runs the employee lookup for the update form; the empty argument makes LoadEmployeeNo
        /// read txtViewAssetNewOwner and attach DialogEmployeeSetValue.
        /// </summary>
        void DialogEmployeeSearch(object sender, EventArgs e)
        {
            if (txtViewAssetNewOwner.Text.Length >= 4)
            {
                LoadEmployeeNo("");
            }
            else
            {
                Toast.MakeText(this, "กรุณาระบุชื่อหรือรหัสพนักงานอย่างน้อย 4 ตัวอักษร", ToastLength.Short).Show();
            }


        }
        /// <summary>
        /// Opens the cached location list when it has entries. Otherwise LoadLocationCode("")
        /// fetches the list and opens the dialog itself, using the same DialogLocationSetValue
        /// handler.
        /// </summary>
        void DialogLocationSearch(object sender, EventArgs e)
        {
            if (lstLocation.Count > 0)
            {
                DialogGeneralListView dialog = new DialogGeneralListView(lstLocation, "AssetLocation", "ค้นหาสถานที่");
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                dialog.itemSelect += DialogLocationSetValue;
                dialog.Cancelable = false;
                //Add fragment
                dialog.Show(ft, "dialog fragment");
            }
            else
            {
                LoadLocationCode("");
            }
        }
        /// <summary>
        /// Add-form twin of DialogLocationSearch; the "add" argument makes LoadLocationCode attach
        /// DialogLocationNewSetValue instead.
        /// </summary>
        void DialogLocationAddSearch(object sender, EventArgs e)
        {
            if (lstLocation.Count > 0)
            {
                DialogGeneralListView dialog = new DialogGeneralListView(lstLocation, "AssetLocation", "ค้นหาสถานที่");
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                dialog.itemSelect += DialogLocationNewSetValue;
                dialog.Cancelable = false;
                //Add fragment
                dialog.Show(ft, "dialog fragment");
            }
            else
            {
                LoadLocationCode("add");
            }
        }
        /// <summary>
        /// Uses lstCategory when LoadCategory has already filled it; otherwise it fetches the list,
        /// which then serves every later click.
        /// </summary>
        void DialogCategorySearch(object sender, EventArgs e)
        {
            if (lstCategory.Count > 0)
            {
                DialogGeneralListView dialog = new DialogGeneralListView(lstCategory, "AssetCategory", "ค้นหา Category");
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                dialog.itemSelect += DialogCategorySetValue;
                dialog.Cancelable = false;
                //Add fragment
                dialog.Show(ft, "dialog fragment");
            }
            else
            {
                LoadCategory();
            }
        }
        /// <summary>
        /// The status list is built once, with codes 1 to 4 in SubHeading2. The Heading texts must
        /// stay identical to the string comparisons in DialogStatusSetValue, loadData and
        /// btnSaveClick, because the chosen Heading is what lands in the field.
        /// </summary>
        void DialogStatusSearch(object sender, EventArgs e)
        {
            if (lstStatus.Count <= 0)
            {
                lstStatus.Add(new TableItem { Heading = "ปกติ", SubHeading = "", SubHeading2 = "1", ImageResourceId = Resource.Drawable.next });
                lstStatus.Add(new TableItem { Heading = "ผู้ถือครองไม่ถูกต้อง", SubHeading = "", SubHeading2 = "2", ImageResourceId = Resource.Drawable.next });
                lstStatus.Add(new TableItem { Heading = "สถานที่ตั้งไม่ถูกต้อง", SubHeading = "", SubHeading2 = "3", ImageResourceId = Resource.Drawable.next });
                lstStatus.Add(new TableItem { Heading = "ผู้ถือครองไม่ถูกต้องและสถานที่ตั้งไม่ถูกต้อง", SubHeading = "", SubHeading2 = "4", ImageResourceId = Resource.Drawable.next });
            }
            DialogGeneralListView dialog = new DialogGeneralListView(lstStatus, "", "ค้นหาสถานะ");
            Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
            dialog.itemSelect += DialogStatusSetValue;
            dialog.Cancelable = false;
            //Add fragment
            dialog.Show(ft, "dialog fragment");
        }


        /// <summary>
        /// Stores the picked employee as returnText1, a space, then returnText2. btnSaveAddClick
        /// later uses the first space-separated token as the notification recipient, and the flag
        /// is set after Text so the TextChanged reset does not undo it.
        /// </summary>
        private void DialogEmployeeNewSetValue(object sender, DialogEmployeeListViewEventArgs e)
        {
            txtViewAssetNewOwnerAdd.Text = e.returnText1 + " " + e.returnText2;
            this.txtViewAssetNewOwnerAdd.SetSelection(txtViewAssetNewOwnerAdd.Text.Length);
            lvEmployeeClickAdd = 1;
        }
        /// <summary>
        /// Only returnText1 of the picked category is kept; that text is posted as Category and
        /// used in the add-form notice.
        /// </summary>
        private void DialogCategorySetValue(object sender, DialogGeneralListViewEventArgs e)
        {
            txtViewAssetCategoryAdd.Text = e.returnText1;
            this.txtViewAssetCategoryAdd.SetSelection(txtViewAssetCategoryAdd.Text.Length);
        }
        private void DialogEmployeeSetValue(object sender, DialogEmployeeListViewEventArgs e)
        {
            txtViewAssetNewOwner.Text = e.returnText1 + " " + e.returnText2;
            this.txtViewAssetNewOwner.SetSelection(txtViewAssetNewOwner.Text.Length);
            lvEmployeeClick = 1;
        }
        /// <summary>
        /// Location text is stored as "first | second". The save validation also treats a bare "|"
        /// as an empty location.
        /// </summary>
        private void DialogLocationSetValue(object sender, DialogGeneralListViewEventArgs e)
        {
            txtViewAssetLocation.Text = e.returnText1 + " | " + e.returnText2;
            this.txtViewAssetLocation.SetSelection(txtViewAssetLocation.Text.Length);
        }
        private void DialogLocationNewSetValue(object sender, DialogGeneralListViewEventArgs e)
        {
            txtViewAssetLocationAdd.Text = e.returnText1 + " | " + e.returnText2;
            this.txtViewAssetLocationAdd.SetSelection(txtViewAssetLocationAdd.Text.Length);
        }
        /// <summary>
        /// Shows the correction groups that match the picked status and clears the text of any
        /// group it hides, so a hidden value is not posted. The combined status shows both groups
        /// and keeps both texts; the first status, or an empty one, hides and clears both.
        /// </summary>
        private void DialogStatusSetValue(object sender, DialogGeneralListViewEventArgs e)
        {
            txtViewAssetFoundCase.Text = e.returnText1;
            this.txtViewAssetFoundCase.SetSelection(txtViewAssetFoundCase.Text.Length);
            // Reads the text back from the field, so the branches below compare exactly what the
            // field holds after the assignment.
            string _value = txtViewAssetFoundCase.Text.ToString();
            if (_value != "")
            {
                if (_value == "ผู้ถือครองไม่ถูกต้อง")
                {
                    lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Visible;

                    lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Gone;
                    txtViewAssetLocation.Text = "";
                }
                else if (_value == "สถานที่ตั้งไม่ถูกต้อง")
                {
                    lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Gone;
                    txtViewAssetNewOwner.Text = "";

                    lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Visible;
                }
                else if (_value == "ผู้ถือครองไม่ถูกต้องและสถานที่ตั้งไม่ถูกต้อง")
                {
                    lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Visible;

                    lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Gone;
                    txtViewAssetNewOwner.Text = "";

                    lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Gone;
                    txtViewAssetLocation.Text = "";
                }
            }
            else
            {
                lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Gone;
                txtViewAssetNewOwner.Text = "";

                lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Gone;
                txtViewAssetLocation.Text = "";
            }

        }

        /// <summary>
        /// Posts region, "tearm" and year to getParamCategory.php and deserializes the reply as a
        /// list of TableItem. The list is stored in lstCategory, and a non-empty list opens the
        /// picker at once.
        /// </summary>
        private void LoadCategory()
        {
            //******** Get Value From Web Service ***********//
            try
            {
                my_progressDialogMain.showProgress(this, "Loading Data...", false);
                WebClient client1 = new WebClient();
                Uri uri1 = new Uri(GlobalVariable.ServicePath + "getParamCategory.php");
                NameValueCollection parameter1 = new NameValueCollection();
                parameter1.Add("region", GlobalVariable.UserRegion.ToString());
                parameter1.Add("tearm", TermsNo.ToString());
                parameter1.Add("year", RoundYear.ToString());
                // UploadValuesAsync returns at once; the reply is handled in the
                // UploadValuesCompleted lambda below.
                client1.UploadValuesAsync(uri1, parameter1);
                client1.UploadValuesCompleted += (o, e) =>
                {
                    // The completed event can run off the UI thread, so the view work is posted
                    // back with RunOnUiThread.
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // When the request failed, reading e.Result throws. A JSON "null"
                            // reply makes Count throw as well. Both cases land in the catch, which
                            // hides the loader and shows a toast.
                            string result = Encoding.UTF8.GetString(e.Result);
                            lstCategory = JsonConvert.DeserializeObject<List<TableItem>>(result);
                            my_progressDialogMain.hideProgress();
                            if (lstCategory.Count > 0)
                            {
                                DialogGeneralListView dialog = new DialogGeneralListView(lstCategory, "AssetCategory", "ค้นหา Category");
                                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                                dialog.itemSelect += DialogCategorySetValue;
                                dialog.Cancelable = false;
                                //Add fragment
                                dialog.Show(ft, "dialog fragment");
                            }
                            else
                            {
                                Android.Widget.Toast.MakeText(this, "ไม่พบข้อมูล Category", Android.Widget.ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            my_progressDialogMain.hideProgress();
                            Android.Widget.Toast.MakeText(this, "ไม่สามารถดึงข้อมูล Category ได้", Android.Widget.ToastLength.Short).Show();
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
        /// Fetches locations for the current region, term and year. A typetxt of "add" routes the
        /// picked value into the add form, and any other value routes it into the update form.
        /// </summary>
        private void LoadLocationCode(string typetxt)
        {
            //******** Get Value From Web Service ***********//
            try
            {
                // The final false makes this dialog non-cancelable, so the screen is blocked until
                // the reply dismisses it.
                ProgressDialog loadingDialog = ProgressDialog.Show(this, "", "   Data Loading...", true, false);
                WebClient client1 = new WebClient();
                Uri uri1 = new Uri(GlobalVariable.ServicePath + "getParamAssetLocationCode.php");
                NameValueCollection parameter1 = new NameValueCollection();
                parameter1.Add("region", GlobalVariable.UserRegion.ToString());
                parameter1.Add("tearm", TermsNo.ToString());
                parameter1.Add("year", RoundYear.ToString());
                client1.UploadValuesAsync(uri1, parameter1);
                client1.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            string result = Encoding.UTF8.GetString(e.Result);
                            lstLocation = JsonConvert.DeserializeObject<List<TableItem>>(result);
                            loadingDialog.Dismiss();
                            if (lstLocation.Count > 0)
                            {
                                // Only a non-empty result is cached globally, so an empty reply
                                // does not overwrite a list other screens may still use.
                                GlobalVariable.lstLocationGlob = lstLocation;
                                DialogGeneralListView dialog = new DialogGeneralListView(lstLocation, "AssetLocation", "ค้นหาสถานที่");
                                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                                if (typetxt == "add")
                                {
                                    dialog.itemSelect += DialogLocationNewSetValue;
                                }
                                else
                                {
                                    dialog.itemSelect += DialogLocationSetValue;
                                }
                                dialog.Cancelable = false;
                                //Add fragment
                                dialog.Show(ft, "dialog fragment");
                            }
                            else
                            {
                                Android.Widget.Toast.MakeText(this, "ไม่พบข้อมูลสถานที่", Android.Widget.ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            loadingDialog.Dismiss();
                            Android.Widget.Toast.MakeText(this, "ไม่สามารถดึงข้อมูลสถานที่ได้", Android.Widget.ToastLength.Short).Show();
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
        /// Searches employees by the trimmed text of the owner field selected by typetxt, sent as
        /// "q". Results are not cached, so every search calls the service again.
        /// </summary>
        private void LoadEmployeeNo(string typetxt)
        {
            //******** Get Value From Web Service ***********//
            try
            {
                ProgressDialog loadingDialog = ProgressDialog.Show(this, "", "   Data Loading...", true, false);
                WebClient client1 = new WebClient();
                Uri uri1 = new Uri(GlobalVariable.ServicePath + "getParamEmployee.php");
                NameValueCollection parameter1 = new NameValueCollection();
                parameter1.Add("region", GlobalVariable.UserRegion.ToString());
                if (typetxt == "add")
                {
                    parameter1.Add("q", txtViewAssetNewOwnerAdd.Text.ToString().Trim());
                }
                else
                {
                    parameter1.Add("q", txtViewAssetNewOwner.Text.ToString().Trim());
                }
                client1.UploadValuesAsync(uri1, parameter1);
                client1.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            string result = Encoding.UTF8.GetString(e.Result);
                            lstEmployee = JsonConvert.DeserializeObject<List<TableItem>>(result);
                            loadingDialog.Dismiss();
                            if (lstEmployee.Count > 0)
                            {
                                // The employee dialog returns two texts, which the handlers join
                                // with a space to make the owner text.
                                DialogEmployeeListView dialog = new DialogEmployeeListView(lstEmployee);
                                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                                if (typetxt == "add")
                                {
                                    dialog.itemSelect += DialogEmployeeNewSetValue;
                                }
                                else
                                {
                                    dialog.itemSelect += DialogEmployeeSetValue;
                                }
                                dialog.Cancelable = false;
                                //Add fragment
                                dialog.Show(ft, "dialog fragment");
                            }
                            else
                            {
                                Android.Widget.Toast.MakeText(this, "ไม่พบข้อมูลพนักงาน", Android.Widget.ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            Android.Widget.Toast.MakeText(this, "ไม่สามารถดึงรายชื่อพนักงานได้", Android.Widget.ToastLength.Short).Show();
                            loadingDialog.Dismiss();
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
        /// Fetches the tag's audit record and picks the layout from FoundStatus: "1" is the update
        /// layout, and any other value is the add layout, with "2" and "3" prefilling the add form
        /// from the reply. The loading dialog blocks input until the reply is handled.
        /// </summary>
        private void loadData()
        {
            try
            {
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "getTagAllFromAVS.php");
                NameValueCollection parameter = new NameValueCollection();
                ProgressDialog loadingDialog = ProgressDialog.Show(this, "", "   Data Loading...", true, false);
                // The term is sent under the key "round" here, while the list loaders send it as
                // "tearm".
                parameter.Add("tag", Tag);
                parameter.Add("round", TermsNo);
                parameter.Add("year", RoundYear);
                parameter.Add("region", GlobalVariable.UserRegion.ToString());
                client.UploadValuesAsync(uri, parameter);
                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            string result = Encoding.UTF8.GetString(e.Result);
                            _Item_Detail = JsonConvert.DeserializeObject<ModelTagAll>(result);
                            loadingDialog.Dismiss();
                            // Status "1": the tag is a listed asset, so its read-only details and
                            // the update form are shown and the add form is hidden.
                            if (_Item_Detail.FoundStatus == "1")
                            {
                                //***** Update  **********//
                                lineAssetDetail.Visibility = Android.Views.ViewStates.Visible;
                                lineAssetForm.Visibility = Android.Views.ViewStates.Visible;
                                lineAssetFormAdd.Visibility = Android.Views.ViewStates.Gone;

                                txtViewTagSSerial.Text = _Item_Detail.Serial;
                                txtViewTagSModel.Text = _Item_Detail.Model;
                                txtViewTagSTag.Text = _Item_Detail.Tag;
                                txtViewTagSBrand.Text = _Item_Detail.Brand;
                                txtViewTagSCategory.Text = _Item_Detail.Category;
                                txtViewTagSEmpID.Text = _Item_Detail.EmpID;
                                txtViewTagSEmpName.Text = _Item_Detail.EmpFirstname + " " + _Item_Detail.EmpLastname;

                                txtViewTagSLocationCode.Text = _Item_Detail.LocationCode;
                                txtViewTagSLocationName.Text = _Item_Detail.LocationName;
                                txtViewTagSUserAV.Text = _Item_Detail.CheckEmployee;
                                txtViewTagSCheckDate.Text = _Item_Detail.CheckDate;
                                // "พบ" and "ไม่พบ" are the same IsFound values btnSaveClick posts,
                                // so a saved check reloads into the same radio state. Any other
                                // IsFound value leaves both radios unchanged.
                                if (_Item_Detail.IsFound == "พบ")
                                {
                                    txtViewAssetFoundCase.Text = _Item_Detail.FoundCase;
                                    // FoundCase picks the correction groups: the owner-only and
                                    // location-only statuses show one group each, and empty, null
                                    // or the first status hide both. Any other text, including the
                                    // combined status, shows both.
                                    if (_Item_Detail.FoundCase == "ผู้ถือครองไม่ถูกต้อง")
                                    {
                                        lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Visible;
                                        lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Gone;
                                    }
                                    else if (_Item_Detail.FoundCase == "สถานที่ตั้งไม่ถูกต้อง")
                                    {
                                        lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Gone;
                                        lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Visible;
                                    }
                                    else if (_Item_Detail.FoundCase == "" || _Item_Detail.FoundCase == null || _Item_Detail.FoundCase == "ปกติ")
                                    {
                                        lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Gone;
                                        lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Gone;
                                    }
                                    else
                                    {
                                        lineAssetNewOwnerGroup.Visibility = Android.Views.ViewStates.Visible;
                                        lineAssetLocationGroup.Visibility = Android.Views.ViewStates.Visible;
                                    }
                                    // Owner and location texts are filled even when their groups
                                    // are hidden, so a later status change can show them again.
                                    txtViewAssetNewOwner.Text = _Item_Detail.NewOwner;
                                    txtViewAssetLocation.Text = _Item_Detail.Location;
                                    txtViewRemark.Text = _Item_Detail.remarks;
                                    this.txtViewRemark.SetSelection(txtViewRemark.Text.Length);
                                    // Setting Checked from code does not raise Click, so
                                    // radioFoundClick does not run, and the status section is made
                                    // visible directly below.
                                    radioFound.Checked = true;
                                    radioNotFound.Checked = false;
                                    lineAssetFoundCase.Visibility = ViewStates.Visible;
                                }
                                else if (_Item_Detail.IsFound == "ไม่พบ")
                                {
                                    radioNotFound.Checked = true;
                                    radioFound.Checked = false;
                                    txtViewRemark.Text = _Item_Detail.remarks;
                                    lineAssetFoundCase.Visibility = ViewStates.Gone;
                                }

                            }
                            else if (_Item_Detail.FoundStatus == "2")
                            {
                                //***** Add  **********//
                                lineAssetDetail.Visibility = Android.Views.ViewStates.Gone;
                                lineAssetForm.Visibility = Android.Views.ViewStates.Gone;
                                lineAssetFormAdd.Visibility = Android.Views.ViewStates.Visible;
                                //กรณีที่จัดเก็บข้อมูลแล้วให้แสดงข้อมูล
                                txtViewRemarkAdd.Text = _Item_Detail.remarks;
                                txtViewAssetNewOwnerAdd.Text = _Item_Detail.NewOwner;
                                txtViewAssetLocationAdd.Text = _Item_Detail.Location;

                                txtViewAssetTagAdd.Text = _Item_Detail.Tag;
                                txtViewAssetSerialAdd.Text = _Item_Detail.Serial;
                                txtViewAssetBrandAdd.Text = _Item_Detail.Brand;
                                txtViewAssetModelAdd.Text = _Item_Detail.Model;
                                txtViewAssetCategoryAdd.Text = _Item_Detail.Category;
                                this.txtViewAssetTagAdd.SetSelection(txtViewAssetTagAdd.Text.Length);
                                // An empty NewID maps to "0", the same value a brand-new add
                                // record uses.
                                if (_Item_Detail.NewID == "")
                                {
                                    NewID = "0";
                                }
                                else
                                {
                                    NewID = _Item_Detail.NewID;
                                }
                                txtViewAssetAddStatusFT.Text = "มีข้อมูลในรายการ 'พบเพิ่ม' แล้ว";
                                txtViewAssetAddStatusSec.Text = "แก้ไขข้อมูลทรัพย์สินที่พบเพิ่ม";
                                txtViewAssetCheckName.Text = "ชื่อผู้บันทึกล่าสุด: " + _Item_Detail.CheckEmployee;
                                lineAssetCheckName.Visibility = Android.Views.ViewStates.Visible;
                            }
                            else
                            {
                                if (_Item_Detail.FoundStatus == "3")
                                {
                                    //***** Add **********//
                                    //กรณีที่ไม่พบข้อมูลใน AVS แต่ยังเป็นการเพิ่มเติมอีกส่วนหนึ่ง
                                    //กรณีที่จัดเก็บข้อมูลแล้วให้แสดงข้อมูล
                                    txtViewRemarkAdd.Text = _Item_Detail.remarks;
                                    txtViewAssetNewOwnerAdd.Text = _Item_Detail.NewOwner;
                                    txtViewAssetLocationAdd.Text = _Item_Detail.Location;

                                    txtViewAssetTagAdd.Text = _Item_Detail.Tag;
                                    txtViewAssetSerialAdd.Text = _Item_Detail.Serial;
                                    txtViewAssetBrandAdd.Text = _Item_Detail.Brand;
                                    txtViewAssetModelAdd.Text = _Item_Detail.Model;
                                    txtViewAssetCategoryAdd.Text = _Item_Detail.Category;
                                    this.txtViewAssetTagAdd.SetSelection(txtViewAssetTagAdd.Text.Length);
                                }

                                //***** Add **********//
                                //กรณีที่ไม่พบข้อมูลใน AVS แต่ยังเป็นการเพิ่มเติมอีกส่วนหนึ่ง
                                lineAssetDetail.Visibility = Android.Views.ViewStates.Gone;
                                lineAssetForm.Visibility = Android.Views.ViewStates.Gone;
                                lineAssetFormAdd.Visibility = Android.Views.ViewStates.Visible;
                                txtViewAssetTagAdd.Text = _Item_Detail.Tag;
                                lineAssetCheckName.Visibility = Android.Views.ViewStates.Gone;
                            }
                        }
                        catch (Exception ex)
                        {
                            // On a failed or unreadable reply, the dialog is dismissed, a toast is
                            // shown, and every section stays hidden.
                            loadingDialog.Dismiss();
                            Android.Widget.Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", Android.Widget.ToastLength.Short).Show();
                        }

                    });
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /***************************************** Event Methods **********************************/
        void btnCancelClick(object sender, EventArgs eventArgs)
        {
            // Both cancel buttons use this handler; Finish runs only on the positive answer, and
            // the negative button just closes the prompt.
            try
            {
                var myAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                myAlert.SetMessage("คุณต้องการยกเลิกการป้อนข้อมูล");
                myAlert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    Finish();
                });
                myAlert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {

                });
                Dialog diag = myAlert.Create();
                diag.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }


        /// <summary>
        /// Posts a transfer notice for the given employee number. The same text is sent as the
        /// message and the short form, and again inside an SSML speak element after a one-second
        /// break. The reply is not read; completion only dismisses the loader.
        /// </summary>
        public void SendMessage(string EmployeeNo, string Msg)
        {
            // This local dialog is separate from the field of the same name, so
            // ClientUploadValuesCompleted still dismisses the save dialog held in the field.
            ProgressDialog progressDialogLoading;
            try
            {
                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "send_notification_to_employees.php");
                NameValueCollection parameter = new NameValueCollection();
                parameter.Add("toemp", EmployeeNo);
                parameter.Add("title", "แจ้งโอนย้ายทรัพย์สิน");
                parameter.Add("msg", Msg);
                parameter.Add("short", Msg);
                parameter.Add("voice", "<speak> ข้อความจากระบบ AVS <break time=\"1s\"/>" + Msg + "</speak>");
                parameter.Add("token", "YOUR_NOTIFICATION_TOKEN");
                parameter.Add("owner", "AVS System");
                progressDialogLoading = ProgressDialog.Show(this, "", "Data Loading ...", true);
                progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressDialogLoading.Indeterminate = false;
                client.UploadValuesAsync(uri, parameter);
                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            progressDialogLoading.Dismiss();
                        }
                        catch (Exception ex)
                        {
                            progressDialogLoading.Dismiss();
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
        /// Validation runs inside the positive button, after the user confirms. The checks run in
        /// order: tag present, tag at most 12 characters, owner, location, category. The first
        /// failure focuses its field and stops the save.
        /// </summary>
        void btnSaveAddClick(object sender, EventArgs e)
        {
            try
            {
                //Confirm Box before save
                var myAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                myAlert.SetTitle("ยืนยัน");
                myAlert.SetMessage("ยืนยันการบันทึกอีกครั้ง");

                myAlert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                {
                    //Show progress dialog box loading
                    //validate field ก่อนว่าจะบันทึกไม่ครบ
                    if (txtViewAssetTagAdd.Text.ToString().Trim() == "")
                    {
                        Toast.MakeText(this, "กรุณาระบุ Tag", ToastLength.Short).Show();
                        txtViewAssetTagAdd.RequestFocus();
                        return;
                    }
                    // Length is measured on the untrimmed text, so a 13-character tag such as
                    // "ABCDEFGHIJKLM" is rejected, and surrounding spaces count toward the limit.
                    if (txtViewAssetTagAdd.Text.Length > 12)
                    {
                        Toast.MakeText(this, "Tag ไม่เกิน 12 ตัวอักษร", ToastLength.Short).Show();
                        txtViewAssetTagAdd.RequestFocus();
                        return;
                    }
                    // A lone "|" counts as empty, matching the location check that follows.
                    if (txtViewAssetNewOwnerAdd.Text.ToString().Trim() == "" || txtViewAssetNewOwnerAdd.Text.ToString().Trim() == "|")
                    {
                        Toast.MakeText(this, "กรุณาระบุผู้ถือครอง", ToastLength.Short).Show();
                        txtViewAssetNewOwnerAdd.RequestFocus();
                        return;
                    }
                    if (txtViewAssetLocationAdd.Text.ToString().Trim() == "" || txtViewAssetLocationAdd.Text.ToString().Trim() == "|")
                    {
                        Toast.MakeText(this, "กรุณาระบุ Location", ToastLength.Short).Show();
                        txtViewAssetLocationAdd.RequestFocus();
                        return;
                    }
                    if (txtViewAssetCategoryAdd.Text.ToString().Trim() == "")
                    {
                        Toast.MakeText(this, "กรุณาระบุ Category", ToastLength.Short).Show();
                        txtViewAssetCategoryAdd.RequestFocus();
                        return;
                    }
                    // The dialog is stored in the field so ClientUploadValuesCompleted can dismiss
                    // it when the reply arrives.
                    progressDialogLoading = ProgressDialog.Show(this, "", "Uploading Data...", true);
                    progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressDialogLoading.Indeterminate = false;
                    WebClient client = new WebClient();
                    Uri uri = new Uri(GlobalVariable.ServicePath + "insertAVSNewTag.php");
                    NameValueCollection parameter1 = new NameValueCollection();
                    parameter1.Add("region", GlobalVariable.UserRegion);
                    parameter1.Add("CheckEmployee", GlobalVariable.UserEmployeeNo);
                    parameter1.Add("AssetNo", txtViewAssetTagAdd.Text.ToString());
                    parameter1.Add("RTermsNo", TermsNo);
                    parameter1.Add("RoundYear", RoundYear);
                    parameter1.Add("remarks", txtViewRemarkAdd.Text.ToString());
                    parameter1.Add("Location", txtViewAssetLocationAdd.Text.ToString());
                    parameter1.Add("NewOwner", txtViewAssetNewOwnerAdd.Text.ToString());
                    parameter1.Add("Serial", txtViewAssetSerialAdd.Text.ToString());
                    parameter1.Add("Brand", txtViewAssetBrandAdd.Text.ToString());
                    parameter1.Add("Category", txtViewAssetCategoryAdd.Text.ToString());
                    parameter1.Add("Model", txtViewAssetModelAdd.Text.ToString());
                    // "0" asks for a new add record; any other value is the id loadData received
                    // for an existing one.
                    parameter1.Add("NewID", NewID);
                    // add event
                    client.UploadValuesAsync(uri, parameter1);
                    // This reply handler is shared with btnSaveClick, since both services answer
                    // in the same format.
                    client.UploadValuesCompleted += ClientUploadValuesCompleted;
                    //แจ้งการโอนย้าย ผู้ถือครองใหม่ (เลือกครั้งแรกที่ บันทึก ว่าเจอ) ถ้าผิวดๆ ให้ไปเลือก ไม่พบ 
                    //เบอร์รหัส พนักงาน ผ้ถือครองใหม่
                    string[] newOwner = txtViewAssetNewOwnerAdd.Text.ToString().Split(" ".ToCharArray());
                    string AssetTransferMsg = "มีทรัพย์สินรอรับ " + txtViewAssetTagAdd.Text.ToString() + "\n" + txtViewAssetCategoryAdd.Text.ToString();
                    // The notice is sent right away, alongside the insert, without waiting for the
                    // insert's reply.
                    SendMessage(newOwner[0].Trim().ToString(), AssetTransferMsg);
                });
                myAlert.SetNegativeButton("ยกเลิก", (senderAlert, args) =>
                {

                });
                Dialog diag = myAlert.Create();
                diag.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Reads the plain-text reply of either save. "unsuccess" shows a retry alert and keeps the
        /// screen; its button only closes the alert, so the user saves again. "duplicate" shows a
        /// non-cancelable notice, and any other reply, for example "ok", closes the screen.
        /// </summary>
        private void ClientUploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    string result = Encoding.UTF8.GetString(e.Result);
                    progressDialogLoading.Dismiss();
                    if (result != "unsuccess")
                    {
                        if (result == "duplicate")
                        {
                            var myAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            myAlert.SetMessage("พบข้อมูล Tag นี้แล้วในระบบตรวจทรัพย์สินไม่สามารถเพิ่มได้ กรุณาตรวจสอบอีกครั้ง");
                            myAlert.SetCancelable(false);
                            myAlert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                            {
                            });
                            Dialog diag = myAlert.Create();
                            diag.Show();
                        }
                        else
                        {
                            Finish();
                        }
                    }
                    else
                    {
                        var myAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        myAlert.SetMessage("การบันทึกไม่สำเร็จ");
                        myAlert.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                        {
                        });
                        Dialog diag = myAlert.Create();
                        diag.Show();
                    }
                }
                catch (Exception ex)
                {
                    // A failed request lands here: the loader is dismissed, a toast is shown, and
                    // the error is reported through SendErrorException.
                    progressDialogLoading.Dismiss();
                    Toast.MakeText(this, "การบันทึกไม่สำเร็จ", ToastLength.Short).Show();
                    SendErrorException(ex);
                }
            });
        }
        /// <summary>
        /// Checks the form against the selected radio and status after confirmation, then posts to
        /// insertAVSCheck.php. In the found path the status decides which correction fields are
        /// required and which are cleared. In the not-found path a remark is required.
        /// </summary>
        void btnSaveClick(object sender, EventArgs e)
        {
            try
            {
                //Confirm Box before save
                var myAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                myAlert.SetTitle("ยืนยัน");
                myAlert.SetMessage("ยืนยันการบันทึกอีกครั้ง");

                myAlert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                {
                    //Show progress dialog box loading
                    string IsFound = "";
                    if (radioFound.Checked == true)
                    {
                        IsFound = "พบ";

                        // The owner-only status clears the location first, so only the new owner
                        // is posted.
                        if (txtViewAssetFoundCase.Text.ToString() == "ผู้ถือครองไม่ถูกต้อง")
                        {
                            txtViewAssetLocation.Text = "";
                            if (txtViewAssetNewOwner.Text.ToString().Trim() == "" || txtViewAssetNewOwner.Text.ToString().Trim() == "|")
                            {
                                Toast.MakeText(this, "กรุณาระบุผู้ถือครอง", ToastLength.Short).Show();
                                txtViewAssetNewOwner.RequestFocus();
                                return;
                            }

                        }
                        else if (txtViewAssetFoundCase.Text.ToString().Trim() == "สถานที่ตั้งไม่ถูกต้อง")
                        {
                            txtViewAssetNewOwner.Text = "";
                            if (txtViewAssetLocation.Text.ToString().Trim() == "" || txtViewAssetLocation.Text.ToString().Trim() == "|")
                            {
                                Toast.MakeText(this, "กรุณาระบุสถานที่ตั้ง", ToastLength.Short).Show();
                                txtViewAssetLocation.RequestFocus();
                                return;
                            }

                        }
                        else if (txtViewAssetFoundCase.Text.ToString() == "ผู้ถือครองไม่ถูกต้องและสถานที่ตั้งไม่ถูกต้อง")
                        {


                            if (txtViewAssetLocation.Text.ToString().Trim() == "" || txtViewAssetLocation.Text.ToString().Trim() == "|")
                            {
                                Toast.MakeText(this, "กรุณาระบุสถานที่ตั้ง", ToastLength.Short).Show();
                                txtViewAssetLocation.RequestFocus();
                                return;
                            }

                            if (txtViewAssetNewOwner.Text.ToString().Trim() == "" || txtViewAssetNewOwner.Text.ToString().Trim() == "|")
                            {
                                Toast.MakeText(this, "กรุณาระบุผู้ถือครอง", ToastLength.Short).Show();
                                txtViewAssetNewOwner.RequestFocus();
                                return;
                            }
                        }
                        else if (txtViewAssetFoundCase.Text.ToString().Trim() == "")
                        {
                            Toast.MakeText(this, "กรุณาระบุสถานะ", ToastLength.Short).Show();
                            txtViewAssetFoundCase.RequestFocus();
                            return;
                        }
                    }
                    else
                    {
                        IsFound = "ไม่พบ";
                        txtViewAssetNewOwner.Text = "";
                        txtViewAssetFoundCase.Text = "";
                        txtViewAssetLocation.Text = "";

                        if (txtViewRemark.Text.ToString() == "")
                        {
                            Toast.MakeText(this, "กรุณาระบุหมายเหตุ", ToastLength.Short).Show();
                            txtViewRemark.RequestFocus();
                            return;
                        }

                    }
                    progressDialogLoading = ProgressDialog.Show(this, "", "Uploading Data...", true);
                    progressDialogLoading.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressDialogLoading.Indeterminate = false;
                    WebClient client = new WebClient();
                    Uri uri = new Uri(GlobalVariable.ServicePath + "insertAVSCheck.php");
                    NameValueCollection parameter1 = new NameValueCollection();
                    parameter1.Add("region", GlobalVariable.UserRegion);
                    parameter1.Add("CheckEmployee", GlobalVariable.UserEmployeeNo);
                    // AssetNo comes from the displayed tag text that loadData filled, not from the
                    // Intent.
                    parameter1.Add("AssetNo", txtViewTagSTag.Text.ToString().Trim());
                    parameter1.Add("RTermsNo", TermsNo);
                    parameter1.Add("RoundYear", RoundYear);
                    parameter1.Add("IsFound", IsFound);
                    parameter1.Add("FoundCase", txtViewAssetFoundCase.Text.ToString());
                    parameter1.Add("remarks", txtViewRemark.Text.ToString());
                    parameter1.Add("Location", txtViewAssetLocation.Text.ToString());
                    parameter1.Add("NewOwner", txtViewAssetNewOwner.Text.ToString());
                    // add event
                    client.UploadValuesAsync(uri, parameter1);
                    client.UploadValuesCompleted += ClientUploadValuesCompleted;
                    //แจ้งการโอนย้าย ผู้ถือครองใหม่ (เลือกครั้งแรกที่ บันทึก ว่าเจอ) ถ้าผิวดๆ ให้ไปเลือก ไม่พบ 
                    //เบอร์รหัส พนักงาน ผ้ถือครองใหม่
                    if (txtViewAssetFoundCase.Text.ToString() == "ผู้ถือครองไม่ถูกต้อง" || txtViewAssetFoundCase.Text.ToString() == "ผู้ถือครองไม่ถูกต้องและสถานที่ตั้งไม่ถูกต้อง")
                    {
                        string[] newOwner = txtViewAssetNewOwner.Text.ToString().Split(" ".ToCharArray());
                        string AssetTransferMsg = "มีทรัพย์สินรอรับ " + txtViewTagSTag.Text.ToString() + "\n" + txtViewTagSCategory.Text.ToString();
                        SendMessage(newOwner[0].Trim().ToString(), AssetTransferMsg);
                    }
                });
                myAlert.SetNegativeButton("ยกเลิก", (senderAlert, args) =>
                {

                });
                Dialog diag = myAlert.Create();
                diag.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// The toolbar home arrow asks for confirmation before closing; returning true marks the
        /// event as handled so the base class does not navigate.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    var myAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                    myAlert.SetTitle("คำเตือน");
                    myAlert.SetMessage("คุณต้องการออกจากหน้านี้");

                    myAlert.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        Finish();
                    });

                    myAlert.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {

                    });
                    Dialog diag = myAlert.Create();
                    diag.Show();
                    return true;
                }
                else
                {
                    return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                // After an error, true is still returned, so the base handler is not run for the
                // home item.
                SendErrorException(ex);
                return true;
            }

        }

        /// <summary>
        /// The base OnBackPressed is never called, so back closes the screen only through Finish on
        /// the positive answer.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                var myAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                myAlert.SetTitle("คำเตือน");
                myAlert.SetMessage("คุณต้องการออกจากหน้านี้");
                myAlert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    Finish();
                });
                myAlert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {

                });
                Dialog diag = myAlert.Create();
                diag.Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Reports an exception with the line number from the top frame of its stack trace;
        /// GetFileLineNumber returns 0 when no symbol information is available. The empty catch
        /// means reporting itself never throws into the caller.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                StackTrace st = new StackTrace(ex, true);
                StackFrame tracefirst = st.GetFrame(0);
                int i = tracefirst.GetFileLineNumber();
                new SendMobileDeviceErrorLog(this, pageCode, ex, i).Execute();
            }
            catch (Exception exx)
            {
            }
        }
    }
}
