/*
 * Loads the oil bill items for one white label and one month choice from the server and lists them
 * in a pull-to-refresh view. The constructor turns the "this_month" choice into month "1" and any
 * other choice into "2", picks a matching label, and saves all four values in Arguments so
 * OnCreate can restore them. OnCreateView wires up the refresh gesture and starts the first load.
 * Each load posts the white label and month, parses the reply on the UI thread, and builds a new
 * adapter when the reply holds items. Failures while setting up a request or the list are sent to
 * the error log with this page's code.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using System;
using CyviMex.Models;
using System.Collections.Generic;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Android.OS;
using System.ComponentModel;
using Android.Graphics;
using CyviMex.Helpers;

namespace CyviMex.Fragments
{
    public class OilBillListFragment : Fragment
    {
        /// <summary>
        /// Parsed items of the last reply; used only to check whether it was empty, while the
        /// adapter receives the raw jsonString.
        /// </summary>
        List<OilBillItem> lstData;
        string localWhitlabel;
        string paramStat;
        string localMonth;
        private AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout refreshLayout;
        string textLabel;
        private RecyclerView recyclerView;
        string jsonString;
        string pageCode = "M106-9";


        public OilBillListFragment()
        {
        }

        /// <summary>
        /// paramStat must not be null, since Equals is called on it.
        /// </summary>
        public OilBillListFragment(string Whitlabel, string paramStat)
        {
            localWhitlabel = Whitlabel;
            this.paramStat = paramStat;

            if (paramStat.Equals("this_month"))
            {
                // "this_month" maps to month "1"; every other value, not only "last_month", maps
                // to "2".
                localMonth = (1).ToString();
                textLabel = "เดือนปัจุบัน";

            }
            else//last_month
            {
                textLabel = "เดือนก่อนหน้า";
                localMonth = (2).ToString();
            }
            // Saved so that a fragment recreated through the parameterless constructor gets the
            // same values back in OnCreate.
            Arguments = new Bundle();
            Arguments.PutString("localWhitlabel", localWhitlabel);
            Arguments.PutString("paramStat", paramStat);
            Arguments.PutString("localMonth", localMonth);
            Arguments.PutString("textLabel", textLabel);

        }
        /// <summary>
        /// Reloads into the current list. Call this only after OnCreateView; before that the list
        /// view is null, and setup would fail into the error report.
        /// </summary>
        public void InnitReload()
        {
            LoadData(recyclerView);
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Each value prefers Arguments and keeps the constructor's value when Arguments or the
            // key is missing.
            localWhitlabel = Arguments?.GetString("localWhitlabel", localWhitlabel) ?? localWhitlabel;
            paramStat = Arguments?.GetString("paramStat", paramStat) ?? paramStat;
            localMonth = Arguments?.GetString("localMonth", localMonth) ?? localMonth;
            textLabel = Arguments?.GetString("textLabel", textLabel) ?? textLabel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // This layout wraps the list in a SwipeRefreshLayout, which is found by id below.
                var view = inflater.Inflate(Resource.Layout.list_content_old, container, false);
                recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);

                refreshLayout = view.FindViewById<AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout>(Resource.Id.refreshLayout);
                refreshLayout.SetColorSchemeColors(new int[] { (int)Color.Red, (int)Color.Green, (int)Color.Blue, (int)Color.Yellow });
                refreshLayout.Refresh += RefreshLayout_Refresh;
                LoadData(recyclerView);



                return view;

            }
            catch
            {
                // Any failure while building the view falls back to the base Fragment's view.
                return base.OnCreateView(inflater, container, savedInstanceState);

            }

        }

        /// <summary>
        /// Starts a new load right away, then runs an empty background worker whose completion
        /// clears the refresh spinner. The spinner therefore does not wait for the reply.
        /// </summary>
        private void RefreshLayout_Refresh(object sender, EventArgs e)
        {
            BackgroundWorker work = new BackgroundWorker();
            LoadData(recyclerView);
            work.DoWork += Work_DoWork;
            work.RunWorkerCompleted += Work_RunWorkerCompleted;
            work.RunWorkerAsync();

        }

        private void Work_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            refreshLayout.Refreshing = false;
        }

        private void Work_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Shows no progress dialog. An empty reply shows a toast with textLabel appended and
        /// leaves any earlier adapter in place.
        /// </summary>
        void LoadData(RecyclerView recyclerView)
        {
            try
            {
                System.Net.WebClient _webClient = new System.Net.WebClient();
                Uri _serverURL = new Uri(GlobalVariable.ServicePath + "getOilBillListItem.php");

                System.Collections.Specialized.NameValueCollection rls = new System.Collections.Specialized.NameValueCollection();
                rls.Add("whitelabel", localWhitlabel);
                rls.Add("month", localMonth);
                // The request returns at once; the handler below runs when the reply arrives.
                _webClient.UploadValuesAsync(_serverURL, rls);
                _webClient.UploadValuesCompleted += (o, e) =>
                {
                    Activity?.RunOnUiThread(() =>
                    {
                        try
                        {

                            // A failed request makes e.Result throw, and the catch shows a toast
                            // instead.
                            jsonString = System.Text.Encoding.UTF8.GetString(e.Result);
                            lstData = JsonConvert.DeserializeObject<List<OilBillItem>>(jsonString);
                            if (lstData.Count != 0)
                            {
                                SetUpRecyclerView(recyclerView);
                            }
                            else
                            {
                                Toast.MakeText(Activity, "ไม่พบข้อมูล" + textLabel, ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
                        }
                    });
                };
            }
            catch (Exception e)
            {
                SendErrorException(e);

            }
        }
        void SetUpRecyclerView(RecyclerView recyclerView)
        {
            try
            {
                recyclerView.SetLayoutManager(new LinearLayoutManager(recyclerView.Context));
                // Each successful load sets a new adapter built from the raw JSON, the white label
                // and the month.
                recyclerView.SetAdapter(new OilBillListRecyclerViewAdapter(recyclerView.Context, jsonString, Resources, localWhitlabel, localMonth));
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }
        /// <summary>
        /// Reports the exception with this page's code and its innermost line number. Any failure
        /// while reporting is swallowed.
        /// </summary>
        void SendErrorException(Exception ex)
        {
            try
            {
                var line = new System.Diagnostics.StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                SendMobileDeviceErrorLog _log = new SendMobileDeviceErrorLog(Context, pageCode,
                 ex, line);
                _log.Execute();
            }
            catch (Exception)
            {

            }
        }
    }
}
