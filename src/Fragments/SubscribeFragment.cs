/*
 * Fetches a list of subscribable channels, shows it in a RecyclerView and lets the user switch
 * each subscription on or off. OnCreateView inflates the list and calls loadData. loadData posts
 * the region and employee number to a service script and stores the JSON reply in jsonData.
 * SetUpRecyclerView hands that string to a new adapter, which parses it again. The adapter binds
 * each row's switch and "more" button; a switch change posts the channel ID and an on/off value to
 * another script. A Filter narrows the rows by text, and errors are logged through
 * SendErrorException with pageCode and a line number.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using ICharSequence = Java.Lang.ICharSequence;
using AndroidX.Fragment.App;
using Google.Android.Material.Tabs;

namespace CyviMex.Fragments
{
  public class SubscribeFragment : AndroidX.Fragment.App.Fragment
  {
    public AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout refreshLayout;

    private SubscribeToolRecyclerViewAdapter _adapter;
    private LinearLayoutManager _LayoutManager;
    /// <summary>
    /// Looked up inside the inflated RecyclerView in OnCreateView, so it is null when that view has
    /// no child with this id.
    /// </summary>
    public ViewPager My_viewPager;
    public TabLayout Mytabs;

    private RecyclerView my_recyclerView;

    /// <summary>
    /// Raw text of the last reply; the adapter parses this string itself, so lstData and the
    /// adapter's list are separate objects.
    /// </summary>
    private string jsonData;
    /// <summary>
    /// Sent with every error log from this fragment to identify the screen.
    /// </summary>
    private string pageCode = "M304-1";

    private List<ModelSubscribe> lstData;

    /// <summary>
    /// Set by the constructor or restored from Arguments in OnCreate; loadData compares it with
    /// "My" when picking the script name.
    /// </summary>
    public string SubscribeType = "";
    private newMyloading my_progressDialogMain = new newMyloading();
    public SubscribeFragment()
    {
    }

    /// <summary>
    /// Putting the value in Arguments as well as the field lets it survive when the system
    /// recreates the fragment through the parameterless constructor, where only the bundle is kept.
    /// </summary>
    public SubscribeFragment(string subType)
    {
      SubscribeType = subType;
      Arguments = new Bundle();
      Arguments.PutString("subType", subType);
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      // Passing the field as the default keeps its current value when the bundle has no "subType"
      // key.
      if (Arguments != null)
        SubscribeType = Arguments.GetString("subType", SubscribeType);
    }

    public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      // The layout's root view itself is used as the list; if the root is not a RecyclerView, the
      // cast gives null and the next line throws.
      var view = inflater.Inflate(Resource.Layout.SubscribeLayout, container, false) as RecyclerView;
      My_viewPager = view.FindViewById<ViewPager>(Resource.Id.SubscribeListview);
      my_recyclerView = view;
      // Loading runs on every view creation, so each return to this fragment fetches the list
      // again.
      loadData();

      return my_recyclerView;
    }

    public void loadData()
    {
      try
      {
        my_progressDialogMain.showProgress(Activity, "Loading Data...", false);
        var wclient = new WebClient();
        string subscribePhp = "getSubscribeItems.php";
        if (SubscribeType == "My")
        {
          subscribePhp = "getSubscribeItems.php";
        }
        System.Uri myUri = new Uri(GlobalVariable.ServicePath + subscribePhp);
        NameValueCollection myNameValueCollection = new NameValueCollection();
        myNameValueCollection.Add("RegionID", GlobalVariable.UserRegion);
        myNameValueCollection.Add("emp", GlobalVariable.UserEmployeeNo);
        // UploadValuesAsync returns at once; the reply is handled in the UploadValuesCompleted
        // handler.
        wclient.UploadValuesAsync(myUri, myNameValueCollection);
        // Activity is read when the reply arrives; if the fragment is no longer attached at that
        // point the reply is dropped.
        wclient.UploadValuesCompleted += (o, e) => Activity?.RunOnUiThread(() =>
        {
          try
          {
            // e.Result throws when the request failed, which sends control to the catch below:
            // progress hidden, toast shown, error logged.
            jsonData = System.Text.Encoding.UTF8.GetString(e.Result);

            // A reply of JSON null gives a null list, so the Count check throws and the same catch
            // path runs.
            lstData = JsonConvert.DeserializeObject<List<ModelSubscribe>>(jsonData);
            // Both branches build a new adapter, so an empty reply replaces any rows shown before;
            // only the empty case adds a toast.
            if (lstData.Count != 0)
            {
              SetUpRecyclerView(my_recyclerView);
            }
            else
            {
              SetUpRecyclerView(my_recyclerView);
              Android.Widget.Toast.MakeText(Activity, "ไม่พบข้อมูล", Android.Widget.ToastLength.Short).Show();
            }

            my_progressDialogMain.hideProgress();
          }
          catch (Exception ex)
          {
            my_progressDialogMain.hideProgress();
            Android.Widget.Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", Android.Widget.ToastLength.Short).Show();
            SendErrorException(ex);
          }
        });
      }
      catch (Exception ex)
      {
        SendErrorException(ex);
      }
    }

    void SetUpRecyclerView(RecyclerView recyclerView)
    {
      try
      {
        // The adapter gets the JSON string rather than lstData and deserializes its own list from
        // it.
        _adapter = new SubscribeToolRecyclerViewAdapter(Activity, jsonData, Resources, recyclerView);
        _LayoutManager = new LinearLayoutManager(Activity);
        recyclerView.SetLayoutManager(_LayoutManager);
        recyclerView.SetAdapter(_adapter);

        recyclerView.SetItemClickListener((rv, position, view) =>
        {
        });
      }
      catch (Exception ex)
      {
        SendErrorException(ex);
      }
    }

    private void SendErrorException(Exception ex)
    {
      try
      {
        // Frame 0 of the exception's trace is the method that threw; with file info requested,
        // GetFileLineNumber returns 0 when no debug symbols are available.
        int iLine = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
        // Any failure while logging is swallowed, so error reporting itself never throws to the
        // caller.
        new SendMobileDeviceErrorLog(Activity, pageCode, ex, iLine).Execute();
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// _items holds the rows on screen. _originalData is taken from _items the first time the
    /// filter runs, and each later search starts from that full list rather than from the previous
    /// result.
    /// </summary>
    public class SubscribeToolRecyclerViewAdapter : RecyclerView.Adapter, Android.Widget.IFilterable
    {
      private int mBackground;
      private List<ModelSubscribe> _originalData;
      private List<ModelSubscribe> _items;
      private Resources mResource;
      private readonly Android.Util.TypedValue mTypedValue = new Android.Util.TypedValue();
      private readonly Activity mcontext;
      private RecyclerView recyclerView;
      /// <summary>
      /// Counts rows with IsSubscribe equal to 1 at construction; switch changes do not update it.
      /// </summary>
      private int countSubscribe;

      public Android.Widget.Filter Filter { get; private set; }
      private newMyloading my_progressDialogMainUpload = new newMyloading();

      public SubscribeToolRecyclerViewAdapter(Activity context, string items, Resources res, RecyclerView recyclerView)
      {
        // Resolves the theme's selectable-item background attribute so its resource id can be kept
        // in mBackground.
        context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
        mBackground = mTypedValue.ResourceId;

        _items = JsonConvert.DeserializeObject<List<ModelSubscribe>>(items);
        countSubscribe = _items.Count(x => x.IsSubscribe == 1);

        mResource = res;
        mcontext = context;
        Filter = new SubscribeToolFilter(this);
        this.recyclerView = recyclerView;
      }
      public override int ItemCount
      {
        get { return _items.Count; }
      }

      public override long GetItemId(int position)
      {
        // Ids are plain positions, so a row's id changes when filtering reorders or shrinks
        // _items.
        return position;
      }
      public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
      {
        var dataHolder = holder as SubscribeToolViewHolder;
        // Holders are reused for other rows. Removing the previous bind's delegates first keeps
        // the old row's handler from firing on the Checked changes below and stops clicks from
        // stacking handlers.
        if (dataHolder.checkedHandler != null)
          dataHolder.mImStar.CheckedChange -= dataHolder.checkedHandler;
        if (dataHolder.moreHandler != null)
          dataHolder.btnMore.Click -= dataHolder.moreHandler;

        dataHolder.mTxtSubscribeTitleEN.Text = _items[position].channelName.ToString();
        dataHolder.mTxtSystemDescription.Text = _items[position].SystemDescription.ToString();
        dataHolder.mTxtIsFavorite.Text = _items[position].IsSubscribe.ToString();

        if (_items[position].lockApp == 1)
        {
          dataHolder.mLock.Visibility = Android.Views.ViewStates.Visible;
          dataHolder.mImStar.Enabled = false;
          // Earlier handlers are detached above, so setting Checked here posts no request.
          dataHolder.mImStar.Checked = true;
        }
        else
        {
          dataHolder.mLock.Visibility = Android.Views.ViewStates.Gone;
          dataHolder.mImStar.Enabled = true;
          // The switch shows on only when both IsSubscribe and IsFlag are 1; for example
          // IsSubscribe 1 with IsFlag 0 shows it off. Locked rows are handled above and always
          // show on and disabled.
          if (_items[position].IsSubscribe == 1 && _items[position].IsFlag == 1)
          {
            dataHolder.mImStar.Checked = true;
          }
          else
          {
            dataHolder.mImStar.Checked = false;
          }
        }
        var typeface = AndroidX.Core.Content.Resources.ResourcesCompat.GetFont(mcontext, Resource.Drawable.fontawesome);
        // This handler is kept on the holder so the next bind of a recycled row detaches it
        // before attaching its own.
        dataHolder.checkedHandler = (s, e) =>
        {
          string choiceVal;
          string choiceVal2;

          // Checked maps to "on" and the "Subscribe!" toast; unchecked maps to "off" and
          // "UnSubscribe!".
          if (e.IsChecked == true)
          {
            choiceVal = "on";
            choiceVal2 = "Subscribe!";
          }
          else
          {
            choiceVal = "off";
            choiceVal2 = "UnSubscribe!";
          }

          try
          {
            var wclient = new WebClient();

            System.Uri myUri = new Uri(GlobalVariable.ServicePath + "setSubscribeTool.php");
            NameValueCollection myNameValueCollection = new NameValueCollection();
            myNameValueCollection.Add("EmployeeNo", GlobalVariable.UserEmployeeNo);
            // position is the index captured at bind time and _items is read when the switch
            // changes, so the channel sent is whichever item sits at that index at that moment.
            myNameValueCollection.Add("ChannelID", _items[position].channelID.ToString());
            myNameValueCollection.Add("check", choiceVal);

            wclient.UploadValuesAsync(myUri, "POST", myNameValueCollection);

            wclient.UploadValuesCompleted += (o, e2) => mcontext.RunOnUiThread(() =>
            {
              try
              {
                var strResult = System.Text.Encoding.UTF8.GetString(e2.Result);

                // Success is a reply body of exactly "200"; any other text, including surrounding
                // whitespace, shows the alert. The two alert messages differ only in their final
                // digit, 1 for a non-200 reply and 2 for a failure reading the result.
                if (strResult != "200")
                {
                  AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                  alert.SetTitle("แจ้งเตือน");
                  alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่1");
                  alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                  {
                  });
                  var dialog = alert.Create();
                  dialog.Show();
                }
              }
              catch (Exception)
              {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                alert.SetTitle("แจ้งเตือน");
                alert.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่2");
                alert.SetPositiveButton("ปิด", (senderAlert, args) =>
                {
                });
                var dialog = alert.Create();
                dialog.Show();
              }
            });
          }
          catch (Exception)
          { }
          // The toast appears right after the request is queued, before any reply, so it reports
          // the requested change rather than the server's answer.
          Android.Widget.Toast.MakeText(mcontext, choiceVal2, Android.Widget.ToastLength.Short).Show();
        };
        dataHolder.mImStar.CheckedChange += dataHolder.checkedHandler;

        // Each click builds a fresh dialog from SubscribeLayoutMore, filled with the row's channel
        // name, description and owner; the close button cancels it.
        dataHolder.moreHandler = (s, e) =>
        {
          Dialog dialog = new Dialog(mcontext);
          dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
          dialog.SetContentView(Resource.Layout.SubscribeLayoutMore);
          // A transparent window background leaves only the layout's own drawn shape visible.
          dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
          var channelName = (TextView)dialog.FindViewById(Resource.Id.txtSubscribeTitleEN);
          var systemDescription = (TextView)dialog.FindViewById(Resource.Id.txtSystemDescription);
          var txtchannelOwner = (TextView)dialog.FindViewById(Resource.Id.txtchannelOwner);
          var btnClose = (Button)dialog.FindViewById(Resource.Id.btnPopClose);
          channelName.Text = _items[position].channelName.ToString();
          systemDescription.Text = _items[position].SystemDescription.ToString();
          txtchannelOwner.Text = _items[position].channelOwner.ToString();
          btnClose.Click += (s2, e2) =>
          {
            dialog.Cancel(); 
          };
          dialog.Show();
        };
        dataHolder.btnMore.Click += dataHolder.moreHandler;
      }
      public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
      {
        // Every row uses the same layout; viewType is not consulted.
        var itemView = LayoutInflater.From(parent.Context).
                    Inflate(Resource.Layout.item_SubscribeList_toolsubscribe, parent, false);
        return new SubscribeToolViewHolder(itemView);
      }

      /// <summary>
      /// Caches a row's views. checkedHandler and moreHandler keep the delegates attached at the
      /// last bind so the next bind can detach exactly those.
      /// </summary>
      public class SubscribeToolViewHolder : RecyclerView.ViewHolder
      {
        public string mBoundString;
        public readonly View mView;
        public readonly TextView mTxtSystemDescription;
        public readonly TextView mTxtSubscribeTitleEN;
        public readonly Android.Widget.Switch mImStar;
        public readonly TextView mTxtIsFavorite;
        public readonly RelativeLayout itemMain;
        public readonly ImageView mLock;
        public readonly TextView btnMore;
        public EventHandler<CompoundButton.CheckedChangeEventArgs> checkedHandler;
        public EventHandler moreHandler;

        public SubscribeToolViewHolder(View view) : base(view)
        {
          mView = view;
          mTxtSystemDescription = view.FindViewById<TextView>(Resource.Id.txtSystemDescription);
          mTxtSubscribeTitleEN = view.FindViewById<TextView>(Resource.Id.txtSubscribeTitleEN);
          mImStar = view.FindViewById<Android.Widget.Switch>(Resource.Id.imStar);
          mLock = view.FindViewById<ImageView>(Resource.Id.itemLock);
          // The "more" button is a TextView found by the btnCollapse id.
          btnMore = view.FindViewById<TextView>(Resource.Id.btnCollapse);
          mTxtIsFavorite = view.FindViewById<TextView>(Resource.Id.txtIsFavorite);
          itemMain = view.FindViewById<RelativeLayout>(Resource.Id.itemContainerMain);
        }
      }
      private class SubscribeToolFilter : Android.Widget.Filter
      {
        private readonly SubscribeToolRecyclerViewAdapter _adapter;
        public SubscribeToolFilter(SubscribeToolRecyclerViewAdapter adapter)
        {
          _adapter = adapter;
        }
        /// <summary>
        /// Android runs this on a worker thread. A row matches when the lower-cased constraint is a
        /// substring of its lower-cased SystemDescription or channelName; for example "mail"
        /// matches a channel named "WebMail". A null constraint returns results with no values set.
        /// </summary>
        protected override FilterResults PerformFiltering(ICharSequence constraint)
        {
          var returnObj = new FilterResults();
          var results = new List<ModelSubscribe>();
          if (_adapter._originalData == null)
          {
            _adapter._originalData = _adapter._items;
          }
          if (constraint == null) return returnObj;

          if (_adapter._originalData != null && _adapter._originalData.Any())
          {
            results.AddRange(_adapter._originalData.Where(
                ModelSubscribe => ModelSubscribe.SystemDescription.ToLower().Contains((constraint.ToString().ToLower()))
                || ModelSubscribe.channelName.ToLower().Contains(constraint.ToString().ToLower())
                ));
          }
          // Rows are converted to Java objects because FilterResults carries Java values;
          // PublishResults converts them back with ToNetObject.
          returnObj.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
          returnObj.Count = results.Count;

          constraint.Dispose();

          return returnObj;
        }

        /// <summary>
        /// Android runs this on the UI thread. It replaces _items with the filtered rows and asks
        /// for a full rebind, since positions no longer line up with the earlier list.
        /// </summary>
        protected override void PublishResults(ICharSequence constraint, FilterResults results)
        {
          using (var values = results.Values)
            _adapter._items = values.ToArray<Java.Lang.Object>()
                .Select(r => r.ToNetObject<ModelSubscribe>()).ToList();

          _adapter.NotifyDataSetChanged();

          constraint.Dispose();
          results.Dispose();
        }
      }
    }
  }
}
