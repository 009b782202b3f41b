/*
 * Looks up one asset record by a tag value and shows its details or a not-found message. The user
 * picks an input mode with two radio buttons: barcode mode reads the value with the ZXing camera
 * scanner, and tag mode takes the text typed into edtAssetKey when the search button is pressed.
 * Both paths store the value in scanVal and call loadData, which posts it as the "tag" form field
 * to getTagAll.php. The completion handler deserializes a ModelTagAll on the UI thread and fills
 * the detail views or the not-found panel. Leaving the screen asks for confirmation only while the
 * key text box is non-empty, and every caught exception goes through SendErrorException with
 * pageCode.
 */
using System;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using System.Net;
using System.Collections.Specialized;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Newtonsoft.Json;
using ZXing.Mobile;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace CyviMex
{
    [Activity(Label = "ข้อมูลทรัพย์สิน")]
    public class AVSTagSearch : AppCompatActivity
    {
        /// <summary>
        /// Page identifier passed to SendMobileDeviceErrorLog with every error reported from this
        /// screen.
        /// </summary>
        private string pageCode = "M201-1";

        #region ติดต่อ Object
        private ProgressBar progressBarLoading;
        private EditText edtAssetKey;
        private ImageButton btnAssetBarcode;
        private ImageButton btnAssetTag;

        private RadioButton rdoBarCode;
        private RadioButton rdoTag;

        /// <summary>
        /// Row that holds the typed-key input; rdoTagClick shows it and rdoBarCodeClick hides it.
        /// </summary>
        private LinearLayout lnlTag;
        #region ข้อมูล Tag
        private TextView txtViewTagSSerial;
        private TextView txtViewTagSModel;
        private TextView txtViewTagSStatus;
        private TextView txtViewTagSLocationCode;
        private TextView txtViewTagSLocationName;
        private TextView txtViewTagSEmpID;
        private TextView txtViewTagSEmpName;
        private TextView txtViewTagSWarranty;
        private TextView txtViewTagSCategory;
        private TextView txtViewTagSBrand;
        private TextView txtViewTagSTag;
        #endregion
        /// <summary>
        /// detailFound and detailNotFound are both hidden while a request runs, and exactly one is
        /// made visible once a response has been parsed.
        /// </summary>
        private LinearLayout detailFound;
        private LinearLayout detailNotFound;

        private TextView txtViewNotFound;
        #endregion

        /// <summary>
        /// A new scanner is created on each press of the barcode button, after
        /// MobileBarcodeScanner.Initialize.
        /// </summary>
        private MobileBarcodeScanner scanner;
        private LinearLayout lnlLoadingText;
        private LinearLayout lnlLoading;

        /// <summary>
        /// Last searched value, shared by both input paths, by loadData (which sends it) and by the
        /// completion handler (which echoes it in the not-found text).
        /// </summary>
        private string scanVal = "";


        /// <summary>
        /// Latest parsed response; each completed request overwrites it.
        /// </summary>
        private ModelTagAll itemDetail;

        /// <summary>
        /// Binds the layout views and sets the starting state: text entry disabled and its row
        /// hidden, loading panels hidden. It then wires the radio buttons and both search buttons,
        /// so nothing is sent until the user scans or presses the tag search button.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Xamarin.Essentials must be initialised with this activity before any Essentials
                // API is used.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.ASV_Tag);
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.fcs_tool);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back_white_36dp);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Records this screen's name on the shared MainMenu.ThedeiceTracker.
                MainMenu.ThedeiceTracker.FunctionUsedName = "AVSTagSearch";
                #region หาObject
                btnAssetBarcode = FindViewById<ImageButton>(Resource.Id.btnSearchAssetBarcode);
                btnAssetTag = FindViewById<ImageButton>(Resource.Id.btnSearchAssetTag);
                edtAssetKey = FindViewById<EditText>(Resource.Id.edtSearchAssetKey);

                rdoBarCode = FindViewById<RadioButton>(Resource.Id.rdoSearchAssetBarCode);
                rdoTag = FindViewById<RadioButton>(Resource.Id.rdoSearchAssetTag);

                lnlTag = FindViewById<LinearLayout>(Resource.Id.lnlSearchAssetTag);

                #region หาObjectมาเติมตัว Tag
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

                detailFound = FindViewById<LinearLayout>(Resource.Id.lnlAssetSearchTag);
                detailNotFound = FindViewById<LinearLayout>(Resource.Id.lnlAssetSearchTagNotFound);

                txtViewNotFound = FindViewById<TextView>(Resource.Id.txtViewSATagNotFound);
                #endregion
                #endregion

                lnlLoadingText = FindViewById<LinearLayout>(Resource.Id.lnlLoadingText);
                lnlLoading = FindViewById<LinearLayout>(Resource.Id.lnlLoading);

                //ก่อนเริ่มต้น Function ต่างๆให้ปล่อย Layout รายละเอียดให้หายไปก่อน;
                lnlTag.Visibility = ViewStates.Gone;

                progressBarLoading = FindViewById<ProgressBar>(Resource.Id.itemValueTagAssetProgressLoading);
                lnlLoadingText.Visibility = ViewStates.Gone;
                lnlLoading.Visibility = ViewStates.Gone;

                // Text entry stays disabled until rdoTagClick enables it.
                edtAssetKey.Enabled = false;

                rdoBarCode.Click += rdoBarCodeClick;
                rdoTag.Click += rdoTagClick;

                // Scan awaits until the user scans a code or leaves the scanner. Its result goes
                // unchanged to HandleScanResult, which treats a null result or empty text as a
                // cancellation.
                btnAssetBarcode.Click += async delegate
                {
                    MobileBarcodeScanner.Initialize(Application);
                    scanner = new MobileBarcodeScanner();
                    scanner.TopText = "ถือกล้องห่างจากบาร์โค้ด \n ประมาณ 6 นิ้ว";
                    scanner.BottomText = "รอให้บาร์โค้ดสแกนโดยอัตโนมัติ!!";
                    var result = await scanner.Scan();

                    HandleScanResult(result);
                };

                btnAssetTag.Click += (c, e) =>
                {
                    // The typed text is sent as-is, without trimming, and an empty box still sends
                    // an empty tag.
                    scanVal = edtAssetKey.Text.ToString();
                    loadData();

                    //Inactive Keyboard
                    var inputManager = (InputMethodManager)GetSystemService(Activity.InputMethodService);
                    // Hides the soft keyboard after the request has been started, so the result
                    // panels are not covered.
                    inputManager.HideSoftInputFromWindow(edtAssetKey.WindowToken, 0);

                };
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }
        #region ประกาศ Functions
        /// <summary>
        /// Only a result with non-empty text starts a search. A toast with either the completion or
        /// the cancellation message is shown in both cases, posted through RunOnUiThread because
        /// the code after the awaited scan may not be on the UI thread.
        /// </summary>
        void HandleScanResult(ZXing.Result result)
        {
            string msg;
            try
            {
                msg = "";
                if (result != null && !string.IsNullOrEmpty(result.Text))
                {
                    msg = "Complete";
                    scanVal = result.Text;
                    loadData();
                }
                else
                {
                    msg = "Scanning Canceled!";
                }

                this.RunOnUiThread(() => Toast.MakeText(this, msg, ToastLength.Short).Show());
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }

        /// <summary>
        /// Passes permission results to ZXing's handler so the camera permission request started by
        /// the scanner can finish.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            ZXing.Net.Mobile.Android.PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Switches to barcode mode. The radio states are set by hand here and in rdoTagClick to
        /// keep the two exclusive, and only the matching search button is left enabled. The typed
        /// text is cleared, which also means Back and Up no longer ask for confirmation.
        /// </summary>
        private void rdoBarCodeClick(object sender, EventArgs e)
        {
            edtAssetKey.Enabled = false;

            rdoTag.Checked = false;
            rdoBarCode.Checked = true;

            btnAssetTag.Enabled = false;
            btnAssetBarcode.Enabled = true;

            edtAssetKey.Text = "";

            lnlTag.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Switches to tag mode and enables typing and the tag search button. Unlike barcode mode,
        /// any text already in the box is kept.
        /// </summary>
        private void rdoTagClick(object sender, EventArgs e)
        {
            edtAssetKey.Enabled = true;

            rdoTag.Checked = true;
            rdoBarCode.Checked = false;

            btnAssetTag.Enabled = true;
            btnAssetBarcode.Enabled = false;

            lnlTag.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Shows the loading panels, hides both result panels, then posts scanVal as the "tag"
        /// field to GlobalVariable.ServicePath plus getTagAll.php. A new WebClient is used for each
        /// call, and the response is handled in ClientDetailUploadValuesCompleted.
        /// </summary>
        private void loadData()
        {
            try
            {
                lnlLoadingText.Visibility = ViewStates.Visible;
                lnlLoading.Visibility = ViewStates.Visible;

                detailNotFound.Visibility = ViewStates.Gone;
                detailFound.Visibility = ViewStates.Gone;


                WebClient client = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "getTagAll.php");
                NameValueCollection param = new NameValueCollection();
                param.Add("tag", scanVal);
                client.UploadValuesAsync(uri, param);
                client.UploadValuesCompleted += ClientDetailUploadValuesCompleted;
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }

        /// <summary>
        /// All view updates are run inside RunOnUiThread because the completion event may be raised
        /// off the UI thread. If the request failed, reading e.Result throws, as do invalid JSON
        /// and a null parse result; the inner catch then shows the failure dialog. In that path the
        /// loading panels are not hidden, because hiding them comes after the parse.
        /// </summary>
        private void ClientDetailUploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    try
                    {
                        // The response body is decoded as UTF-8 before being parsed as JSON.
                        string resultClient = System.Text.Encoding.UTF8.GetString(e.Result);
                        itemDetail = JsonConvert.DeserializeObject<ModelTagAll>(resultClient);
                        lnlLoadingText.Visibility = ViewStates.Gone;
                        lnlLoading.Visibility = ViewStates.Gone;

                        // An empty Tag string is the not-found signal; any other Tag fills the
                        // detail views and also shows the tag in a toast.
                        if (itemDetail.Tag != "")
                        {
                            Toast.MakeText(this, itemDetail.Tag, ToastLength.Short).Show();
                            txtViewTagSSerial.Text = itemDetail.Serial;
                            txtViewTagSModel.Text = itemDetail.Model;
                            txtViewTagSStatus.Text = itemDetail.Status;
                            txtViewTagSTag.Text = itemDetail.Tag;
                            txtViewTagSBrand.Text = itemDetail.Brand;
                            txtViewTagSCategory.Text = itemDetail.Category;
                            txtViewTagSEmpID.Text = itemDetail.EmpID;
                            // First and last names are joined with one space; for example, a first
                            // name "A" and a last name "B" give "A B", and two empty names leave a
                            // single space.
                            txtViewTagSEmpName.Text = itemDetail.EmpFirstname + " " + itemDetail.EmpLastname;
                            txtViewTagSLocationCode.Text = itemDetail.LocationCode;
                            txtViewTagSLocationName.Text = itemDetail.LocationName;
                            txtViewTagSWarranty.Text = itemDetail.WarrantyDate2;

                            detailFound.Visibility = ViewStates.Visible;
                            detailNotFound.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            detailFound.Visibility = ViewStates.Gone;
                            detailNotFound.Visibility = ViewStates.Visible;

                            // The not-found text ends with the searched value inside single
                            // quotes; for example, scanVal "X1" shows as ' X1 '.
                            txtViewNotFound.Text = " ไม่พบข้อมูล  ' " + scanVal + " '";
                        }
                    }
                    catch (Exception ee)
                    {
                        // Any failure while reading, parsing or displaying the response shows this
                        // dialog, and its only button closes the activity.
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetTitle("แจ้งเตือน");
                        alert.SetMessage("การเชื่อมต่อบริการล้มเหลว ไม่สามารถดึงข้อมูลได้");
                        alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                        {
                            this.Finish();
                        });
                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// The Up button follows the same rule as OnBackPressed and returns true to mark the event
        /// handled; all other menu items go to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                if (item.ItemId == Android.Resource.Id.Home)
                {
                    // Only typed text is checked. A scanned value is kept in scanVal and never put
                    // into edtAssetKey, so leaving after a scan does not prompt.
                    if (edtAssetKey.Text != "")
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetTitle("คำเตือน");
                        alert.SetMessage("คุณต้องการออกจากหน้านี้");
                        alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            this.Finish();
                        });
                        alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                            // The negative button only closes the dialog, and the activity stays
                            // open.
                            return;
                        });
                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                    else
                    {
                        this.Finish();
                    }
                    return true;
                }
                else
                {
                    return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception e)
            {
                SendErrorException(e);
                // Returns true after an error so the event still counts as handled.
                return true;
            }
        }
        /// <summary>
        /// Asks for confirmation before closing only while the key text box is non-empty; otherwise
        /// it finishes at once.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                if (edtAssetKey.Text != "")
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("คำเตือน");
                    alert.SetMessage("คุณต้องการออกจากหน้านี้");
                    alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                    {
                        this.Finish();
                    });
                    alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                    {
                        return;
                    });
                    Dialog dialog = alert.Create();
                    dialog.Show();
                }
                else
                {
                    this.Finish();
                }
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }
        /// <summary>
        /// Takes the line number from the first frame of the exception's stack trace, which is 0
        /// when no file information is available, and sends it with pageCode through
        /// SendMobileDeviceErrorLog.Execute. Any exception raised while reporting is caught here,
        /// so callers' catch blocks never rethrow.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                System.Diagnostics.StackFrame st = new System.Diagnostics.StackTrace(ex, true).GetFrame(0);
                int lineNumber = st.GetFileLineNumber();
                SendMobileDeviceErrorLog sendLog = new SendMobileDeviceErrorLog(this, this.pageCode, ex, lineNumber);
                sendLog.Execute();
            }
            catch (Exception ss)
            {

            }
        }
        #endregion
    }
}
