/*
 * Shows a searchable list of coordinators for one province, fetched from a web service after the
 * user picks a province in a filter dialog. The filter dialog raises itemSelect, which calls
 * DialogSearchSetValue to store the province and call loadData. loadData posts the province ID
 * and, on the UI thread, parses the JSON reply and then either builds the RecyclerView adapter or
 * shows an alert. The nested adapter binds each employee row, dials a tapped phone number and
 * shares a row's details on click, and its filter narrows the rows as the toolbar search text
 * changes. Exceptions are reported through SendErrorException with this screen's pageCode.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Net;
using System.Collections.Specialized;
using static CyviMex.MainMenu;
using AndroidX.AppCompat.App;
using Android.Content.PM;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;
using Newtonsoft.Json;
using CyviMex.Helpers;
using System.Linq;
using Com.Github.Siyamed.Shapeimageview;
using Android.Graphics;
using Android.Util;
using AndroidX.AppCompat.Widget;
using System.Text;
using AndroidX.Core.Content.Resources;
using System.Diagnostics;
using AndroidX.CardView.Widget;
using Xamarin.Essentials;
using SupportToolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace CyviMex
{

    /// <summary>
    /// Activity that lists coordinators; nothing is loaded until the filter dialog opened in
    /// OnCreate returns a province.
    /// </summary>
    [Activity(Label = "ค้นหาผู้ประสานงาน", Name = "CyviMex.OCSCoordinatorSearch")]
    public class OCSCoordinator : AppCompatActivity
    {
        SwipeRefreshLayout swipeRefreshLayout;
        AndroidX.AppCompat.Widget.SearchView _searchView;
        /// <summary>
        /// Screen code sent with every error log so reports from this screen can be told apart.
        /// </summary>
        private string pageCode = "M208-1";
        public SwipeRefreshLayout refreshLayout;
        RecyclerView _recyclerView;
        OCSCoordinatorRecyclerViewAdapter _adapter;
        LinearLayoutManager _LayoutManager;
        /// <summary>
        /// Shared progress dialog from newMyloading.getInstance; loadData shows it, and the
        /// completion path and SetUpRecyclerView hide it.
        /// </summary>
        private readonly newMyloading my_progressDialogMain = newMyloading.getInstance();

        TextView provinceZone;
        /// <summary>
        /// Province ID from the filter dialog, posted as the ProvinceID form value on every load,
        /// including swipe refresh.
        /// </summary>
        string provinceID;
        /// <summary>
        /// Raw JSON of the last successful reply, kept so SetUpRecyclerView can hand the same text
        /// to the adapter, which parses it again.
        /// </summary>
        string jsonData;
        List<ParamEmployee> lstData;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            try
            {
                Platform.Init(this, savedInstanceState);
                RequestedOrientation = ScreenOrientation.Portrait;
                ThedeiceTracker.FunctionUsedName = LocalClassName.ToString();
                SetContentView(Resource.Layout.ocs_coordinator_list);

                SupportToolbar mToolbar = FindViewById<SupportToolbar>(Resource.Id.toolbar);
                SetSupportActionBar(mToolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.icons3);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout1);
                provinceZone = FindViewById<TextView>(Resource.Id.provinceZone);
                _recyclerView = FindViewById<RecyclerView>(Resource.Id.Emp_recyclerView);

                // Pulling down reloads the list for the current provinceID; the spinner is turned
                // off as soon as the request is started, not when the reply arrives.
                swipeRefreshLayout.Refresh += delegate
                {
                    loadData(_recyclerView);
                    swipeRefreshLayout.Refreshing = false;
                };


                // The filter dialog is shown at startup and cannot be dismissed without choosing,
                // because the list has no province to query until its itemSelect fires.
                DialogOCSFilter dialog = new DialogOCSFilter();
                Android.App.FragmentTransaction transaction = this.FragmentManager.BeginTransaction();
                dialog.itemSelect += DialogSearchSetValue;
                dialog.Cancelable = false;
                dialog.Show(transaction, "dialog fragment");

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Callback for the filter dialog: edtSearchFn1 is shown as the province label and
        /// edtSearchFn2 becomes the ID used for the query, then the list is reloaded.
        /// </summary>
        private void DialogSearchSetValue(object sender, DialogOCSFilterEventArgs e)
        {
            provinceZone.Text = e.edtSearchFn1;
            provinceID = e.edtSearchFn2;
            loadData(_recyclerView);
        }
        /// <summary>
        /// Posts ProvinceID to getOCSCoordinator.php under GlobalVariable.ServicePath and handles
        /// the reply in UploadValuesCompleted, marshalled onto the UI thread because it touches
        /// views and dialogs.
        /// </summary>
        private void loadData(RecyclerView recyclerView)
        {
            try
            {
                my_progressDialogMain.showProgress(this, "Loading Data...", false);
                var client = new WebClient();
                var uri = new Uri(GlobalVariable.ServicePath + "getOCSCoordinator.php");
                var data = new NameValueCollection();
                data.Add("ProvinceID", provinceID);
                client.UploadValuesAsync(uri, data);

                client.UploadValuesCompleted += (o, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            //==== convert Result to Json
                          
                            jsonData = Encoding.UTF8.GetString(e.Result);
                            // The reply is a JSON array of ParamEmployee; the first element's
                            // StatusCode and StatusDetail describe the status of the whole call.
                            lstData = JsonConvert.DeserializeObject<List<ParamEmployee>>(jsonData);
                            // An empty array shows a no-data alert whose button closes this
                            // activity.
                            if (lstData.Count != 0)
                            {
                                // Status "200" means the array holds the rows to show; any other
                                // code shows the first element's StatusDetail and keeps the screen
                                // open.
                                if (lstData[0].StatusCode == "200")
                                {
                                    SetUpRecyclerView(recyclerView);
                                }
                                else
                                {
                                    Android.App.AlertDialog dialogMessage = new Android.App.AlertDialog.Builder(this).Create();
                                    dialogMessage.SetMessage(lstData[0].StatusDetail);
                                    dialogMessage.SetButton("ตกลง", (c, ev) =>
                                    {
                                        return;
                                    });
                                    dialogMessage.Show();
                                }
                            }
                            else
                            {
                                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูล");
                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    this.Finish();
                                });
                                alert.Create().Show();
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure while decoding or parsing the reply, including a failed
                            // request whose Result throws, shows an alert whose button closes the
                            // activity.
                            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("ไม่สามารถดึงข้อมูลได้");
                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                this.Finish();
                            });
                            alert.Create().Show();
                        }

                        // Runs after every branch above, so the progress dialog is hidden whether
                        // the load succeeded, was empty or failed.
                        my_progressDialogMain.hideProgress();
                    });
                    
                };
               
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

        }

        /// <summary>
        /// Builds a new adapter from jsonData on every successful load, which also resets the
        /// filter's saved original list to the new data.
        /// </summary>
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new OCSCoordinatorRecyclerViewAdapter(this, jsonData, Resources, recyclerView);
                _LayoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(_LayoutManager);
                recyclerView.SetAdapter(_adapter);
                // The click listener given here is empty; row taps are handled by the adapter's
                // OnClick through each view holder instead.
                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                    //==event recyclerView onclick
                });
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            my_progressDialogMain.hideProgress();
        }

        /// <summary>
        /// Inflates the toolbar menu and wires the search view, found in the activity layout, to
        /// the adapter's filter.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.ocs_coordinator_menu, menu);
                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.searchView);
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Done;

                SearchManager manager = (SearchManager)GetSystemService(Context.SearchService);
                // Links the search view to this activity's searchable configuration through
                // SearchManager.
                _searchView.SetSearchableInfo(manager.GetSearchableInfo(ComponentName));


                // _adapter is null until the first successful load, so typing before then is
                // ignored.
                _searchView.QueryTextChange += (s, e) =>
                {
                    _adapter?.Filter.InvokeFilter(e.NewText);
                };
                // Submitting only shows a toast and marks the event handled; the list is already
                // filtered as the text changes.
                _searchView.QueryTextSubmit += (s, e) =>
                {
                    Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                    e.Handled = true;
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
            return base.OnCreateOptionsMenu(menu);
        }
        /// <summary>
        /// Handles the toolbar: the home arrow asks before leaving, and the filter action reopens
        /// the province dialog.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        alert.SetTitle("คำเตือน");
                        alert.SetMessage("คุณต้องการออกจากหน้านี้");
                        alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            this.Finish();
                        });
                        alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {
                        });
                        alert.Create().Show();
                        return true;
                    // Reopening the dialog subscribes DialogSearchSetValue to a new dialog
                    // instance, so a new choice reloads the list with the new province.
                    case Resource.Id.actionFilter:
                        DialogOCSFilter dialog = new DialogOCSFilter();
                        Android.App.FragmentTransaction transaction = this.FragmentManager.BeginTransaction();
                        dialog.itemSelect += DialogSearchSetValue;
                        dialog.Cancelable = false;
                        dialog.Show(transaction, "dialog fragment");
                        return true;
                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // After logging an error the item is still reported as handled, so the base class
                // does not process it.
                return true;
            }
        }
        /// <summary>
        /// Back is intercepted so that leaving also needs confirmation; only the positive button
        /// calls Finish.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {


                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                alert.SetTitle("คำเตือน");
                alert.SetMessage("คุณต้องการออกจากหน้านี้");
                alert.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    this.Finish();
                });
                alert.SetNegativeButton("ไม่", (senderAlert, args) =>
                {
                });
                alert.Create().Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Takes the line number from the exception's top stack frame and sends it with pageCode to
        /// the device error log; any failure while logging is swallowed so reporting never throws.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var st = new StackTrace(ex, true);
                // Get the top stack frame
                var frame = st.GetFrame(0);
                // Get the line number from the stack frame
                var line = frame.GetFileLineNumber();
                // GetFileLineNumber gives 0 when no debug symbols are present, so the logged line
                // can be 0.
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch (Exception)
            {
                //ไม่ต้องทำอะไร
            }
        }

        /// <summary>
        /// Adapter over a list of ParamEmployee parsed from JSON; _items is what is shown, and the
        /// filter swaps it for a filtered copy of _originalData.
        /// </summary>
        public class OCSCoordinatorRecyclerViewAdapter : RecyclerView.Adapter, IFilterable, IItemClickListenerner
        {
            /// <summary>
            /// Resource ID of the theme's selectableItemBackground, resolved in the constructor.
            /// </summary>
            int mBackground;
            readonly TypedValue mTypedValue = new TypedValue();
            /// <summary>
            /// Full unfiltered list, captured from _items on the first filter run so every later
            /// search scans all rows, not the previous result.
            /// </summary>
            List<ParamEmployee> _originalData;
            private List<ParamEmployee> _items;
            Android.Content.Res.Resources mResource;
            readonly Activity mcontext;
            RecyclerView recyclerView;
            public Filter Filter { get; private set; }
            public OCSCoordinatorRecyclerViewAdapter(Activity context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
            {

                context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
                mBackground = mTypedValue.ResourceId;

                // Parses the same JSON the activity already checked, so every row here comes from
                // a reply whose first status was "200".
                _items = JsonConvert.DeserializeObject<List<ParamEmployee>>(items);

                mResource = res;
                mcontext = context;

                Filter = new OCSCoordinatorFilter(this);
                this.recyclerView = recyclerView;
            }
            public override int ItemCount
            {
                get { return _items.Count; }
            }
            /// <summary>
            /// Item IDs are just positions, so they change when filtering reorders or removes rows.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }
            /// <summary>
            /// Binds one row; the phone rows use "-" in Contact1 or Contact2 to mean no number.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                OCSCoordinatorViewHolder DataHolder = holder as OCSCoordinatorViewHolder;

                DataHolder.txtEmployeeNo.Text = _items[position].EmployeeNo.ToString();
                DataHolder.txtName.Text = _items[position].ThaiName.ToString();
                DataHolder.txtEmail.Text = _items[position].Email.ToString();
                DataHolder.txtPosition.Text = _items[position].Position.ToString();

                DataHolder.txtTel.Text = _items[position].Contact1.ToString();
                // With no second number the second phone row is hidden; otherwise it is shown and
                // gets its dial handler once.
                if (_items[position].Contact2 == "-")
                {
                    DataHolder.linePhone2.Visibility = ViewStates.Gone;
                }
                else
                {
                    DataHolder.linePhone2.Visibility = ViewStates.Visible;
                    // The Click handler is added only once per view holder, so a recycled row
                    // keeps a single handler.
                    if (!DataHolder.phone2ClickSet)
                    {
                        DataHolder.phone2ClickSet = true;
                        DataHolder.linePhone2.Click += (s, e) =>
                        {
                            // The number is read from txtTel2 at click time, so after recycling it
                            // dials the number of the row now bound, not the one bound when the
                            // handler was added.
                            Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + DataHolder.txtTel2.Text);
                            Intent intent = new Intent(Intent.ActionDial, uri);
                            mcontext.StartActivity(intent);
                         
                        };
                    }
                }
                
                // The Click handler is added only once per view holder; when Contact1 is "-" the
                // row is made not clickable so it does not dial.
                DataHolder.linePhone1.Clickable = _items[position].Contact1 != "-";
                if(_items[position].Contact1 != "-" && !DataHolder.phone1ClickSet)
                {
                    DataHolder.phone1ClickSet = true;
                    DataHolder.linePhone1.Click += (s, e) =>
                    {
                        // Reads txtTel at click time for the same reason, so a recycled holder
                        // dials its current row's Contact1.
                        Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + DataHolder.txtTel.Text);
                        Intent intent = new Intent(Intent.ActionDial, uri);
                        mcontext.StartActivity(intent);
                    }; 
                }


                // txtTel2 is set after the visibility check, but the handler reads it only when
                // tapped, so the order does not matter.
                DataHolder.txtTel2.Text = _items[position].Contact2.ToString();

                // The employee photo is decoded from the Image bytes on every bind.
                DataHolder.imgEmployee.SetImageBitmap(BitmapFactory.DecodeByteArray(_items[position].Image, 0, _items[position].Image.Length));
                Typeface thSarabunNew = ResourcesCompat.GetFont(mcontext, Resource.Font.THSarabunNew);
                // Re-registers this adapter as the holder's click target on each bind so row
                // clicks reach OnClick with the holder's AdapterPosition.
                DataHolder.SetItemClickListener(this);
            }
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
             
                    return new OCSCoordinatorViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ocs_coordinator_preview, parent, false));
               

            }

            /// <summary>
            /// Shares one row's details as text; short and long clicks both come here and
            /// isLongClick is not used.
            /// </summary>
            public void OnClick(View intemView, int position,bool isLongClick)
            {
                
                // Contact2 is appended after a comma unless it is "-"; for example Contact1 "021"
                // and Contact2 "089" give "Tel: 021,089", while Contact2 "-" gives "Tel: 021".
                string message = _items[position].EmployeeNo + " " + _items[position].ThaiName + "\n" +
                                    "ตำแหน่ง: " + _items[position].Position + "\n" +
                                     "Email: " + _items[position].Email + "\n" +
                                     "Tel: " + _items[position].Contact1 +
                                     (_items[position].Contact2.Equals("-")? "": "," + _items[position].Contact2)
                                     ;
                shareToOtherApp.shareText(mcontext, message, "ผู้ประสานงาน", "ผู้ประสานงาน","แชร์ไปยัง");
            }

            /// <summary>
            /// Holds the views of one row and forwards both click kinds to the registered
            /// IItemClickListenerner.
            /// </summary>
            public class OCSCoordinatorViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, View.IOnLongClickListener
            {
                public string mBoundString;

                public readonly View mView;
                public readonly TextView txtName;
                public readonly TextView txtEmployeeNo;
                public readonly TextView txtPosition;
                public readonly TextView txtEmail;
                public readonly TextView txtTel;
                public readonly TextView txtTel2;
                public readonly LinearLayout linePhone2;
                public readonly LinearLayout linePhone1;
                /// <summary>
                /// Set once the matching dial handler has been attached, so rebinding a recycled
                /// holder does not add another handler.
                /// </summary>
                public bool phone1ClickSet;
                public bool phone2ClickSet;
                public readonly RoundedImageView imgEmployee;
                private IItemClickListenerner itemClickListenerner;

                public OCSCoordinatorViewHolder(View view) : base(view)
                {
                    mView = view;
                    txtEmployeeNo = view.FindViewById<TextView>(Resource.Id.txtSrNo);
                    txtName = view.FindViewById<TextView>(Resource.Id.myview_ocsCoordinator_txtName);
                    txtEmail = view.FindViewById<TextView>(Resource.Id.txtEmail);
                    txtPosition = view.FindViewById<TextView>(Resource.Id.myview_ocsCoordinator_txtPosition);
                    txtTel = view.FindViewById<TextView>(Resource.Id.myview_ocsCoordinator_txtTel);
                    txtTel2 = view.FindViewById<TextView>(Resource.Id.myview_ocsCoordinator_txtTel2);
                    linePhone2 = view.FindViewById<LinearLayout>(Resource.Id.linePhone2);
                    linePhone1 = view.FindViewById<LinearLayout>(Resource.Id.linePhone1);
                    imgEmployee = view.FindViewById<RoundedImageView>(Resource.Id.firstImage);
                    // The whole row view is the click and long-click target; the phone rows have
                    // their own Click handlers.
                    view.SetOnClickListener(this);
                    view.SetOnLongClickListener(this);
                    
                    mView = view;
                }

                public void SetItemClickListener(IItemClickListenerner itemCLickListener)
                {
                    this.itemClickListenerner = itemCLickListener;
                }

                public void OnClick(View v)
                {
                    // Passes AdapterPosition, the row's current position in the adapter, rather
                    // than the position it was first bound at.
                    itemClickListenerner.OnClick(v, AdapterPosition, false);
                }

                /// <summary>
                /// Returning true consumes the long press, so a normal click does not also fire
                /// after it.
                /// </summary>
                public bool OnLongClick(View v)
                {
                    itemClickListenerner.OnClick(v, AdapterPosition, true);
                    return true;
                }
            }


            /// <summary>
            /// Filter that matches the search text against the full list and publishes the result
            /// back into the adapter.
            /// </summary>
            private class OCSCoordinatorFilter : Filter
            {
                private readonly OCSCoordinatorRecyclerViewAdapter _adapter;
                public OCSCoordinatorFilter(OCSCoordinatorRecyclerViewAdapter adapter)
                {
                    _adapter = adapter;
                }

                /// <summary>
                /// Android runs this on a worker thread; it builds the matching list without
                /// touching the views.
                /// </summary>
                protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
                {
                    var returnObj = new FilterResults();
                    var filterResultsData = new List<ParamEmployee>();

                    // On the first run the current list is saved as the original, so later runs
                    // still search every row.
                    if (_adapter._originalData == null)
                        _adapter._originalData = _adapter._items;

                    // A null constraint returns results with no Values and a Count of 0.
                    if (constraint == null) return returnObj;

                    // Matching is a case-insensitive substring test on EmployeeNo, ThaiName,
                    // Position and Email; phone numbers are not searched. For example "ab" matches
                    // the email "Abc@x" once both are lower-cased.
                    if (_adapter._originalData != null && _adapter._originalData.Any())
                    {
                        filterResultsData.AddRange(_adapter._originalData.Where(
                            ParamEmployee => ParamEmployee.EmployeeNo.ToLower().Contains(constraint.ToString().ToLower())
                            || ParamEmployee.ThaiName.ToLower().Contains(constraint.ToString().ToLower() )
                            || ParamEmployee.Position.ToLower().Contains(constraint.ToString().ToLower() )
                            || ParamEmployee.Email.ToLower().Contains(constraint.ToString().ToLower() )
                            ));
                    }

                    // Rows are wrapped as Java objects because FilterResults.Values must hold a
                    // Java object.
                    returnObj.Values = FromArray(filterResultsData.Select(r => r.ToJavaObject()).ToArray());
                    returnObj.Count = filterResultsData.Count;

                    // The constraint is disposed here and again in PublishResults.
                    constraint.Dispose();
                    return returnObj;
                }
                /// <summary>
                /// Runs on the UI thread: it unwraps the Java objects back into ParamEmployee and
                /// replaces the shown list.
                /// </summary>
                protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
                {
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>()
                            .Select(r => r.ToNetObject<ParamEmployee>()).ToList();

                    // Redraws every row, since the filtered list can differ from the old one at
                    // any position.
                    _adapter.NotifyDataSetChanged();

                    constraint.Dispose();
                    results.Dispose();
                }
            }
        }
    }
}
