/*
 * Shows in a RecyclerView the fault items for one location code, fetched from a server script. The
 * fragment gets the location code, an FTTx flag and a latitude/longitude, all as strings. It saves
 * them to the instance-state bundle and restores them from it, so a fragment the system recreates
 * can repeat the request. OnCreateView starts loadData, which posts the four values
 * asynchronously, parses the JSON reply on the UI thread and hands it to SetUpRecyclerView. That
 * method reuses FaultListFragment's adapter and opens the fault detail dialog for a tapped row.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Android.App;
using Android.OS;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using AndroidX.RecyclerView.Widget;
using System.Collections.Specialized;
using System.Diagnostics;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace CyviMex.Fragments
{
    public class FaultListByNodeFragment : AndroidX.Fragment.App.Fragment
    {
        List<FaultItem> _myFaultItem;
        string fault_json;
        public string LocationCode
        {
            get;
            set;
        }
        public string _isFTTx
        {
            get;
            set;
        }

        public string _cur_lat
        {
            get;
            set;
        }

        public string _cur_long
        {
            get;
            set;
        }
        /// <summary>
        /// One loading indicator per fragment. It is shown when the request starts and hidden once
        /// the reply is handled or starting the request fails.
        /// </summary>
        newMyloading progressListDialog = new newMyloading();
        

        public FaultListByNodeFragment()
        {
        }

        public FaultListByNodeFragment(string lCode, string isfttx, string _lat, string _lng)
        {
            this.LocationCode = lCode;
            this._isFTTx = isfttx;


            _cur_lat = _lat;
            _cur_long = _lng;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The bundle is null on first creation, so the constructor values stay. After
            // recreation, the keys written by OnSaveInstanceState replace them, so the key names
            // in the two methods must match.
            if (savedInstanceState != null)
            {
                LocationCode = savedInstanceState.GetString("lcode");
                _isFTTx = savedInstanceState.GetString("isfttx");
                _cur_lat = savedInstanceState.GetString("lat");
                _cur_long = savedInstanceState.GetString("lng");
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString("lcode", LocationCode);
            outState.PutString("isfttx", _isFTTx);
            outState.PutString("lat", _cur_lat);
            outState.PutString("lng", _cur_long);
        }


        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The layout root is cast to RecyclerView and the request starts before the view is
            // returned. Rows are filled in later by the completion callback.
            var view = inflater.Inflate(Resource.Layout.GenericRecyclerViewLayout, container, false) as AndroidX.RecyclerView.Widget.RecyclerView;
            loadData(view);
            return view;
        }


        void loadData(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            // Only errors raised while building and starting the request reach the outer catch.
            // Failures inside the completion callback are handled there with a toast.
            try
            {
                progressListDialog.showProgress(Activity, "Loading List...",false);
             

                var client = new WebClient();
                string php = "getFaultListItemByLocationCode.php";
                var uri = new Uri(GlobalVariable.ServicePath + php);
                var parameters = new System.Collections.Specialized.NameValueCollection();
                parameters.Add("lcode", LocationCode);
                parameters.Add("isfttx", _isFTTx);
                parameters.Add("lat", _cur_lat);
                parameters.Add("lng", _cur_long);
                
                client.UploadValuesAsync(uri, parameters);

                client.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {

                    // If the fragment has no Activity when the post completes, Activity?. skips
                    // the whole UI update. The inner check repeats that test once on the UI
                    // thread.
                    Activity?.RunOnUiThread(() =>
                    {
                        if (Activity == null)
                        {
                            return;
                        }

                        try
                        {
             
                            // Reading e.Result throws when the upload failed. A reply of JSON null
                            // gives a null list whose Count throws. Network errors, malformed JSON
                            // and null replies therefore all end in the catch's toast.
                            fault_json = System.Text.Encoding.UTF8.GetString(e.Result);
                            _myFaultItem = JsonConvert.DeserializeObject<List<FaultItem>>(fault_json);
                            if (_myFaultItem.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                            else
                            {
                                Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                        // Placed after the try/catch so the indicator closes on success and on
                        // failure alike.
                        progressListDialog.hideProgress();


                    });


                };

            }
            catch (Exception ex)
            {
                progressListDialog.hideProgress();
                SendErrorException(ex);
            }
        }



        private void SendErrorException(Exception ex)
        {
            try
            {
                string err_code = "M205-3";
                // Takes the line number of the exception's top stack frame, which is 0 when no
                // debug symbols are available. Any failure while logging is swallowed, so
                // reporting never throws back into the caller.
                int line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                var errlog = new SendMobileDeviceErrorLog(this.Activity, err_code, ex, line);
                errlog.Execute();
            }
            catch (Exception exc)
            {

            }
        }

        private void SetUpRecyclerView(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            try
            {
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
          
                // The adapter parses fault_json again into its own list instead of reusing
                // _myFaultItem. It is kept on PageTUFaultListByLocationCode, where the click
                // handler below reads it back.
                PageTUFaultListByLocationCode._adapter = new FaultListFragment.FaultRecyclerViewAdapter(recyclerView.Context, fault_json, this.Activity.Resources, recyclerView);


                recyclerView.SetAdapter(PageTUFaultListByLocationCode._adapter);
               
                recyclerView.SetItemClickListener((rv, position, view) =>
                {
                    // Looks up the clicked position in the adapter's current (filtered) list.
                    if (PageTUFaultListByLocationCode._adapter._items[position].TicketNo != "" && PageTUFaultListByLocationCode._adapter._items[position].TicketNo != null)
                    {
                        var fm = Activity.FragmentManager.BeginTransaction();
                        var Dialog = new DialogFragments.CreateFaultDetailDialog(PageTUFaultListByLocationCode._adapter._items[position].TicketNo);
                        Dialog.SetStyle(DialogFragmentStyle.NoTitle, Resource.Style.MyDialogTheme);
                        Dialog.Show(fm, "Fault Info");

                    }
                    else
                    {
                        Toast.MakeText(Activity, "ไม่พบข้อมูล TicketNo", ToastLength.Short).Show();
                    }
                });

            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

    }
}
