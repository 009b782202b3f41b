/*
 * Shows one installation request, looked up by its request number, and lets a technician correct
 * its network details. OnCreate reads the request number and the device's current coordinates from
 * the launching intent, binds the views and starts a form POST. The completion handler fills the
 * views on the UI thread, decides which fields are editable and which network rows are shown, and
 * only then wires the line-performance, map and save buttons. The loaded record is kept in a field
 * that those button handlers read later. Saving sends a second POST whose reply is shown as a
 * dialog.
 */
using System;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Text;
using System.Collections.Specialized;
using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Android.Provider;
using Android.Content.PM;

using CyviMex.Helpers;
using CyviMex.Models;
using ZXing;

using AlertDialog = AndroidX.AppCompat.App.AlertDialog;


using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AppCompatActivity = AndroidX.AppCompat.App.AppCompatActivity;


namespace CyviMex.DialogFragments
{
    /// <summary>
    /// Portrait is set here and again in OnCreate; screen size and orientation changes are handled
    /// without recreating the activity, so the loaded record and the wired handlers are kept across
    /// them.
    /// </summary>
    [Activity(Label = "Customer Detail",
              ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class PageInstallDetail : AppCompatActivity
    {
        /// <summary>
        /// Identifies this screen in the error reports sent by SendErrorException.
        /// </summary>
        private string pageCode = "M104-204";
        /// <summary>
        /// Record returned by the detail service; set only once a response parses, and read
        /// afterwards by the button handlers.
        /// </summary>
        private InstallItemDetail _Item_Detail;
        /// <summary>
        /// Last reply from the network update service.
        /// </summary>
        private InstallReturnUpdate _Status_Code;
        private TextView txtViewInsRequestNo;
        private TextView txtViewInsContactName;
        private TextView txtViewInsContactTel;
        private TextView txtViewInsDummy;
        private TextView txtViewInstAddress;
        private TextView txtViewInsPlanDw;
        private TextView txtViewInsPackage;
        private TextView txtViewInsAppointDate;
        private TextView txtViewInsAppointTime;
        private TextView txtViewInsUser;
        /// <summary>
        /// The network fields from here on are edit fields the technician may change, and the save
        /// sends their current text back.
        /// </summary>
        private EditText txtViewInsDslam;
        private EditText txtViewInsSlot;
        private EditText txtViewInsPort;
        private EditText txtViewInsIP;
        private EditText txtViewInsDP;
        private EditText txtViewInsSPLayer1;
        private EditText txtViewInsSPLayer2;
        private EditText txtViewInsFT;
        private EditText txtViewInsPIN;
        private EditText txtViewInsPAIR;
        private EditText txtViewInsPower;
        private EditText txtViewInsDwDistance;
        private EditText txtViewInsNewLat;
        private EditText txtViewInsNewLong;

        private TextView txtViewInsNetWork;
        private TextView txtViewInsDPLabel;
        private TextView txtViewInsSPLayer1Label;
        private TextView txtViewInsSPLayer2Label;
        private TextView txtViewInsFTLabel;
        private TextView txtViewInsPINLabel;
        private TextView txtViewInsPAIRLabel;
        private TextView txtViewInsPowerLabel;
        /// <summary>
        /// Row containers that are hidden as a group, depending on whether the request is FTTx.
        /// </summary>
        private LinearLayout txtViewInsDPLinear;
        private LinearLayout txtViewInsSPLinear;
        private LinearLayout txtViewInsDPLinear2;
        private LinearLayout txtViewInsSPLinear2;
        private LinearLayout txtViewInsFTLinear;
        private LinearLayout txtViewInsFTLinear2;
        private ImageButton img_btnLinePerformance;
        private ImageButton img_btnGoogleMap;
        private Button btnEditNetwork;


        public Context Activity { get; private set; }

        /// <summary>
        /// Request number from the launching intent; empty when the extra is missing, and used as
        /// the key for the detail lookup.
        /// </summary>
        string RequestNo;
        /// <summary>
        /// Device coordinates passed in as text by the caller; they become the start point of the
        /// map route and are not checked here.
        /// </summary>
        string device_current_lat;
        string device_current_lng;

        /// <summary>
        /// Any exception while binding views or starting the load is reported through
        /// SendErrorException instead of ending the screen, and views bound before the failure stay
        /// as they are.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {

                RequestedOrientation = ScreenOrientation.Portrait;
                // Initialises Xamarin.Essentials for this activity before any of its APIs are
                // used.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                RequestNo = Intent.GetStringExtra("RequestNo") ?? string.Empty;
                device_current_lat = Intent.GetStringExtra("device_current_lat") ?? string.Empty;
                device_current_lng = Intent.GetStringExtra("device_current_lng") ?? string.Empty;
                // The layout must be set before the FindViewById calls below, which return null
                // without it.
                SetContentView(Resource.Layout.PageRequestInstallDetail);

                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.install_detail_toolbar);
                // Installing the toolbar as the action bar makes SupportActionBar non-null for the
                // lines after it.
                SetSupportActionBar(toolbar);

                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_action_arrow_left);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                // The title shows the request number even before the record loads.
                SupportActionBar.Title = "Req : " + RequestNo;

                // TextView
                txtViewInsRequestNo = FindViewById<TextView>(Resource.Id.txtViewInsRequestNo);
                txtViewInsContactName = FindViewById<TextView>(Resource.Id.txtViewInsContactName);
                txtViewInsContactTel = FindViewById<TextView>(Resource.Id.txtViewInsContactTel);
                txtViewInsDummy = FindViewById<TextView>(Resource.Id.txtViewInsDummy);
                txtViewInstAddress = FindViewById<TextView>(Resource.Id.txtViewInstAddress);
                txtViewInsPlanDw = FindViewById<TextView>(Resource.Id.txtViewInsPlanDw);
                txtViewInsPackage = FindViewById<TextView>(Resource.Id.txtViewInsPackage);
                txtViewInsAppointDate = FindViewById<TextView>(Resource.Id.txtViewInsAppointDate);
                txtViewInsAppointTime = FindViewById<TextView>(Resource.Id.txtViewInsAppointTime);
                txtViewInsUser = FindViewById<TextView>(Resource.Id.txtViewInsUser);
                txtViewInsNetWork = FindViewById<TextView>(Resource.Id.txtViewInsNetWork);
                img_btnLinePerformance = FindViewById<ImageButton>(Resource.Id.img_btnLinePerformance);
                img_btnGoogleMap = FindViewById<ImageButton>(Resource.Id.img_btnGoogleMap);
                btnEditNetwork = FindViewById<Button>(Resource.Id.btnEditNetwork);
                // The button starts hidden; a loaded record shows it and decides whether it is
                // enabled.
                btnEditNetwork.Visibility = ViewStates.Gone;

                txtViewInsDslam = FindViewById<EditText>(Resource.Id.txtViewInsDslam);
                txtViewInsSlot = FindViewById<EditText>(Resource.Id.txtViewInsSlot);
                txtViewInsPort = FindViewById<EditText>(Resource.Id.txtViewInsPort);
                txtViewInsDP = FindViewById<EditText>(Resource.Id.txtViewInsDP);
                txtViewInsSPLayer1 = FindViewById<EditText>(Resource.Id.txtViewInsSPLayer1);
                txtViewInsSPLayer2 = FindViewById<EditText>(Resource.Id.txtViewInsSPLayer2);
                txtViewInsFT = FindViewById<EditText>(Resource.Id.txtViewInsFT);
                txtViewInsPAIR = FindViewById<EditText>(Resource.Id.txtViewInsPAIR);
                txtViewInsPower = FindViewById<EditText>(Resource.Id.txtViewInsPower);
                txtViewInsNewLat = FindViewById<EditText>(Resource.Id.txtViewInsNewLat);
                txtViewInsNewLong = FindViewById<EditText>(Resource.Id.txtViewInsNewLong);
                txtViewInsDwDistance = FindViewById<EditText>(Resource.Id.txtViewInsDwDistance);


                txtViewInsDPLabel = FindViewById<TextView>(Resource.Id.txtViewInsDPLabel);
                txtViewInsSPLayer1Label = FindViewById<TextView>(Resource.Id.txtViewInsSPLayer1Label);
                txtViewInsSPLayer2Label = FindViewById<TextView>(Resource.Id.txtViewInsSPLayer2Label);
                txtViewInsFTLabel = FindViewById<TextView>(Resource.Id.txtViewInsFTLabel);
                txtViewInsPAIRLabel = FindViewById<TextView>(Resource.Id.txtViewInsPAIRLabel);
                txtViewInsPowerLabel = FindViewById<TextView>(Resource.Id.txtViewInsPowerLabel);

                txtViewInsDPLinear = FindViewById<LinearLayout>(Resource.Id.txtViewInsDPLinear);
                txtViewInsSPLinear = FindViewById<LinearLayout>(Resource.Id.txtViewInsSPLinear);
                txtViewInsDPLinear2 = FindViewById<LinearLayout>(Resource.Id.txtViewInsDPLinear2);
                txtViewInsSPLinear2 = FindViewById<LinearLayout>(Resource.Id.txtViewInsSPLinear2);
                txtViewInsFTLinear = FindViewById<LinearLayout>(Resource.Id.txtViewInsFTLinear);
                txtViewInsFTLinear2 = FindViewById<LinearLayout>(Resource.Id.txtViewInsFTLinear2);

                // Must run after all views are bound, because its completion handler writes to
                // every one of them.
                load_install_Item_Detail();
            }
            catch (Exception e)
            {
                SendErrorException(e);
            }
        }

        /// <summary>
        /// Posts the request number as a form field to the detail service and returns at once; the
        /// reply arrives through clientInstallDetail_UploadValuesCompleted.
        /// </summary>
        private void load_install_Item_Detail()
        {
            WebClient clientInstallDetail = new WebClient();
            System.Uri uriInstallDetail = new System.Uri(GlobalVariable.ServicePath + "getInstallListItemDetail.php");

            NameValueCollection paramsInstallDetail = new NameValueCollection();
            paramsInstallDetail.Add("RequestNo", RequestNo);

            clientInstallDetail.UploadValuesAsync(uriInstallDetail, paramsInstallDetail);
            clientInstallDetail.UploadValuesCompleted += new UploadValuesCompletedEventHandler(clientInstallDetail_UploadValuesCompleted);
        }

        /// <summary>
        /// Runs when the POST finishes and moves the work onto the UI thread, because views may
        /// only be touched there. Reading e.Result rethrows a failed request's error, and a null
        /// parse fails at the RequestNo check, so both end in the catch and show a toast.
        /// </summary>
        private void clientInstallDetail_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() => {
                try
                {
                    string strObject = System.Text.Encoding.UTF8.GetString(e.Result);
                    _Item_Detail = JsonConvert.DeserializeObject<InstallItemDetail>(strObject);
                    // An empty request number from the service means no matching record: the else
                    // branch fills placeholders and the save button stays hidden.
                    if (_Item_Detail.RequestNo != "")
                    {
                        // Shown only for a real record; the checks below decide whether it is
                        // enabled.
                        btnEditNetwork.Visibility = ViewStates.Visible;
                        txtViewInsRequestNo.Text = _Item_Detail.RequestNo;
                        txtViewInsContactName.Text = _Item_Detail.CustName;
                        txtViewInsContactTel.Text = _Item_Detail.CustTelNo;
                        txtViewInsDummy.Text = _Item_Detail.Dummy;
                        txtViewInstAddress.Text = _Item_Detail.INSTALLATION_ADDRESS;
                        txtViewInsPackage.Text = _Item_Detail.Package;
                        txtViewInsAppointDate.Text = _Item_Detail.CustAppointDate;
                        txtViewInsAppointTime.Text = _Item_Detail.CustAppointTime;
                        txtViewInsPlanDw.Text = _Item_Detail.DWLength;
                        txtViewInsNetWork.Text = _Item_Detail.NetWork;
                        txtViewInsDslam.Text = _Item_Detail.Dslam;
                        txtViewInsSlot.Text = _Item_Detail.SUBRACK_SLOT;
                        txtViewInsPort.Text = _Item_Detail.PORT;
                        txtViewInsDP.Text = _Item_Detail.DP_PIN;
                        txtViewInsSPLayer1.Text = _Item_Detail.SPLayer1;
                        txtViewInsSPLayer2.Text = _Item_Detail.SPLayer2;
                        txtViewInsFT.Text = _Item_Detail.FT;
                        txtViewInsPAIR.Text = _Item_Detail.PRI_PAIR;
                        txtViewInsUser.Text = _Item_Detail.UserRadius;
                        txtViewInsPower.Text = _Item_Detail.Power;
                        txtViewInsNewLat.Text = _Item_Detail.NewLat;
                        txtViewInsNewLong.Text = _Item_Detail.NewLong;
                        txtViewInsDwDistance.Text = _Item_Detail.DwDistance;

                        // Editing is allowed only between start and end, and no StartTime disables
                        // the save button and every network field. Example: StartTime "" locks
                        // them; StartTime "08:30" with EndTime "" enables saving; both set is
                        // locked by the next check.
                        if (_Item_Detail.StartTime == "" | _Item_Detail.StartTime == null)
                        {
                            btnEditNetwork.Enabled = false;
                            btnEditNetwork.SetTextColor(Resources.GetColor(Resource.Color.default_SecondColor, null));
                            txtViewInsDslam.Enabled = false;
                            txtViewInsSlot.Enabled = false;
                            txtViewInsPort.Enabled = false;
                            txtViewInsDP.Enabled = false;
                            txtViewInsSPLayer1.Enabled = false;
                            txtViewInsSPLayer2.Enabled = false;
                            txtViewInsFT.Enabled = false;
                            txtViewInsPAIR.Enabled = false;
                            txtViewInsUser.Enabled = false;
                            txtViewInsPower.Enabled = false;
                            txtViewInsNewLat.Enabled = false;
                            txtViewInsNewLong.Enabled = false;
                            txtViewInsDwDistance.Enabled = false;
                        }
                        else
                        {
                            btnEditNetwork.Enabled = true;
                        }

                        // A recorded EndTime locks the same controls even when StartTime is set,
                        // so this check has to stay after the StartTime one to override its
                        // enabling.
                        if (_Item_Detail.EndTime != "" && _Item_Detail.EndTime != null)
                        {
                            btnEditNetwork.Enabled = false;
                            btnEditNetwork.SetTextColor(Resources.GetColor(Resource.Color.default_SecondColor, null));
                            txtViewInsDslam.Enabled = false;
                            txtViewInsSlot.Enabled = false;
                            txtViewInsPort.Enabled = false;
                            txtViewInsDP.Enabled = false;
                            txtViewInsSPLayer1.Enabled = false;
                            txtViewInsSPLayer2.Enabled = false;
                            txtViewInsFT.Enabled = false;
                            txtViewInsPAIR.Enabled = false;
                            txtViewInsUser.Enabled = false;
                            txtViewInsPower.Enabled = false;
                            txtViewInsNewLat.Enabled = false;
                            txtViewInsNewLong.Enabled = false;
                            txtViewInsDwDistance.Enabled = false;

                        }


                        // IsFTTx 0 keeps the DP rows and hides the splitter, FT and power rows;
                        // any other value hides only the DP rows. The same flag picks the
                        // performance screen and is sent with the save.
                        if (_Item_Detail.IsFTTx == 0)
                        {
                            txtViewInsSPLinear.Visibility = ViewStates.Gone;
                            txtViewInsSPLinear2.Visibility = ViewStates.Gone;
                            txtViewInsFTLinear.Visibility = ViewStates.Gone;
                            txtViewInsFTLinear2.Visibility = ViewStates.Gone;
                            txtViewInsPowerLabel.Visibility = ViewStates.Gone;
                            txtViewInsPower.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            txtViewInsDPLinear.Visibility = ViewStates.Gone;
                            txtViewInsDPLinear2.Visibility = ViewStates.Gone;
                        }


                        // Button ดูสถิติสาย(Inetrnet)
                        img_btnLinePerformance.Click += (object ss, EventArgs ee) =>
                        {
                            // The handlers are attached inside this callback, so the buttons do
                            // nothing until a record has loaded; the FTTx flag picks which
                            // performance screen opens.
                            if (_Item_Detail.IsFTTx == 0)
                            {
                                // Slot and port come from the edit fields, so the performance
                                // screen receives what is typed there, even if it is not saved
                                // yet.
                                Intent intent = new Intent(this, typeof(FaultLinePerformanceActivity));
                                intent.PutExtra("ip", _Item_Detail.IpDslam);
                                intent.PutExtra("account", _Item_Detail.UserRadius);
                                intent.PutExtra("SLOT", txtViewInsSlot.Text);
                                intent.PutExtra("SUB_RACK", txtViewInsSlot.Text);
                                intent.PutExtra("PORT_ID", txtViewInsPort.Text);
                                intent.PutExtra("ADSL", "Install");
                                intent.PutExtra("TRAFFIC", "");
                                intent.PutExtra("IsFTTx", _Item_Detail.IsFTTx.ToString());
                                StartActivity(intent);
                            }
                            else
                            {
                                Intent intent = new Intent(this, typeof(FaultLinePerformanceFTTxActivity));
                                intent.PutExtra("ip", _Item_Detail.IpDslam);
                                intent.PutExtra("account", _Item_Detail.UserRadius);
                                intent.PutExtra("SLOT", txtViewInsSlot.Text);
                                intent.PutExtra("SUB_RACK", txtViewInsSlot.Text);
                                intent.PutExtra("PORT_ID", txtViewInsPort.Text);
                                intent.PutExtra("ADSL", "Install");
                                intent.PutExtra("TRAFFIC", "");
                                intent.PutExtra("IsFTTx", _Item_Detail.IsFTTx.ToString());
                                StartActivity(intent);
                            }

                        };

                        // ปุ่มกดดูแผนที่
                        img_btnGoogleMap.Click += (object ss, EventArgs ee) =>
                        {

                            // Builds a directions URL from the caller's coordinates to the
                            // record's Lat/Long. For example, device "13.75","100.50" and record
                            // "13.80","100.55" give saddr=13.75,100.50&daddr=13.80,100.55, and
                            // missing extras leave saddr as a bare comma.
                            Android.Net.Uri gmmIntentUri = Android.Net.Uri.Parse("http://maps.google.com/maps?saddr=" + device_current_lat + "," + device_current_lng + "&daddr=" + _Item_Detail.Lat + "," + _Item_Detail.Long);

                            Intent mapIntent = new Intent(Intent.ActionView, gmmIntentUri);
                            // A chooser lets the user pick any app that handles the link.
                            StartActivity(Intent.CreateChooser(mapIntent, "Launch Maps"));

                        };
                        // Saving needs an explicit confirmation; the POST is sent only from the
                        // positive button.
                        btnEditNetwork.Click += (object ss, EventArgs ee) =>
                        {

                            var builderConfirmToCloseRequest = new AlertDialog.Builder(this);
                            builderConfirmToCloseRequest.SetTitle("ยืนยัน");
                            builderConfirmToCloseRequest.SetMessage("คุณต้องการบันทึกข้อมูล ใช่หรือไม่");

                            builderConfirmToCloseRequest.SetPositiveButton("ใช่", delegate (object senderAlert, DialogClickEventArgs args)
                            {
                                // The request number is the key, and the other values are the edit
                                // fields as currently typed. Most are trimmed, and the DP,
                                // splitter and FT codes are upper-cased, so a DP entry " a12 " is
                                // sent as "A12".
                                WebClient clientUpdateNetWork = new WebClient();
                                System.Uri uriUpdateNetWork = new System.Uri(GlobalVariable.ServicePath + "updateInstallNetworkDetail.php");
                                NameValueCollection paramsUpdateNetWork = new NameValueCollection();
                                paramsUpdateNetWork.Add("RequestNo", _Item_Detail.RequestNo.Trim());
                                paramsUpdateNetWork.Add("NewDP_PIN", txtViewInsDP.Text.ToUpper().Trim());
                                paramsUpdateNetWork.Add("NewPair", txtViewInsPAIR.Text.Trim());
                                paramsUpdateNetWork.Add("NewFTTX1", txtViewInsSPLayer1.Text.ToUpper().Trim());
                                paramsUpdateNetWork.Add("NewFTTX2", txtViewInsSPLayer2.Text.ToUpper().Trim());
                                paramsUpdateNetWork.Add("NewFTTX4", txtViewInsFT.Text.ToUpper());
                                paramsUpdateNetWork.Add("Power", txtViewInsPower.Text);
                                paramsUpdateNetWork.Add("DwDistance", txtViewInsDwDistance.Text.Trim());
                                paramsUpdateNetWork.Add("NewSUBRACK", txtViewInsSlot.Text.Trim());
                                paramsUpdateNetWork.Add("NewPort", txtViewInsPort.Text.Trim());
                                paramsUpdateNetWork.Add("NewLat", txtViewInsNewLat.Text.Trim());
                                paramsUpdateNetWork.Add("NewLong", txtViewInsNewLong.Text.Trim());
                                // IsFTTx is sent back as the decimal text of the loaded flag.
                                paramsUpdateNetWork.Add("IsFTTx", _Item_Detail.IsFTTx.ToString());

                                // The reply is handled by
                                // clientUpdateNetWork_UploadValuesCompleted, which only reports
                                // the result and does not reload the record.
                                clientUpdateNetWork.UploadValuesAsync(uriUpdateNetWork, paramsUpdateNetWork);
                                clientUpdateNetWork.UploadValuesCompleted += new UploadValuesCompletedEventHandler(clientUpdateNetWork_UploadValuesCompleted);

                            });

                            builderConfirmToCloseRequest.SetNegativeButton("ไม่", delegate (object senderAlert, DialogClickEventArgs args)
                            {
                                // Declining closes the dialog with nothing sent.
                                return;
                            });

                            Dialog dialog = builderConfirmToCloseRequest.Create();
                            dialog.Show();

                        };

                    }
                    else
                    {
                        // Placeholder text marks a request the service did not find; the network
                        // fields keep their layout defaults.
                        txtViewInsRequestNo.Text = "-";
                        txtViewInsContactName.Text = "-";
                        txtViewInsRequestNo.Text = "-";
                        txtViewInsContactTel.Text = "-";
                        txtViewInsDummy.Text = "-";
                        txtViewInstAddress.Text = "-";
                        txtViewInsPackage.Text = "-";
                        txtViewInsAppointDate.Text = "-";
                        txtViewInsAppointTime.Text = "-";
                    }
                }
                catch (Exception)
                {
                    // Any failure in reading, parsing or filling shows the same short toast, and
                    // nothing is logged.
                    Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                }
            });
        }

        /// <summary>
        /// Turns the update reply into a dialog on the UI thread: status "200" shows a success
        /// title, any other non-empty status shows the service's own title and detail, and an empty
        /// status shows nothing.
        /// </summary>
        private void clientUpdateNetWork_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            RunOnUiThread(() => {
                try
                {
                    string strObject = System.Text.Encoding.UTF8.GetString(e.Result);
                    _Status_Code = JsonConvert.DeserializeObject<InstallReturnUpdate>(strObject);
                    if (_Status_Code.StatusCode != "")
                    {
                        if (_Status_Code.StatusCode == "200")
                        {
                            Android.App.AlertDialog alertSuccess = new Android.App.AlertDialog.Builder(this).Create();
                            alertSuccess.SetTitle("บันทึกสำเร็จ");
                            alertSuccess.SetButton("ตกลง", (c, ev) =>
                            {

                            });
                            alertSuccess.Show();
                        }
                        else
                        {
                            Android.App.AlertDialog alertError = new Android.App.AlertDialog.Builder(this).Create();
                            alertError.SetTitle(_Status_Code.StatusTitle);
                            alertError.SetMessage(_Status_Code.StatusDetail);
                            alertError.SetButton("ตกลง", (c, ev) =>
                            {

                            });
                            alertError.Show();
                        }
                    }
                }
                catch (Exception)
                {
                    // A failed request rethrows when e.Result is read and ends here, as does a
                    // reply that does not parse.
                    Toast.MakeText(this, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                }
            });
        }

        /// <summary>
        /// The item id matched here finishes the activity and reports the event as handled; every
        /// other item goes to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            switch(item.ItemId)
            {
                case 16908332:
                    this.Finish();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Calls Finish after the default back handling, so the activity closes either way.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            this.Finish();
        }

        /// <summary>
        /// Reports the exception with this page's code and the line number of the top stack frame,
        /// which is 0 when no debug symbols are present. Any failure while reporting is swallowed,
        /// so the error path itself does not throw.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                int linenum = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                new SendMobileDeviceErrorLog(this.Activity, pageCode, ex, linenum).Execute();
            }
            catch (Exception)
            {

            }
        }
    }
}
