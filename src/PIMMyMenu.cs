/*
 * Shows the signed-in employee's list of items in a searchable, pull-to-refresh RecyclerView and
 * lets them add a new item through a popup form. On create it fills the profile header from
 * GlobalVariable, asks for storage and camera permissions, and posts the employee number to
 * getQREmp.php. The JSON reply is kept in jsonData and handed to PIMRecyclerViewAdapter, which the
 * search box then filters. The toolbar plus item opens a dialog: two more web calls fill its
 * category and location spinners from parallel name/value lists, a photo comes from the camera or
 * gallery, and the form is posted with a base64 JPEG to saveQRAsset.php. A reply of "200"
 * recreates the activity to reload the list, and most failures go to SendErrorException, which
 * reports them through SendMobileDeviceErrorLog.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.AppBar;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Snackbar;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using CyviMex.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Color = Android.Graphics.Color;

namespace CyviMex
{
    /// <summary>
    /// Declaring Orientation and ScreenSize as handled changes means rotation does not recreate the
    /// activity, and the screen is also locked to portrait here and again in OnCreate.
    /// </summary>
    [Activity(Label = "รายการวัสดุของฉัน", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait, Name = "CyviMex.PIMMyMenu")]
    [IntentFilter(new[] { "android.intent.category.DEFAULT" })]
    public class PIMMyMenu : AndroidX.AppCompat.App.AppCompatActivity
    {
        // Taken from the activity layout in OnCreateOptionsMenu, so it is null until the options
        // menu has been built; the refresh, scroll and bottom-navigation handlers all read it.
        private AndroidX.AppCompat.Widget.SearchView _searchView;

        // Profile header views, filled once in OnCreate from GlobalVariable.UserEmployeeNo,
        // UserEmployeeName and EmployeeImage.
        private TextView txtViewQREmpID;
        private TextView txtViewQREmpName;
        private ImageView ImgProfile;

        private RecyclerView _recyclerView;
        // Replaced by a new adapter on every successful load; search, the scroll listener and the
        // bottom-navigation actions all act on whichever adapter is current.
        private PIMRecyclerViewAdapter _adapter;
        public SwipeRefreshLayout refreshLayout;

        private FloatingActionButton fab_add;

        // Keeps the dialog most recently shown by ShowAlertDialog.
        private Android.App.AlertDialog mAlertDialog;

        // Image-source chooser; one shared field reassigned each time an image view in the add
        // dialog is tapped, so the camera, gallery and cancel buttons close whichever chooser was
        // opened last.
        private Android.App.Dialog dialog;
        private string pageCode = "M204-2";
        // Raw text of the latest getQREmp.php reply, set in loadData's callback and read by
        // SetUpRecyclerView, so the adapter receives the same text that lstData was parsed from.
        private string jsonData;

        // One-pair lists rebuilt for every category or location row while the spinner lists are
        // filled.
        private List<KeyValuePair<string, string>> itemCategory, itemLocation;
        // Scratch values overwritten per row in the category and location loops; after a loop they
        // hold the last row's label and value.
        private string Category = "", CategoryVal = "";
        private string Location = "", LocationCode = "";

        #region Get Data
        // Parsed list reply; here it is used only to tell an empty result from a non-empty one.
        List<ModelPimMy> lstData;
        List<ModelPimCategory> lstCategory;
        List<ModelPimLocation> lstLocation;
        #endregion
        private AndroidX.RecyclerView.Widget.LinearLayoutManager _LayoutManager;

        // Parallel lists for the category spinner: index 0 is the placeholder with an empty value
        // and index i+1 holds row i's label and id path, so a spinner position indexes
        // CategoryNameVal directly.
        List<string> CategoryName;
        List<string> CategoryNameVal;

        // Same layout for locations: index 0 is the placeholder with an empty code, followed by
        // "SHOP_CODE-SHOP_NAME" labels with their SHOP_CODE values.
        List<string> LocationName;
        List<string> LocationNameVal;
        // Set by the scroll listener when the end of the list is reached; while it is true the
        // listener's condition can no longer pass.
        private bool isLoading;
        // Starts hidden in OnCreate and is hidden again on refresh and after every
        // bottom-navigation action.
        private BottomNavigationView bottomNavigationPIM;
        private ImageView imgUpPIM;
        // Checked by the scroll listener; loadData clears it whenever a non-empty list arrives.
        private bool stoponScrollListener;
        // Shared progress indicator, shown at the start of loadData and hidden in
        // SetUpRecyclerView and at the end of the reply callback.
        newMyloading progressDialog = newMyloading.getInstance();

        // Storage read/write and camera permissions, requested together with request code 0 in
        // OnCreate for the photo features of the add dialog.
        private readonly string[] permissionGroup =
{
            Android.Manifest.Permission.ReadExternalStorage,
            Android.Manifest.Permission.WriteExternalStorage,
            Android.Manifest.Permission.Camera
        };

        // Builds the screen in order: Essentials init, layout and toolbar, profile header, refresh
        // and bottom-navigation wiring, then the permission request and the first data load.
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                

                // Xamarin.Essentials needs the activity registered here before its APIs are used;
                // permission results are handed back to it in OnRequestPermissionsResult.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);

                RequestedOrientation = ScreenOrientation.Portrait;

                // Lets AppCompat load vector drawables from resources, such as the back arrow set
                // below.
                AndroidX.AppCompat.App.AppCompatDelegate.CompatVectorFromResourcesEnabled = true;
                // Create your application here
                SetContentView(Resource.Layout.activity_my_menu);

                // Toolbar will now take on default Action Bar characteristics
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                // Must come before SupportActionBar is read on the next lines, since the support
                // action bar is provided by this toolbar.
                SetSupportActionBar(toolbar);
                // Setting Navigation Icon
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_arrow_back_black_24dp);

                // get support actionbar
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Records "PIMMyMenu" in MainMenu.ThedeiceTracker.FunctionUsedName.
                MainMenu.ThedeiceTracker.FunctionUsedName = "PIMMyMenu";

                txtViewQREmpID = FindViewById<TextView>(Resource.Id.txtViewQREmpNoProfile);
                txtViewQREmpName = FindViewById<TextView>(Resource.Id.txtViewQREmpNameProfile);
                ImgProfile = FindViewById<ImageView>(Resource.Id.ImgViewShopProfile);

                _recyclerView = FindViewById<RecyclerView>(Resource.Id.my_recycler_view);

                // If GlobalVariable.EmployeeImage is null, the Length read throws here and the
                // catch below skips everything after it in OnCreate, including the first load.
                Android.Graphics.Bitmap imageBitmap = Android.Graphics.BitmapFactory.DecodeByteArray(GlobalVariable.EmployeeImage, 0, GlobalVariable.EmployeeImage.Length);
                ImgProfile.SetImageBitmap(imageBitmap);

                // Setup SwipeRefreshLayout
                refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
                refreshLayout.SetColorSchemeColors(Android.Graphics.Color.Red, Android.Graphics.Color.Green, Android.Graphics.Color.Blue, Android.Graphics.Color.Yellow);
                // Pull-to-refresh runs RefreshLayout_Refresh, which reloads the list and stops the
                // spinner.
                refreshLayout.Refresh += RefreshLayout_Refresh;

                bottomNavigationPIM = FindViewById<BottomNavigationView>(Resource.Id.bottomNavigationPIM);
                bottomNavigationPIM.NavigationItemSelected += BottomNavigationPIM_NavigationItemSelected;

                // The bottom bar stays hidden until something makes it visible; each of its
                // actions hides it again.
                bottomNavigationPIM.Visibility = ViewStates.Gone;

                #region Get QR Assets

                txtViewQREmpName.Text = GlobalVariable.UserEmployeeName;
                txtViewQREmpID.Text = GlobalVariable.UserEmployeeNo;

                
                // Asks for all three permissions at once with request code 0; the answer arrives
                // in OnRequestPermissionsResult, and the load below starts without waiting for it.
                RequestPermissions(permissionGroup, 0);
                // Starts the list download and attaches the layout manager and scroll listener.
                pageInitial();

                #endregion


            }
            catch (Exception ex)
            {
                // Any setup failure is reported instead of crashing; views assigned before the
                // failure keep their values.
                SendErrorException(ex);
            }
        }
        // loadData only starts an asynchronous request, so initScrollListener sets the layout
        // manager before the reply arrives and attaches the adapter.
        private void pageInitial()
        {
            loadData(_recyclerView);
            initScrollListener();
        }

        // Posts EmpID to getQREmp.php, then handles the reply on the UI thread: a non-empty list
        // builds a new adapter, an empty list shows a no-data alert, and a failed request or
        // unparsable reply goes to the inner catch, which shows a fetch-failed alert.
        private void loadData(RecyclerView recyclerView)
        {
            
            try
            {
                progressDialog.showProgress(this, "Loading...",false);
                // A new WebClient per call; every view update from its reply is wrapped in
                // RunOnUiThread.
                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePaths + "getQREmp.php");
                System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();

                parameters.Add("EmpID", GlobalVariable.UserEmployeeNo);

                // UploadValuesAsync without a method name sends the values as a form-encoded POST.
                webClient.UploadValuesAsync(uri, parameters);
                webClient.UploadValuesCompleted += delegate (object o4, UploadValuesCompletedEventArgs e4)
                {
                    RunOnUiThread(() =>
                    {
                        try
                        {
                            // e4.Result throws when the request failed, which sends a network
                            // error to the catch below.
                            jsonData = Encoding.UTF8.GetString(e4.Result);
                            // A reply of literal "null" deserializes to null, so the Count check
                            // throws and the fetch-failed alert is shown.
                            lstData = JsonConvert.DeserializeObject<List<ModelPimMy>>(jsonData);

                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                                // A non-empty result re-enables the scroll listener's end-of-list
                                // check.
                                if (stoponScrollListener == true)
                                {
                                    stoponScrollListener = false;
                                }
                            }
                            else
                            {
                                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                alert.SetTitle("แจ้งเตือน");
                                alert.SetMessage("ไม่พบข้อมูล กรุณาเพิ่มข้อมูล");
                                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                {
                                    alert.Dispose();

                                });
                                Dialog dialog = alert.Create();
                                dialog.Show();
                            }


                            
                        }
                        catch (Exception ex)
                        {

                            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                            alert.SetTitle("แจ้งเตือน");
                            alert.SetMessage("ไม่สามารถดึงข้อมูลได้");
                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                            {
                                alert.Dispose();

                            });
                            Dialog dialog = alert.Create();
                            dialog.Show();

                        }
                        // Runs after either branch and after the catch, so the indicator is hidden
                        // for every reply.
                        progressDialog.hideProgress();
                    });
                };
            }
            catch (Exception ex)
            {
                // Only errors raised while starting the request reach this catch; reply failures
                // are handled inside the callback.
                SendErrorException(ex);
            }
        }
        // Builds a fresh adapter from the raw jsonData text rather than lstData, passing the
        // activity, Resources and the RecyclerView, and attaches it, replacing the previous
        // adapter and its filter.
        private void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                _adapter = new PIMRecyclerViewAdapter(this,jsonData,Resources,recyclerView);
                _recyclerView.SetAdapter(_adapter);
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                progressDialog.hideProgress();
            }
            // Runs after both the try and the catch; loadData's callback hides the indicator again
            // afterwards.
            progressDialog.hideProgress();

        }

        // Pull-to-refresh hides the bottom bar, starts a new loadData, clears the adapter filter
        // and collapses the search box. The spinner is stopped by an empty BackgroundWorker whose
        // completion clears Refreshing, so it ends when that worker finishes, not when the list
        // reply arrives.
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            try
            {
                bottomNavigationPIM.Visibility = ViewStates.Gone;
                BackgroundWorker work = new BackgroundWorker();
                loadData(_recyclerView);
                work.DoWork += Work_DoWork;
                work.RunWorkerCompleted += Work_RunWorkerCompleted;
                work.RunWorkerAsync();

                if (_adapter != null)
                {
                    // An empty filter string shows the current adapter's full list, and collapsing
                    // the search box keeps the box in step with it.
                    _adapter.Filter.InvokeFilter("");
                    _searchView.OnActionViewCollapsed();
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Ends the pull-to-refresh spinner started by the swipe.
        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }
        // Sets a vertical LinearLayoutManager on the list and adds an OnScrollListenerPIM built on
        // it, whose LoadMoreEvent marks isLoading once the user reaches the last item.
        private void initScrollListener()
        {
            try
            {
                _LayoutManager = new LinearLayoutManager(this);
                _recyclerView.SetLayoutManager(_LayoutManager);

                var onScroll = new OnScrollListenerPIM(_LayoutManager);

                onScroll.LoadMoreEvent += (sender, e) =>
                {
                     try
                     {
                        // All four conditions must hold together. With 20 items, for example, the
                        // check passes only when position 19 is completely visible, nothing is
                        // loading and stoponScrollListener is false.
                        if (!isLoading && _LayoutManager != null && _LayoutManager.FindLastCompletelyVisibleItemPosition() == _adapter.getItemCount() - 1 && stoponScrollListener == false)
                        {
                            // Skipped while the adapter's mode is "edit" or while the search box
                            // holds a query, so reaching the end of an edited or filtered list
                            // does not count.
                            if (_adapter.getMode() != "edit")
                            {
                                if (_searchView.Query.Trim() == "")
                                {
                                    isLoading = true;
                                }
                            }

                        }
                     }
                     catch
                     {
                             
                     }
                 };
                _recyclerView.AddOnScrollListener(onScroll);

            }
            catch
            {
               
            }

        }

        // Empty body; the worker exists only so that its completion event can stop the refresh
        // spinner.
        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        // Passes results to Xamarin.Essentials first so its own permission requests complete, then
        // to the base activity.
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {           
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        void HandleBackstackChanged(object sender, EventArgs e)
        {
            // Shows the up arrow only while the support fragment back stack has entries.
            ActionBar.SetDisplayHomeAsUpEnabled(SupportFragmentManager.BackStackEntryCount > 0);
        }


        // Inflates the action menu, which holds the plus item, and wires the search box; the
        // SearchView is looked up in the activity layout rather than the menu and is assigned
        // here.
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                MenuInflater.Inflate(Resource.Menu.my_action_menu, menu);

                _searchView = FindViewById<AndroidX.AppCompat.Widget.SearchView>(Resource.Id.searchView1);
                // The keyboard's action key shows Done.
                _searchView.ImeOptions = (int)Android.Views.InputMethods.ImeAction.Done;

                /*** create searchable info by search manager and set that info to the searchview object... ***/
                SearchManager searchManager = (SearchManager)GetSystemService(Context.SearchService);
                // Applies this activity's searchable configuration from SearchManager to the box.
                _searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));

                /*** Event handling for text change.. ***/
                _searchView.QueryTextChange += (s, e) =>
                {
                    // Each text change filters the adapter; text typed before the first load
                    // finishes has no effect because _adapter is still null.
                    if (_adapter != null)
                        _adapter.Filter.InvokeFilter(e.NewText);
                };
                /*** Event handling for search query ***/
                _searchView.QueryTextSubmit += (s, e) =>
                {
                    Toast.MakeText(this, "คุณกำลังค้นหาข้อความ : " + e.Query, ToastLength.Short).Show();
                    // Marking the submit handled stops the SearchView's default submit action; the
                    // list is already filtered by the text-change handler.
                    e.Handled = true; // event is handled and consumed..
                };
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        // Up arrow finishes the activity; the plus item builds and shows the add-item dialog; any
        // other item goes to the base implementation.
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

         


            try
            {
                switch (item.ItemId)
                {
                    case Android.Resource.Id.Home:
                        Finish();
                        return true;
                    case Resource.Id.action_plus:
                        {

                            //popupupload new start
            try
            {
                // The dialog is local to this click, so each tap on the plus item builds a fresh
                // form and starts fresh category and location requests.
                Android.App.Dialog dialogC = new Android.App.Dialog(this);
                dialogC.RequestWindowFeature(1);
                dialogC.SetContentView(Resource.Layout.dialog_qrassets_upload);
                dialogC.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);//transparent


                Com.Toptoche.Searchablespinnerlibrary.SearchableSpinner spnCategory = (Com.Toptoche.Searchablespinnerlibrary.SearchableSpinner)dialogC.FindViewById(Resource.Id.spnQRCategory);
                Com.Toptoche.Searchablespinnerlibrary.SearchableSpinner spnLocation = (Com.Toptoche.Searchablespinnerlibrary.SearchableSpinner)dialogC.FindViewById(Resource.Id.spnQRLocation);




                EditText txtQRAssetName = (EditText)dialogC.FindViewById(Resource.Id.txtQRAssetName);
                EditText txtQRAssetDesc = (EditText)dialogC.FindViewById(Resource.Id.txtQRAssetDesc);
                EditText txtQRAssetAmount = (EditText)dialogC.FindViewById(Resource.Id.txtQRAssetAmount);
                EditText txtQRPerPiece = (EditText)dialogC.FindViewById(Resource.Id.txtQRPerPiece);
                EditText txtQRAnother = (EditText)dialogC.FindViewById(Resource.Id.txtQRAnother);

                // The imgUpPIM field now points at this dialog's image view; its bitmap is what
                // the upload handler scales and sends.
                imgUpPIM = (ImageView)dialogC.FindViewById(Resource.Id.imgQRUpload);

                Com.Github.Siyamed.Shapeimageview.RoundedImageView imgQRSelect = (Com.Github.Siyamed.Shapeimageview.RoundedImageView)dialogC.FindViewById(Resource.Id.imgRoundPIMDetail);

                Button btnQRUpload = (Button)dialogC.FindViewById(Resource.Id.btnQRUpload);
                Button btnQRCanUpload = (Button)dialogC.FindViewById(Resource.Id.btnQRCanUpload);

                spnCategory.SetTitle("Select Category");
                spnLocation.SetTitle("Select Location");

                #region Category
                // Runs the category request only when the spinner is visible in the layout; the
                // reply fills CategoryName and CategoryNameVal and sets the spinner adapter.
                if (spnCategory.Visibility != ViewStates.Gone)
                {
                    try
                    {
                        WebClient webClient = new WebClient();
                        // The category and location calls use GlobalVariable.ServicePath, while
                        // the list load and the save call use GlobalVariable.ServicePaths.
                        Uri uri = new Uri(GlobalVariable.ServicePath + "getQRCategory.php");
                        System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();

                        webClient.UploadValuesAsync(uri, parameters);
                        webClient.UploadValuesCompleted += delegate (object o1, UploadValuesCompletedEventArgs e1)
                        {
                            RunOnUiThread(() =>
                            {
                                try
                                {
                                    string jsonData = Encoding.UTF8.GetString(e1.Result);
                                    lstCategory = JsonConvert.DeserializeObject<List<ModelPimCategory>>(jsonData);

                                    // New lists for each reply, each starting with a placeholder
                                    // whose value is empty, so an untouched spinner fails the
                                    // upload check.
                                    CategoryName = new List<string>();
                                    CategoryNameVal = new List<string>();

                                    CategoryName.Add("-- Select Category --");
                                    CategoryNameVal.Add("");

                                    for (int i = 0; i < lstCategory.Count; i++)
                                    {
                                        // Example: mainCategoryName "A" with id 1 and
                                        // subCategory1Name "B" with id 2 give label "A->B" and
                                        // value "1|2"; a subCategory2Name "C" with id 3 turns them
                                        // into "A->B->C" and "1|2|3".
                                        Category = lstCategory[i].mainCategoryName + "->" + lstCategory[i].subCategory1Name;
                                        CategoryVal = lstCategory[i].mainCategoryID + "|" + lstCategory[i].subCategory1ID;

                                        // Only an exact empty string keeps the two-level form; a
                                        // null subCategory2Name is not equal to "" and takes the
                                        // three-level branch.
                                        if (lstCategory[i].subCategory2Name != "")
                                        {
                                            Category = lstCategory[i].mainCategoryName + "->" + lstCategory[i].subCategory1Name + "->" + lstCategory[i].subCategory2Name;
                                            CategoryVal = lstCategory[i].mainCategoryID + "|" + lstCategory[i].subCategory1ID + "|" + lstCategory[i].subCategory2ID;
                                        }
                                        // push to List
                                        this.itemCategory = new List<KeyValuePair<string, string>>
                                {
                                    new KeyValuePair<string, string>(Category,CategoryVal)
                                };

                                        // Each one-pair list adds exactly one label and one value,
                                        // so CategoryName and CategoryNameVal stay the same length
                                        // and aligned by index.
                                        foreach (KeyValuePair<string, string> item in itemCategory)
                                        {
                                            CategoryName.Add(item.Key);
                                        }

                                        foreach (KeyValuePair<string, string> item in itemCategory)
                                        {
                                            CategoryNameVal.Add(item.Value);
                                        }
                                    }

                                    // The spinner shows labels only; the matching value is read
                                    // later from CategoryNameVal by SelectedItemPosition.
                                    ArrayAdapter<string> spnCategoryAdapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, CategoryName);
                                    spnCategory.Adapter = spnCategoryAdapter;

                                }
                                catch (Exception ex)
                                {
                                    SendErrorException(ex);
                                }
                            });
                        };
                    }
                    catch (Exception ex)
                    {
                        SendErrorException(ex);
                    }
                }
                #endregion Category

                #region Location
                // Same pattern for locations, sending the user's region with the request.
                if (spnLocation.Visibility != ViewStates.Gone)
                {
                    try
                    {
                        WebClient webClient = new WebClient();
                        Uri uri = new Uri(GlobalVariable.ServicePath + "getQRLocation.php");
                        NameValueCollection parameters = new NameValueCollection();

                        parameters.Add("region", GlobalVariable.UserRegion);

                        webClient.UploadValuesAsync(uri, parameters);
                        webClient.UploadValuesCompleted += delegate (object o2, UploadValuesCompletedEventArgs e2)
                        {
                            RunOnUiThread(() =>
                            {
                                try
                                {
                                    string jsonData = Encoding.UTF8.GetString(e2.Result);
                                    lstLocation = JsonConvert.DeserializeObject<List<ModelPimLocation>>(jsonData);

                                    LocationName = new List<string>();
                                    LocationNameVal = new List<string>();

                                    LocationName.Add("-- Select Location --");
                                    LocationNameVal.Add("");

                                    for (int i = 0; i < lstLocation.Count; i++)
                                    {
                                        // Example: SHOP_CODE "S01" and SHOP_NAME "Main" give label
                                        // "S01-Main" with value "S01".
                                        Location = lstLocation[i].SHOP_CODE + "-" + lstLocation[i].SHOP_NAME;
                                        LocationCode = lstLocation[i].SHOP_CODE;

                                        // push to List
                                        this.itemLocation = new List<KeyValuePair<string, string>>
                                {
                                    new KeyValuePair<string, string>(Location,LocationCode)
                                };

                                        foreach (KeyValuePair<string, string> item in itemLocation)
                                        {
                                            LocationName.Add(item.Key);
                                        }

                                        foreach (KeyValuePair<string, string> item in itemLocation)
                                        {
                                            LocationNameVal.Add(item.Value);
                                        }
                                    }

                                    // As with categories, LocationNameVal is indexed later by the
                                    // spinner position.
                                    ArrayAdapter<string> spnLocationAdapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, LocationName);
                                    spnLocation.Adapter = spnLocationAdapter;

                                }
                                catch (Exception ex)
                                {
                                    SendErrorException(ex);
                                }
                            });
                        };
                    }
                    catch (Exception ex)
                    {
                        SendErrorException(ex);
                    }
                }
                #endregion Location

                // Upload Image
                imgUpPIM.Click += (siu1, seu1) =>
                {
                    // Bottom-anchored chooser for the upload image; it is stored in the shared
                    // dialog field so the buttons below cancel this instance.
                    dialog = new Android.App.Dialog(this);
                    dialog.RequestWindowFeature(1);
                    dialog.SetContentView(Resource.Layout.dialog_selection_image);
                    dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);//transparent
                    dialog.Window.SetGravity(GravityFlags.Bottom);


                    Button btn_cam1 = (Button)dialog.FindViewById(Resource.Id.btnCamImaRO);
                    Button btn_pic1 = (Button)dialog.FindViewById(Resource.Id.btnPicImaRO);
                    Button btn_dittoRO = (Button)dialog.FindViewById(Resource.Id.btndittoRO);

                    btn_cam1.Click += async (sc1, sce1) =>
                    {
                        try
                        {
                            // Plugin.Media must be initialized before TakePhotoAsync is called.
                            await CrossMedia.Current.Initialize();

                            // Camera options: PhotoSize.MaxWidthHeight with 300 bounds the photo's
                            // larger side, at full compression quality, with cropping allowed.
                            var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                            {
                                CustomPhotoSize = 14,
                                PhotoSize = PhotoSize.MaxWidthHeight,
                                MaxWidthHeight = 300,
                                CompressionQuality = 100,
                                AllowCropping = true
                            });

                            // The capture returns null when the user backs out of the camera; the
                            // image and the chooser are then left as they were.
                            if (file == null)
                                return;

                            // convert file to bytearray
                            byte[] imageArray = System.IO.File.ReadAllBytes(file.Path);

                            // Normal load image
                            Android.Graphics.Bitmap imageBitmap = BitmapFactory.DecodeByteArray(imageArray, 0, imageArray.Length);
                            // Shows the photo in imgUpPIM, whose bitmap the upload handler reads
                            // back, then closes the chooser.
                            imgUpPIM.SetImageBitmap(imageBitmap);
                            dialog.Cancel();
                        }
                        catch (Android.Content.ActivityNotFoundException)
                        {
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }
                    };
                    btn_pic1.Click += async (sa1, sae1) =>
                    {
                        try
                        {
                            // Gallery pick with the same 300 bound; a cancelled pick returns null,
                            // so reading file.Path throws and the catch reports it.
                            var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                            {
                                CustomPhotoSize = 14,
                                PhotoSize = PhotoSize.MaxWidthHeight,
                                MaxWidthHeight = 300,
                                CompressionQuality = 100

                            });

                            // convert file to bytearray
                            byte[] imageArray = System.IO.File.ReadAllBytes(file.Path);


                            // Normal load image
                            Android.Graphics.Bitmap imageBitmap = BitmapFactory.DecodeByteArray(imageArray, 0, imageArray.Length);
                            imgUpPIM.SetImageBitmap(imageBitmap);
                            dialog.Cancel();
                        }
                        catch (Exception ex)
                        {
                            // any error stop the process
                            SendErrorException(ex);
                            return;
                        }
                    };

                    // Closes the chooser without changing the image.
                    btn_dittoRO.Click += (scc1, sce1) =>
                    {
                        dialog.Cancel();
                    };
                    dialog.Show();
                };

                // Upload Image
                imgQRSelect.Click += (sic1, sec1) =>
                {
                    // Tapping the rounded image opens the same chooser layout, but both of its
                    // results are placed in imgUpPIM rather than in imgQRSelect.
                    dialog = new Android.App.Dialog(this);
                    dialog.RequestWindowFeature(1);
                    dialog.SetContentView(Resource.Layout.dialog_selection_image);
                    dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);//transparent
                    dialog.Window.SetGravity(GravityFlags.Bottom);


                    Button btn_cam1 = (Button)dialog.FindViewById(Resource.Id.btnCamImaRO);
                    Button btn_pic1 = (Button)dialog.FindViewById(Resource.Id.btnPicImaRO);
                    Button btn_dittoRO = (Button)dialog.FindViewById(Resource.Id.btndittoRO);

                    btn_cam1.Click += async (sc1, sce1) =>
                    {
                        try
                        {
                            await CrossMedia.Current.Initialize();

                            // No size options here, so the photo keeps the camera's size until the
                            // upload handler scales it to 300x300.
                            var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                            {
                                CompressionQuality = 100,
                                AllowCropping = true
                            });

                            if (file == null)
                                return;

                            // convert file to bytearray
                            byte[] imageArray = System.IO.File.ReadAllBytes(file.Path);

                            // Normal load image
                            Android.Graphics.Bitmap imageBitmap = BitmapFactory.DecodeByteArray(imageArray, 0, imageArray.Length);
                            imgUpPIM.SetImageBitmap(imageBitmap);
                            dialog.Cancel();
                        }
                        catch (Android.Content.ActivityNotFoundException)
                        {
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }
                    };
                    btn_pic1.Click += async (sa1, sae1) =>
                    {
                        try
                        {
                            // Gallery pick at PhotoSize.Medium; the same null-on-cancel path as
                            // above applies.
                            var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                            {
                                PhotoSize = PhotoSize.Medium,
                            });

                            // convert file to bytearray
                            byte[] imageArray = System.IO.File.ReadAllBytes(file.Path);

                            // Normal load image
                            Android.Graphics.Bitmap imageBitmap = BitmapFactory.DecodeByteArray(imageArray, 0, imageArray.Length);
                            imgUpPIM.SetImageBitmap(imageBitmap);
                            dialog.Cancel();
                        }
                        catch (Exception ex)
                        {
                            // any error stop the process
                            SendErrorException(ex);
                            return;
                        }
                    };

                    btn_dittoRO.Click += (scc1, sce1) =>
                    {
                        dialog.Cancel();
                    };
                    dialog.Show();
                };

                // Upload Data
                btnQRUpload.Click += (s, e) =>
                {

                    // Validates the form, encodes the image and posts the new item; success closes
                    // the dialog and rebuilds the activity.
                    byte[] bitmapData = null;

                    // Scales to exactly 300x300 whatever the aspect ratio, with filtering, before
                    // any field is checked; the cast needs imgUpPIM to hold a BitmapDrawable.
                    Android.Graphics.Bitmap scaleImage = Android.Graphics.Bitmap.CreateScaledBitmap(((BitmapDrawable)imgUpPIM.Drawable).Bitmap, 300, 300, true);

                    // Null lists mean the category or location reply has not been processed; a
                    // negative position means no selection. Either case shows the fill-all-fields
                    // toast and stops.
                    if (CategoryNameVal == null || LocationNameVal == null || spnCategory.SelectedItemPosition < 0 || spnLocation.SelectedItemPosition < 0)
                    {
                        Toast.MakeText(this, "กรุณากรอกข้อมูลให้ครบถ้วน", ToastLength.Short).Show();
                        return;
                    }
                    // Position 0 is the placeholder whose value is "", so the check below rejects
                    // an unselected spinner; position 3, for example, maps to the third downloaded
                    // row.
                    string CategoryCode = CategoryNameVal[spnCategory.SelectedItemPosition];
                    string LocationCode = LocationNameVal[spnLocation.SelectedItemPosition];

                    // Name, description, cost per piece, amount and both codes must be non-empty;
                    // the remark field txtQRAnother may be left empty.
                    if (txtQRAssetName.Text != "" && txtQRAssetDesc.Text != "" && txtQRPerPiece.Text != "" && txtQRAssetAmount.Text != ""
                        && CategoryCode != "" && LocationCode != "")
                    {
                        try
                        {
                            using (MemoryStream stream = new MemoryStream())
                            {
                                // JPEG at quality 100; the bytes are sent base64-encoded in the
                                // image field.
                                scaleImage.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, stream);
                                bitmapData = stream.ToArray();
                            }
                            string pimIDTemp = "-1";
                            string region = GlobalVariable.UserRegion;
                            // Same values as CategoryCode and LocationCode above, read again by
                            // spinner position.
                            string category = CategoryNameVal[spnCategory.SelectedItemPosition];
                            string shopCode = LocationNameVal[spnLocation.SelectedItemPosition];


                            WebClient webClient = new WebClient();
                            Uri uri = new Uri(GlobalVariable.ServicePaths + "saveQRAsset.php");
                            System.Collections.Specialized.NameValueCollection parameters = new System.Collections.Specialized.NameValueCollection();

                            parameters.Add("pimid", pimIDTemp);
                            parameters.Add("employee_id", GlobalVariable.UserEmployeeNo);
                            parameters.Add("region", region);
                            parameters.Add("itemName", txtQRAssetName.Text);
                            parameters.Add("itemDescription", txtQRAssetDesc.Text);
                            parameters.Add("itemCost", txtQRPerPiece.Text);
                            parameters.Add("selCategory", category);
                            parameters.Add("selLocation", shopCode);
                            parameters.Add("itemCount", txtQRAssetAmount.Text);
                            parameters.Add("itemRemark", txtQRAnother.Text);
                            parameters.Add("image", Convert.ToBase64String(bitmapData));

                            // Sent as an explicit form-encoded POST.
                            webClient.UploadValuesAsync(uri, "POST",parameters);
                            webClient.UploadValuesCompleted += delegate (object o3, UploadValuesCompletedEventArgs e3)
                            {
                                RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        string Results = Encoding.UTF8.GetString(e3.Result);
                                        // Only a reply body of exactly "200" counts as success.
                                        // Any other body shows the retry alert ending in 1, while
                                        // a failed request or decode error reaches the catch and
                                        // shows the one ending in 2.
                                        if (Results == "200")
                                        {
                                            dialogC.Cancel();

                                            // RefreshData recreates the activity, so OnCreate runs
                                            // again and reloads the list, now including the new
                                            // item.
                                            RefreshData();
                                            Toast.MakeText(this, "เพิ่มข้อมูลสำเร็จ", ToastLength.Short).Show();
                                        }
                                        else
                                        {
                                            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                            alert.SetTitle("แจ้งเตือน");
                                            alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่1");
                                            alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                            {
                                            });
                                            Dialog dialog = alert.Create();
                                            dialog.Show();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                        alert.SetTitle("แจ้งเตือน");
                                        alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่2");
                                        alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                                        {
                                        });
                                        Dialog dialog = alert.Create();
                                        dialog.Show();

                                    }
                                });
                            };
                        }
                        catch (Exception ex)
                        {
                            // Only errors raised while building or starting the request reach
                            // here.
                            SendErrorException(ex);
                        }
                    }
                    else
                    {
                        Toast.MakeText(this, "กรุณากรอกข้อมูลให้ครบถ้วน", ToastLength.Short).Show();

                    }

                };

                // Closes the form without sending anything.
                btnQRCanUpload.Click += (CC1, EE1) =>
                {
                    dialogC.Cancel();
                };

                // Shown after every handler is attached; the spinner lists fill in once their
                // replies arrive.
                dialogC.Show();
            }
            catch
            {

            }
            //popupupload new end

            return true;
                        }

                    default:
                        // Items other than Home and plus get the base behaviour.
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                // The error is reported and the base implementation then decides the return value.
                SendErrorException(ex);
                return base.OnOptionsItemSelected(item);
            }

        }

        // Reports ex through SendMobileDeviceErrorLog with the tag "PIM" and the file line number
        // of the top stack frame, which is 0 when no debug symbols are available. Everything sits
        // inside an empty catch, so a failure while reporting never reaches the caller.
        private void SendErrorException(Exception ex)
        {
            try
            {
                int lineNumber = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();

                SendMobileDeviceErrorLog sendError = new SendMobileDeviceErrorLog(this, "PIM", ex, lineNumber);
                sendError.Execute();
            }
            catch (Exception)
            {

            }
        }

        // Back closes the activity directly instead of using the base handling.
        public override void OnBackPressed()
        {
            Finish();
        }

        // When the system says a rationale should be shown, shows it through ShowAlertDialog, with
        // OK requesting the permission and CANCEL doing nothing; otherwise it requests right away.
        // Results come back in OnRequestPermissionsResult with requestCode.
        protected void RequestPermission(string permission, string rationale, int requestCode)
        {
            if (AndroidX.Core.App.ActivityCompat.ShouldShowRequestPermissionRationale(this, permission))
            {
                ShowAlertDialog("Permission needed", rationale, (sender, args) => { AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new string[] { permission }, requestCode); }
                            , "OK", null, "CANCEL");
            }
            else
            {
                AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new string[] { permission }, requestCode);
            }
        }

        // Builds and shows a two-button platform AlertDialog and keeps it in mAlertDialog; a null
        // handler just dismisses the dialog when its button is tapped.
        protected void ShowAlertDialog(string title, string message, EventHandler<DialogClickEventArgs> onPositiveButtionClicked,
            string positiveButtonText, EventHandler<DialogClickEventArgs> onNegativeButtionClicked,
            string negativeButtonText)
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetPositiveButton(positiveButtonText, onPositiveButtionClicked);
            alert.SetNegativeButton(negativeButtonText, onNegativeButtionClicked);
            mAlertDialog = alert.Show();
        }

        // Each item runs one adapter action (RefillItem, TransferItem, UseItem or RejectItem) and
        // redraws the list. It then hides the bar, reloads from the server, clears the filter,
        // collapses the search box and shows a toast for the action. The reload builds a new
        // adapter that replaces the one just acted on.
        private void BottomNavigationPIM_NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.bn_AddOldPIM:
                    {
                        //statusWork Add
                        _adapter.RefillItem();
                        // Redraws with the state the action left, until the reload's reply
                        // replaces the adapter.
                        _adapter.NotifyDataSetChanged();

                        try
                        {
                            bottomNavigationPIM.Visibility = ViewStates.Gone;
                            loadData(_recyclerView);
                            
                            if (_adapter != null)
                            {
                                _adapter.Filter.InvokeFilter("");
                                _searchView.OnActionViewCollapsed();
                            }
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }

                        Toast.MakeText(this, "เพิ่ม จำนวนทรัพย์สินเดิม", ToastLength.Short).Show();
                        break;
                    }
                case Resource.Id.bn_TransferPIM:
                    {
                        //statusWork Transfer
                        _adapter.TransferItem();
                        _adapter.NotifyDataSetChanged();

                        try
                        {
                            bottomNavigationPIM.Visibility = ViewStates.Gone;
                            loadData(_recyclerView);
                            
                            if (_adapter != null)
                            {
                                _adapter.Filter.InvokeFilter("");
                                _searchView.OnActionViewCollapsed();
                            }
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }

                        Toast.MakeText(this, "โอนทรัพย์สิน", ToastLength.Short).Show();
                        break;
                    }
                case Resource.Id.bn_UsePIM:
                    {
                        //statusWork Use
                        _adapter.UseItem();
                        _adapter.NotifyDataSetChanged();

                        try
                        {
                            bottomNavigationPIM.Visibility = ViewStates.Gone;
                            loadData(_recyclerView);
                            
                            if (_adapter != null)
                            {
                                _adapter.Filter.InvokeFilter("");
                                _searchView.OnActionViewCollapsed();
                            }
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }

                        Toast.MakeText(this, "ใช้ทรัพย์สิน", ToastLength.Short).Show();
                        break;
                    }
                case Resource.Id.bn_DeletePIM:
                    {
                        //statusWork Delete
                        _adapter.RejectItem();
                        _adapter.NotifyDataSetChanged();

                        try
                        {
                            bottomNavigationPIM.Visibility = ViewStates.Gone;
                            loadData(_recyclerView);

                            if (_adapter != null)
                            {
                                _adapter.Filter.InvokeFilter("");
                                _searchView.OnActionViewCollapsed();
                            }
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }

                        Toast.MakeText(this, "ลบทรัพย์สิน", ToastLength.Short).Show();
                        break;
                    }
            }
        }

        // Slides the view down by its MinimumHeight over 300 ms; its visibility is left unchanged.
        private void hideBottomNavigationView(BottomNavigationView view)
        {
            view.ClearAnimation();
            view.Animate().TranslationY(view.MinimumHeight).SetDuration(300);
        }

        // Recreate destroys and rebuilds the activity, so OnCreate runs again and fetches the list
        // afresh.
        public void RefreshData()
        {
            this.Recreate();

        }
    }
}
