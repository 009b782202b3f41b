/*
 * Shows a dialog with the details of one fault ticket, fetched from a web service by ticket
 * number. The ticket number comes in through the constructor and is also stored in the Arguments
 * bundle, so OnCreate can read it back when the fragment is re-created through the empty
 * constructor. OnCreate then starts an asynchronous form post. OnCreateView inflates the layout
 * and looks up the views. The completion handler runs its work on the UI thread: it deserializes
 * the JSON reply into a FaultItemDetail, fills the views, and wires two image buttons that open
 * fault-history or line-performance activities for the ticket's account. OnActivityCreated removes
 * the title bar and sets the window animation.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Android.App;
using CyviMex.Models;
using Newtonsoft.Json;
using System.Net;
using System.Collections.Specialized;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using AndroidX.CardView.Widget;

namespace CyviMex.DialogFragments
{
    public class CreateFaultDetailDialog : Android.App.DialogFragment
    {
        /// <summary>
        /// Holds the last deserialized reply. The button click handlers read this field when they
        /// are clicked, not when they are attached.
        /// </summary>
        private FaultItemDetail _Item_Detail;
        /// <summary>
        /// Sent to the service as the "No" form field, and stored in Arguments under the key
        /// "TicketNo".
        /// </summary>
        public string TicketNo { get; set; }

        /// <summary>
        /// Ticket-section views. They are looked up in OnCreateView and written only by the upload
        /// completion handler.
        /// </summary>
        TextView txtViewFTicketNo;
        TextView txtViewFContactName;
        TextView txtViewFContactTel;
        TextView txtViewFProvince;
        TextView txtViewFSymptomDetail;
        TextView txtViewFOpenDate;
        TextView txtViewFDuration;
        TextView txtViewFWorkGroup;
        TextView txtViewFReceiveName;
        TextView txtViewFTeamCode;
        TextView txtViewFAppointStart;
        TextView txtViewFAppointEnd;
        TextView txtViewFProcessTime;
        ImageButton img_btnLinePerformance;
        ImageButton faultHistory;
        /// <summary>
        /// Shown only when the reply carries an account number; otherwise it is set to Gone.
        /// </summary>
        CardView CardViewFCustomerInfo;

        /// <summary>
        /// Customer-section views. They show reply data when an account number exists and "-"
        /// otherwise.
        /// </summary>
        TextView txtViewFDummyNo;
        TextView txtViewFAccountN0;
        TextView txtViewFCustName;
        TextView txtViewFCustType;
        TextView txtViewFCustMobile;
        TextView txtViewFCustPackageName;
        TextView txtViewFLocationCode;
        TextView txtViewFCustDropWire;
        TextView txtViewFUSername;
        TextView txtViewFCustAddress;

        /// <summary>
        /// Fragments must have a public parameterless constructor so the framework can re-create
        /// them. In that case TicketNo is restored from Arguments in OnCreate.
        /// </summary>
        public CreateFaultDetailDialog()
        {
        }

        /// <summary>
        /// Writing the ticket into Arguments as well as the property lets it survive re-creation,
        /// because Arguments is kept and restored by the framework.
        /// </summary>
        public CreateFaultDetailDialog(string _Ticket_no)
        {
            TicketNo = _Ticket_no;
            Arguments = new Bundle();
            Arguments.PutString("TicketNo", _Ticket_no);

        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // GetString with a default returns the current TicketNo when the key is missing. The
            // ?? keeps TicketNo when Arguments itself is null.
            TicketNo = Arguments?.GetString("TicketNo", TicketNo) ?? TicketNo;
            // The request starts here, before OnCreateView has created the views it will fill.
            this.load_fualt_Item_Detail();
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false because the dialog adds the returned view to its own window.
            View view = inflater.Inflate(Resource.Layout.CreateFaultDetailWIndowGMap, container, false);

            txtViewFTicketNo = view.FindViewById<TextView>(Resource.Id.txtViewFTicketNo);
            txtViewFContactName = view.FindViewById<TextView>(Resource.Id.txtViewFContactName);
            txtViewFContactTel = view.FindViewById<TextView>(Resource.Id.txtViewFContactTel);
            txtViewFProvince = view.FindViewById<TextView>(Resource.Id.txtViewFProvince);
            txtViewFSymptomDetail = view.FindViewById<TextView>(Resource.Id.txtViewFSymptomDetail);
            txtViewFOpenDate = view.FindViewById<TextView>(Resource.Id.txtViewFOpenDate);
            txtViewFDuration = view.FindViewById<TextView>(Resource.Id.txtViewFDuration);
            txtViewFWorkGroup = view.FindViewById<TextView>(Resource.Id.txtViewFWorkGroup);
            txtViewFReceiveName = view.FindViewById<TextView>(Resource.Id.txtViewFReceiveName);
            txtViewFTeamCode = view.FindViewById<TextView>(Resource.Id.txtViewFTeamCode);
            txtViewFAppointStart = view.FindViewById<TextView>(Resource.Id.txtViewFAppointStart);
            txtViewFAppointEnd = view.FindViewById<TextView>(Resource.Id.txtViewFAppointEnd);
            txtViewFProcessTime = view.FindViewById<TextView>(Resource.Id.txtViewFProcessTime);
            // Click handlers for these two buttons are attached only after a reply with a
            // non-empty TicketNo arrives.
            img_btnLinePerformance = view.FindViewById<ImageButton>(Resource.Id.img_btn_LinePerformance);
            faultHistory = view.FindViewById<ImageButton>(Resource.Id.FaultHistory);

            txtViewFDummyNo = view.FindViewById<TextView>(Resource.Id.txtViewFDummyNo);
            txtViewFAccountN0 = view.FindViewById<TextView>(Resource.Id.txtViewFAccountN0);
            txtViewFCustName = view.FindViewById<TextView>(Resource.Id.txtViewFCustName);
            txtViewFCustType = view.FindViewById<TextView>(Resource.Id.txtViewFCustType);
            txtViewFCustMobile = view.FindViewById<TextView>(Resource.Id.txtViewFCustMobile);
            txtViewFCustPackageName = view.FindViewById<TextView>(Resource.Id.txtViewFCustPackageName);
            txtViewFLocationCode = view.FindViewById<TextView>(Resource.Id.txtViewFLocationCode);
            txtViewFCustDropWire = view.FindViewById<TextView>(Resource.Id.txtViewFCustDropWire);
            txtViewFUSername = view.FindViewById<TextView>(Resource.Id.txtViewFUSername);
            txtViewFCustAddress = view.FindViewById<TextView>(Resource.Id.txtViewFCustAddress);

            CardViewFCustomerInfo = view.FindViewById<CardView>(Resource.Id.CardViewFCustomerInfo);


            return view;
        }
        private void load_fualt_Item_Detail()
        {


            // A new WebClient is used for each request; its reply is delivered only through the
            // UploadValuesCompleted event.
            WebClient clientFaultDetail = new WebClient();
            System.Uri uri = new System.Uri(GlobalVariable.ServicePath.ToString() + "getFaultCustDetail.php");
            var formContent = new NameValueCollection();
            // The ticket goes in the form body under the key "No".
            formContent.Add("No", this.TicketNo);
            // UploadValuesAsync posts the form and returns without waiting. The result, or the
            // error, is reported later through UploadValuesCompleted.
            clientFaultDetail.UploadValuesAsync(uri, formContent);
            clientFaultDetail.UploadValuesCompleted += new UploadValuesCompletedEventHandler(clientFaultDetail_UploadValuesCompleted);
        }
        /// <summary>
        /// Whatever thread raises the event, RunOnUiThread makes the view writes below run on the
        /// UI thread.
        /// </summary>
        private void clientFaultDetail_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            // If the dialog has been dismissed and detached before the reply arrives, Activity is
            // null and the reply is dropped.
            Activity?.RunOnUiThread(() =>
            {
                try
                {
                    // Reading e.Result throws when the request failed or was cancelled. The
                    // exception lands in the catch, which shows the failure toast.
                    String strResult = System.Text.Encoding.UTF8.GetString(e.Result);
                    // A JSON body of null gives a null object. The TicketNo access on the next
                    // line then throws into the catch.
                    this._Item_Detail = JsonConvert.DeserializeObject<FaultItemDetail>(strResult);

                    // An empty TicketNo means no ticket was found. In that case only the five
                    // ticket fields get "-", the buttons get no handlers, and the other views keep
                    // their layout text. A null TicketNo does not equal "" and takes this fill
                    // branch.
                    if (this._Item_Detail.TicketNo != "")
                    {
                        txtViewFTicketNo.Text = _Item_Detail.TicketNo;
                        txtViewFContactName.Text = _Item_Detail.CONTACT_NAME;
                        txtViewFContactTel.Text = _Item_Detail.CONTACT_TEL;
                        txtViewFProvince.Text = _Item_Detail.PROVINCE;
                        txtViewFSymptomDetail.Text = _Item_Detail.SYMPTOM_DETAIL;
                        txtViewFOpenDate.Text = _Item_Detail.OPEN_DTM;
                        // UserTime is shown after formatting through
                        // mySyncFunctionClass.minutes_TO_TimeString rather than as the raw value.
                        txtViewFDuration.Text = mySyncFunctionClass.minutes_TO_TimeString(_Item_Detail.UserTime);
                        txtViewFWorkGroup.Text = _Item_Detail.LAST_WG;
                        // A blank or whitespace-only name shows "-". If RECEIVE is null, Trim
                        // throws, and the catch shows the failure toast with the views only partly
                        // filled.
                        if (_Item_Detail.RECEIVE.Trim() == "")
                        {
                            txtViewFReceiveName.Text = "-";
                        }
                        else
                        {
                            txtViewFReceiveName.Text = _Item_Detail.RECEIVE;
                        }
                        if (_Item_Detail.TeamCode.Trim() == "")
                        {
                            txtViewFTeamCode.Text = "-";
                        }
                        else
                        {
                            txtViewFTeamCode.Text = _Item_Detail.TeamCode;
                        }
                        // The appointment fields are compared against the literal string "false",
                        // which is shown as "-". Any other text, including empty, is shown as
                        // given.
                        if (_Item_Detail.APPOINT_START == "false")
                        {
                            txtViewFAppointStart.Text = "-";
                        }
                        else
                        {
                            txtViewFAppointStart.Text = _Item_Detail.APPOINT_START;
                        }
                        if (_Item_Detail.APPOINT_END == "false")
                        {
                            txtViewFAppointEnd.Text = "-";
                        }
                        else
                        {
                            txtViewFAppointEnd.Text = _Item_Detail.APPOINT_END;
                        }
                        txtViewFProcessTime.Text = _Item_Detail.PROCESS;

                        //to LineHistory history
                        faultHistory.Click += delegate (object ss, EventArgs ee)
                        {
                            // The check runs at click time against _Item_Detail. A null or empty
                            // account shows a toast instead of opening the history page.
                            if (_Item_Detail.ACCOUNT_NUM != "" && _Item_Detail.ACCOUNT_NUM != null)
                            {
                                Android.Content.Intent intent = new Android.Content.Intent(this.Context, typeof(PageFaultHistory));
                                // The history page receives ACCOUNT_NUM under the extra "account".
                                intent.PutExtra("account", _Item_Detail.ACCOUNT_NUM);
                                this.Context.StartActivity(intent);
                            }
                            else
                            {
                                Android.Widget.Toast.MakeText(this.Activity, "ไม่พบข้อมูล ACCOUNT NUM", Android.Widget.ToastLength.Short).Show();
                            }
                        };



                        //to line performance
                        img_btnLinePerformance.Click += delegate (object ss, EventArgs ee)
                        {
                            // Both activities need an account number, but they receive
                            // account_name under "account", not ACCOUNT_NUM.
                            if (_Item_Detail.ACCOUNT_NUM != "" && _Item_Detail.ACCOUNT_NUM != null)
                            {
                                // IsFTTx 0 opens FaultLinePerformanceActivity; any other value
                                // opens FaultLinePerformanceFTTxActivity. Both get the same eight
                                // extras.
                                if (_Item_Detail.IsFTTx == 0)
                                {
                                    Android.Content.Intent intent = new Android.Content.Intent(this.Context, typeof(FaultLinePerformanceActivity));

                                    intent.PutExtra("ip", _Item_Detail.IP);
                                    intent.PutExtra("account", _Item_Detail.account_name);
                                    intent.PutExtra("SLOT", _Item_Detail.slot);
                                    intent.PutExtra("SUB_RACK", _Item_Detail.sRack);
                                    intent.PutExtra("PORT_ID", _Item_Detail.PORT);
                                    intent.PutExtra("ADSL", _Item_Detail.ADSL);
                                    intent.PutExtra("TRAFFIC", _Item_Detail.TRAFFIC);
                                    // IsFTTx is passed as text, so 0 arrives as "0".
                                    intent.PutExtra("IsFTTx", _Item_Detail.IsFTTx.ToString());
                                    this.Context.StartActivity(intent);
                                }
                                else
                                {
                                    Android.Content.Intent intent = new Android.Content.Intent(this.Context, typeof(FaultLinePerformanceFTTxActivity));

                                    intent.PutExtra("ip", _Item_Detail.IP);
                                    intent.PutExtra("account", _Item_Detail.account_name);
                                    intent.PutExtra("SLOT", _Item_Detail.slot);
                                    intent.PutExtra("SUB_RACK", _Item_Detail.sRack);
                                    intent.PutExtra("PORT_ID", _Item_Detail.PORT);
                                    intent.PutExtra("ADSL", _Item_Detail.ADSL);
                                    intent.PutExtra("TRAFFIC", _Item_Detail.TRAFFIC);
                                    intent.PutExtra("IsFTTx", _Item_Detail.IsFTTx.ToString());
                                    this.Context.StartActivity(intent);
                                }

                            }
                            else
                            {
                                Android.Widget.Toast.MakeText(this.Activity, "ไม่พบข้อมูล ACCOUNT NUM", Android.Widget.ToastLength.Short).Show();
                            }

                        };


                        //หากมี ACCOUNT NUM  ให้แสดงข้อมูลลูกค้าเพิ่มเติม
                        if (_Item_Detail.ACCOUNT_NUM != null && _Item_Detail.ACCOUNT_NUM != "")
                        {
                            // With an account number present, the customer card is made visible
                            // and its fields are filled from the same reply.
                            CardViewFCustomerInfo.Visibility = ViewStates.Visible;
                            txtViewFDummyNo.Text = _Item_Detail.DummyNo;
                            txtViewFAccountN0.Text = _Item_Detail.ACCOUNT_NUM;
                            txtViewFCustName.Text = _Item_Detail.CUSR_NAME;
                            txtViewFCustType.Text = _Item_Detail.CUST_TYPE;
                            txtViewFCustMobile.Text = _Item_Detail.MOBILE;
                            txtViewFCustPackageName.Text = _Item_Detail.PACKAGE_NAME;
                            // The location code and equipment are joined with " | ". For example,
                            // "A1" and "B2" give "A1 | B2".
                            txtViewFLocationCode.Text = _Item_Detail.LOCATION_CODE + " | " + _Item_Detail.DOWN_EQUIP;
                            // The drop-wire value gets the unit suffix appended, so "120" shows as
                            // "120 ม.".
                            txtViewFCustDropWire.Text = _Item_Detail.DROP_WIRE + " ม.";
                            txtViewFUSername.Text = _Item_Detail.account_name;
                            txtViewFCustAddress.Text = _Item_Detail.custAddress;
                        }
                        else
                        {
                            //หากไม่ account นั้นๆ
                            CardViewFCustomerInfo.Visibility = ViewStates.Gone;

                            // The fields get "-" even though the card is hidden, so they hold
                            // placeholders rather than layout text.
                            txtViewFDummyNo.Text = "-";
                            txtViewFAccountN0.Text = "-";
                            txtViewFCustName.Text = "-";
                            txtViewFCustType.Text = "-";
                            txtViewFCustMobile.Text = "-";
                            txtViewFCustPackageName.Text = "-";
                            txtViewFLocationCode.Text = "-";
                            txtViewFCustDropWire.Text = "-";
                            txtViewFUSername.Text = "-";
                            txtViewFCustAddress.Text = "-";
                        }

                    }
                    else
                    {
                        // Only the ticket section is reset here. The detail views below it keep
                        // whatever text they already had.
                        txtViewFTicketNo.Text = "-";
                        txtViewFContactName.Text = "-";
                        txtViewFContactTel.Text = "-";
                        txtViewFProvince.Text = "-";
                        txtViewFSymptomDetail.Text = "-";
                    }

                }
                catch (Exception)
                {
                    // Catches failed requests, unparseable JSON and null fields alike, and shows
                    // one generic toast. Nothing is logged from this path.
                    Android.Widget.Toast.MakeText(this.Activity, "ไม่สามารถดึงข้อมูลได้", Android.Widget.ToastLength.Short).Show();
                }
            });
        }
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // A window feature must be requested before content is set. The base OnActivityCreated
            // sets the dialog's content view, so this call must come before it.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnActivityCreated(savedInstanceState);
            // The animation style is applied after the base call, when the dialog window is fully
            // set up.
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
        }


    }
}
