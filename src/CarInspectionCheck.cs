/*
 * Runs a vehicle inspection for the plate passed in as the "whiteLabel" extra, split over three
 * fragment tabs in a pager. Only the first tab starts enabled. Static completion flags, shared
 * with the static close method, persist across activity instances and are cleared when the user
 * leaves or the server accepts the close. CarInspactionClose acts only when all three flags are
 * set: it posts the plate to closeCarInspection.php and finishes the activity on a "200" status.
 * Image picks come back through OnActivityResult. It names the file from the plate, the date and
 * the side set earlier by setImageUploadType, scales the bitmap with resizeRatio, and starts the
 * upload task for that side.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using CyviMex.Helpers;
using CyviMex.Models;
using CyviMex.SyncWidget;
using static CyviMex.Fragments.FragCarInspectionPart1;
using static CyviMex.Fragments.FragCarInspectionPart2;
using static CyviMex.Fragments.FragCarInspectionPart3;
using Android.Graphics;
using Java.IO;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using File = Java.IO.File;
using Uri = Android.Net.Uri;
using Android.Provider;
using System.Net;
using CyviMex.Fragments;
using Android.Icu.Text;
using System.Collections.Specialized;
using Android.Content.Res;
using Xamarin.Essentials;
using StreamReader = System.IO.StreamReader;
using Console = System.Console;
using Newtonsoft.Json;

namespace CyviMex
{
    [Activity(Label = "ตรวจสอบรถ", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class CarInspectionCheck : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Page code attached to every error report sent by SendErrorException.
        /// </summary>
        string pageCode = "M106-1";
        /// <summary>
        /// Shared loading dialog from getInstance, shown and hidden around SetUpViewPager.
        /// </summary>
        newMyloading my_progressDialogMain = newMyloading.getInstance();
        /// <summary>
        /// Request code that OnActivityResult requires before it processes a picked image.
        /// </summary>
        private int PICK_IMAGE_MULTIPLE = 1;
        int ScaledBitmapWidth = 1536;
        int ScaledBitmapHeight = 2048;

        /// <summary>
        /// Static, so it holds the TabLayout of the most recently created instance of this
        /// activity.
        /// </summary>
        public static TabLayout Mytabs;
        SwipeViewPager viewPager;
        string whiteLabel;
        static string _mywhiteLabel;
        /// <summary>
        /// Static, so the values outlive one activity instance until something resets them to
        /// false. The refresh action restarts the activity without resetting them, so the new
        /// fragments are built with the current values.
        /// </summary>
        public static bool part1_completed, part2_completed, part3_completed;
        /// <summary>
        /// Written by the two pager event handlers below.
        /// </summary>
        int mScrollState, currentPosition;

        FragCarInspectionPart1 CarInspecPart1;
        FragCarInspectionPart2 CarInspecPart2;
        FragCarInspectionPart3 CarInspecPart3;
        /// <summary>
        /// Last parsed response from the close request.
        /// </summary>
        static CloseCarInspection insertStatus;
       
        //----------------Upload Image---------------
        int designer_height;
        /// <summary>
        /// Output of resizeRatio, read right after it by CreateScaledBitmap.
        /// </summary>
        int designer_width;
        /// <summary>
        /// Side of the car being photographed, set by setImageUploadType. It is used both in the
        /// file name and to pick the fragment alert button passed to the upload.
        /// </summary>
        private static string ImageType;
        Bitmap resized;
        /// <summary>
        /// Replaced with an empty list on every accepted pick result.
        /// </summary>
        List<string> imagesEncodedList;
        //-------------------------------------------

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                // Xamarin.Essentials must be initialised with the activity before its APIs are
                // used.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                MainMenu.ThedeiceTracker.FunctionUsedName = LocalClassName.ToString();
                SetContentView(Resource.Layout.activity_carinspection_check);

                //top toolbar
                var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                SetSupportActionBar(toolbar);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.arrow_back);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);

                // Falls back to an empty string when the extra is missing. It is copied to the
                // static field because the static close method has no instance to read from.
                whiteLabel = Intent.GetStringExtra("whiteLabel") ?? string.Empty;
                _mywhiteLabel = whiteLabel;
                // Appends a fixed label and the plate to the existing activity title.
                SupportActionBar.Title = SupportActionBar.Title + @"ทะเบียน : " +whiteLabel; 
                Mytabs = FindViewById<TabLayout>(Resource.Id.tabs);
                viewPager = FindViewById<SwipeViewPager>(Resource.Id.viewPager);
                // The adapter must be attached before SetupWithViewPager, which builds the tabs
                // from the adapter's pages. Without it, GetTabAt(1) and GetTabAt(2) below would
                // have no tabs to return.
                this.SetUpViewPager(viewPager);
                Mytabs.SetupWithViewPager(viewPager);

                // Disables tapping on the second and third tabs. Parts 1 and 2 receive the pager
                // in their constructors; part 3 does not.
                Mytabs.GetTabAt(1).View.Enabled = false;
                Mytabs.GetTabAt(2).View.Enabled = false;

                viewPager.setPagingEnabled(false);
            }
            catch (Exception ex)
            {
                // Setup errors are reported and the activity stays open with whatever was built
                // before the failure.
                SendErrorException(ex);
            }
        }

        /// <summary>
        /// Keeps the latest scroll state so PageScrolled can tell when a swipe has settled.
        /// </summary>
        void ViewPager_PageScrollStateChanged(object sender, ViewPager.PageScrollStateChangedEventArgs e)
        {
            mScrollState = e.State;
        }

        void ViewPager_PageScrolled(object sender, ViewPager.PageScrolledEventArgs e)
        {
            if (mScrollState is ViewPager.ScrollStateIdle)
            {
                // Idle state means a swipe event completed.
                currentPosition = e.Position;
            }
        }

        /// <summary>
        /// Creates the three fragments in tab order with the plate, this activity and their
        /// completion flag. Since bool is passed by value, each fragment gets the flag's value at
        /// construction time, not a live link to the static field.
        /// </summary>
        void SetUpViewPager(SwipeViewPager viewPager)
        {
            my_progressDialogMain.showProgress(this,@"Loading Data...",false);
            try
            {
                TabAdapter tadapter = new TabAdapter(SupportFragmentManager);
                CarInspecPart1 = new FragCarInspectionPart1(whiteLabel,this,part1_completed,viewPager);
                tadapter.AddFragment(CarInspecPart1, "ระบบทั่วไป");

                CarInspecPart2 = new FragCarInspectionPart2(whiteLabel,this,part2_completed,viewPager);
                tadapter.AddFragment(CarInspecPart2, "เครื่องยนต์");

                CarInspecPart3 = new FragCarInspectionPart3(whiteLabel,this,part3_completed);
                tadapter.AddFragment(CarInspecPart3, "ตัวรถรอบคัน");

                viewPager.Adapter = tadapter;

                // The dialog is hidden on both the success and the error path.
                my_progressDialogMain.hideProgress();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                my_progressDialogMain.hideProgress();
            }
        }

        void SendErrorException(Exception ex)
        {
            try
            {
                // Frame 0 of the exception's own trace is where it was thrown. The line number is
                // 0 when no debug symbols are available.
                int line = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                // Any failure while reporting is swallowed, so logging never throws back into the
                // caller.
                new SendMobileDeviceErrorLog(this, pageCode, ex, line).Execute();
            }
            catch(Exception iex)
            {

            }
        }

        /// <summary>
        /// Static, taking a builder and an activity so it can be called without an instance. If any
        /// of the three flags is false it does nothing and shows no dialog. The plate comes from
        /// the static copy made in OnCreate.
        /// </summary>
        public static void CarInspactionClose(AndroidX.AppCompat.App.AlertDialog.Builder alert, Activity ac)
        {
                try
                {
                    if (part1_completed && part2_completed && part3_completed)
                    {
                        alert.SetTitle("ยืนยัน");
                        // Not cancelable, so the dialog closes only through its single button,
                        // which sends the close request.
                        alert.SetCancelable(false);
                        alert.SetMessage("สิ้นสุดการตรวจสอบ !!");
                        alert.SetPositiveButton("รับทราบ", (senderAlert, args) =>
                        {
                            WebClient wc = new WebClient();
                            System.Uri URI = new System.Uri(GlobalVariable.ServicePath + "closeCarInspection.php");
                            NameValueCollection _list = new NameValueCollection();
                            // The plate is sent as the only form field.
                            _list.Add("whiteLabel", _mywhiteLabel);

                            wc.UploadValuesAsync(URI, _list);
                            wc.UploadValuesCompleted += new UploadValuesCompletedEventHandler((s, e) => {
                                // Dialogs and Finish are marshalled onto the UI thread of the
                                // activity that was passed in.
                                ac.RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        // Reading e.Result throws when the request failed. The
                                        // empty catch then leaves the screen unchanged, with no
                                        // message.
                                        insertStatus = JsonConvert.DeserializeObject<CloseCarInspection>(Encoding.UTF8.GetString(e.Result));

                                        // Status is compared as the string "200". Success clears
                                        // all three flags and finishes the activity. Any other
                                        // code shows the server's title and detail and leaves the
                                        // activity open.
                                        if (insertStatus.StatusCode == "200")
                                        {
                                            part1_completed = false;
                                            part2_completed = false;
                                            part3_completed = false;
                                            ac.Finish();
                                        }
                                        else
                                        {
                                            AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(ac);
                                            builder.SetTitle(insertStatus.StatusTitle);
                                            builder.SetMessage(insertStatus.StatusDetail);
                                            builder.SetPositiveButton("ตกลง", (s2, args2) =>
                                            { });

                                            builder.Create().Show();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        
                                    }
                                });
                            });
                        });
                        alert.Create().Show();
                    }
                }
                catch (Exception ex)
                {
                }
        }

        //setting toolbar & menu
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                switch (item.ItemId)
                {
                    // The toolbar up arrow behaves like the back button: it confirms, then clears
                    // the flags and finishes.
                    case global::Android.Resource.Id.Home:
                        AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                        builder.SetTitle("คำเตือน");
                        builder.SetMessage("คุณต้องการออกจากหน้านี้");
                        builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                        {
                            part1_completed = false;
                            part2_completed = false;
                            part3_completed = false;
                            this.Finish();
                        });
                        builder.SetNegativeButton("ไม่", (senderAlert, args) =>
                        {    });

                        builder.Create().Show();
                        return true;
                    // Finishes and relaunches with the same Intent, so the plate extra is reused.
                    // The flags are not cleared.
                    case Resource.Id.action_refresh:
                        this.Finish();
                        StartActivity(Intent);
                        return true;
                    default:
                        return base.OnOptionsItemSelected(item);
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
                // Returning true marks the item as handled even when handling failed.
                return true;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Base is not called, so the activity closes only through the dialog's confirm button,
        /// which also clears the flags.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                builder.SetTitle("คำเตือน");
                builder.SetMessage("คุณต้องการออกจากหน้านี้");
                builder.SetPositiveButton("ใช่", (senderAlert, args) =>
                {
                    part1_completed = false;
                    part2_completed = false;
                    part3_completed = false;
                    this.Finish();
                });
                builder.SetNegativeButton("ไม่", (senderAlert, args) => {
                });
                builder.Create().Show();
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        //Upload Image
        private void resizeRatio(int original_width, int original_height)
        {
            // Caps the longer side at 2048 and shrinks the other side by the same whole-number
            // percentage. Example: 3000×4000 gives ratio (4000-2048)*100/4000 = 48 after integer
            // division, height 2048, width 3000-1440 = 1560. Equal sides take the width branch.
            // Images already within the cap keep their size.
            var max_width = 2048;
            var max_height = 2048;

            //set default width & height
            designer_height = original_height;
            designer_width = original_width;
            if (designer_height > designer_width)
            {
                if (designer_height > max_height)
                {
                    var get_resizeRatio = ((designer_height - max_height) * 100) / designer_height;
                    designer_height = max_height; //2048
                    designer_width = designer_width - ((designer_width * get_resizeRatio) / 100);
                }
            }
            else
            {
                if (designer_width > max_width)
                {
                    var get_resizeRatio = ((designer_width - max_width) * 100) / designer_width;
                    designer_width = max_width; //2048
                    designer_height = designer_height - ((designer_height * get_resizeRatio) / 100);
                }
            }
        }

        /// <summary>
        /// Must be called before the pick result arrives. Only "front", "behind", "right" and
        /// "left" start an upload; any other value still builds a file name and updates the
        /// fragment, but uploads nothing.
        /// </summary>
        public static void setImageUploadType(string mt)
        {
            ImageType = mt;
        }

        // Pick Image
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try{
                // Results with another request code, a cancel or no data fall through to the toast
                // below.
                if (requestCode == PICK_IMAGE_MULTIPLE && resultCode is Result.Ok && data != null)
                {
                    string[] filePathColumn = { MediaStore.Images.ImageColumns.Data };
                    imagesEncodedList = new List<string>();
                    DateTime dt = DateTime.Now;
                    // The en-US culture keeps the date in the file name in Gregorian digits
                    // whatever the device locale.
                    System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
                    // Example: plate "X" and side "front" give "X_<yyyyMMdd>_front.jpg". The same
                    // side picked again on the same day produces the same name.
                    string filename = whiteLabel+"_"+dt.ToString("yyyyMMdd", provider).ToString() + "_" +  ImageType + ".jpg";
                    // The fragment is told the file name and side before any decoding, so it is
                    // updated even if decoding fails later.
                    CarInspecPart3.setCarfilename(filename, ImageType);
                    // ClipData is set for multi-selection. Only item 0 is uploaded.
                    if (data.ClipData != null)
                    {
                        ClipData mClipData = data.ClipData;
                        Toast.MakeText(this, "เริ่มอัพโหลด",ToastLength.Short).Show();
                        var itemCount = mClipData.ItemCount;
                        
                        if (itemCount > 0)
                        {
                            for (int i = 0; i < itemCount; i++)
                            {
                                // With three items: i=0 uploads, i=1 shows the one-image warning,
                                // and setting i to itemCount ends the loop, so the warning appears
                                // once.
                                if (i == 0)
                                {
                                    Uri ImageUri = mClipData.GetItemAt(i).Uri;

                                    BitmapFactory.Options options = new BitmapFactory.Options();
                                    // Sample size 2 decodes at half width and height. A 4000×3000
                                    // photo arrives as 2000×1500, which is under the 2048 cap and
                                    // is left unchanged by resizeRatio.
                                    options.InSampleSize = 2;
                                    Rect outPadding = new Rect();
                                    Bitmap myBitmap = BitmapFactory.DecodeStream(ContentResolver.OpenInputStream(ImageUri), outPadding, options);
                                    resizeRatio(myBitmap.Width, myBitmap.Height);
                                    resized = Bitmap.CreateScaledBitmap(myBitmap, designer_width, designer_height, false);
                                    if (ImageType == "front")
                                    {
                                        // The index passed is always 1 here, since only i == 0
                                        // reaches this branch. Each side passes its own alert
                                        // button from the part 3 fragment.
                                        new uploadMyImageInsDetailPart3(resized, filename, whiteLabel, this, i + 1, CarInspecPart3.getibtCarInsImagFrontAlert()).Execute(myBitmap, filename, whiteLabel, this, i + 1, CarInspecPart3.getibtCarInsImagFrontAlert());
                                    }
                                    else if (ImageType == "behind")
                                    {
                                        new uploadMyImageInsDetailPart3(resized, filename, whiteLabel, this, i + 1, CarInspecPart3.getibtCarInsImagBehindAlert()).Execute(myBitmap, filename, whiteLabel, this, i + 1, CarInspecPart3.getibtCarInsImagBehindAlert());
                                    }
                                    else if (ImageType == "right")
                                    {
                                        new uploadMyImageInsDetailPart3(resized, filename, whiteLabel, this, i + 1, CarInspecPart3.getibtCarInsImagRightAlert()).Execute(myBitmap, filename, whiteLabel, this, i + 1, CarInspecPart3.getibtCarInsImagRightAlert());
                                    }
                                    else if (ImageType == "left")
                                    {
                                        new uploadMyImageInsDetailPart3(resized, filename, whiteLabel, this, i + 1, CarInspecPart3.getibtCarInsImagLeftAlert()).Execute(myBitmap, filename, whiteLabel, this, i + 1, CarInspecPart3.getibtCarInsImagLeftAlert());
                                    }
                                    
                                }
                                else
                                {
                                    i = itemCount;
                                    AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                                    builder.SetTitle("แจ้งเตือน");
                                    builder.SetMessage("สามารถอัพโหลดรูปได้หัวข้อละ 1 รูป !! ** อัพซ้ำได้เนื่องจากระบบจะบันทึกรูปล่าสุดเท่านั้น **");
                                    builder.SetPositiveButton("รับทราบ", (senderAlert, args) => { });
                                    builder.Create().Show();
                                }
                            }
                        }
                    }
                    else if (data.Data != null)
                    {
                        Uri ImageUri = data.Data;
                        
                        // The single-image path decodes at full size, without the sample size used
                        // above, so large photos are more likely to hit the catch below.
                        Bitmap myBitmap = MediaStore.Images.Media.GetBitmap(this.ContentResolver, ImageUri);
                        resizeRatio(myBitmap.Width, myBitmap.Height);
                        resized = Bitmap.CreateScaledBitmap(myBitmap, designer_width, designer_height, false);
                        if (ImageType == "front")
                        {
                            new uploadMyImageInsDetailPart3(resized, filename, whiteLabel, this,1, CarInspecPart3.getibtCarInsImagFrontAlert()).Execute(myBitmap,filename, whiteLabel,this,1,CarInspecPart3.getibtCarInsImagFrontAlert());
                        }
                        else if (ImageType == "behind"){
                            new uploadMyImageInsDetailPart3(resized, filename, whiteLabel, this,1, CarInspecPart3.getibtCarInsImagBehindAlert()).Execute(myBitmap,filename, whiteLabel,this,1,CarInspecPart3.getibtCarInsImagBehindAlert());
                        }
                        else if (ImageType == "right"){
                            new uploadMyImageInsDetailPart3(resized,filename , whiteLabel, this,1,CarInspecPart3.getibtCarInsImagRightAlert()).Execute(myBitmap,filename, whiteLabel,this,1,CarInspecPart3.getibtCarInsImagRightAlert());
                        }
                        else if (ImageType == "left")
                        {
                            new uploadMyImageInsDetailPart3(resized, filename, whiteLabel, this,1, CarInspecPart3.getibtCarInsImagLeftAlert()).Execute(myBitmap,filename, whiteLabel,this,1,CarInspecPart3.getibtCarInsImagLeftAlert());
                        }
                        

                    }
                }
                else
                {
                    Toast.MakeText(this, "You haven't picked Image", ToastLength.Long).Show();
                }
            }catch (Exception ex)
            {
                // Every exception in this method shows the memory message, whatever its actual
                // cause.
                Toast.MakeText(this, "Failed to allocate memory. Image oversize.", ToastLength.Long).Show();
                SendErrorException(ex);
            }
            // Base is called after handling, including after an exception was caught.
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
