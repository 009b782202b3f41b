/*
 * Shows a list of inventory items in a RecyclerView and drives multi-item actions on them. The
 * constructor deserializes a JSON array into _items, which is the list on screen, and
 * _originalData, which the text filter searches. A long press toggles a selection mode that shows
 * checkboxes, starts an action mode and hides the support action bar. Checked items go into
 * selectedList, which the refill, transfer, use and reject methods read to build form posts to
 * server scripts. When a reply body is "200" the activity is recreated, and with it every piece of
 * state held here. Call setSelectMode(true) before the selection callbacks, because that is where
 * mActionMode is created.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content.Resources;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.BottomNavigation;
using Newtonsoft.Json;
using Square.Picasso;
using CyviMex.Helpers;

namespace CyviMex
{
    /// <summary>
    /// Implements IFilterable so a search input can call Filter to narrow the rows. Implements
    /// IItemClickListenerner so each row holder can send its clicks and long presses back to
    /// OnClick here.
    /// </summary>
    public class PIMRecyclerViewAdapter : RecyclerView.Adapter, IFilterable, IItemClickListenerner
    {
        /// <summary>
        /// Resource id of the theme's selectable item background. It is resolved once in the
        /// constructor and applied to every item row inflated in OnCreateViewHolder.
        /// </summary>
        private int mBackground;
        private readonly TypedValue mTypedValue = new TypedValue();
        /// <summary>
        /// Unfiltered source that PIMFilter searches. addItem appends to this list, not to _items.
        /// </summary>
        private List<ModelPimMy> _originalData;
        /// <summary>
        /// Rows currently shown; ItemCount, binding and selection counts all read this list.
        /// PublishResults swaps in a new list after each filter run.
        /// </summary>
        private List<ModelPimMy> _items;
        private Resources mResource;
        private readonly Activity mcontext;
        private RecyclerView recyclerView;
        public event EventHandler<int> mySelecChanged;
        /// <summary>
        /// ActionMode returned by StartActionMode in setSelectMode. FinishActionMode ends it.
        /// </summary>
        private ActionMode mode;
        /// <summary>
        /// True while selection mode is on. Binding shows checkboxes instead of the detail icon,
        /// and getMode returns "edit", while it is true.
        /// </summary>
        private bool isSelected;
        /// <summary>
        /// Created only when selection mode is switched on. Every title and header-checkbox update
        /// goes through it, so those paths throw before the first long press.
        /// </summary>
        private PIMSelectActionMode mActionMode;
        /// <summary>
        /// Items the user has checked. OnSelecChanged keeps at most one entry per itemTag, and the
        /// action dialogs copy this list before it is cleared.
        /// </summary>
        private List<ModelPimMy> selectedList = new List<ModelPimMy>();
        private BottomNavigationView bottomNavigationPIM;
        private SwipeRefreshLayout swrl;
        /// <summary>
        /// A null entry in _items is drawn as a loading row. A non-null entry is drawn as an item
        /// row.
        /// </summary>
        private readonly int VIEW_TYPE_ITEM = 0;
        private readonly int VIEW_TYPE_LOADING = 1;
        /// <summary>
        /// The location, employee and category groups below are filled by network callbacks. Each
        /// has a display-text list and a value list kept parallel, so one spinner index reads both.
        /// Later dialogs overwrite the lists shared by earlier ones.
        /// </summary>
        List<ModelPimLocation> lstLocation;
        List<string> LocationName;
        List<string> LocationNameVal;
        string Location;
        string LocationCode;
        List<KeyValuePair<string, string>> itemLocation;
        List<ModelPimEmployee> lstEmployee;
        List<string> EmployeeName;
        List<string> EmployeeNameVal;
        string Employee;
        string EmployeeCode;
        List<KeyValuePair<string, string>> itemEmployee;
        /// <summary>
        /// Unlike the location and employee lists, the category lists have no placeholder entry, so
        /// spinner index 0 is the first real category.
        /// </summary>
        List<ModelPimCategory> lstCategory;
        List<string> CategoryName;
        List<string> CategoryNameVal;
        string Category;
        string CategoryVal;
        string categoryEVal;
        List<KeyValuePair<string, string>> itemCategory;
        byte[] imageArray;
        Bitmap bitmappim;

        /// <summary>
        /// items must be a JSON array of ModelPimMy. The activity's layout must contain
        /// bottomNavigationPIM and swipeRefreshLayout, because both are used here and in every
        /// selection change.
        /// </summary>
        public PIMRecyclerViewAdapter(Activity context, string items, Resources res, RecyclerView recyclerView)
        {
            // Passing true resolves theme references, so ResourceId holds a drawable id that
            // SetBackgroundResource can use.
            context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
            mBackground = mTypedValue.ResourceId;
            _items = JsonConvert.DeserializeObject<List<ModelPimMy>>(items);
            // Both fields point to the same list object until the first filter run. Until then,
            // anything added to one shows in the other.
            _originalData = _items;
            isSelected = false;
            mResource = res;
            mcontext = context;
            Filter = new PIMFilter(this);
            bottomNavigationPIM = context.FindViewById<BottomNavigationView>(Resource.Id.bottomNavigationPIM);
            swrl = context.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            // The bottom navigation starts hidden, both slid down and Gone. It appears only once
            // at least one item is selected.
            hideBottomNavigationView(bottomNavigationPIM);
            bottomNavigationPIM.Visibility = ViewStates.Gone;
            this.recyclerView = recyclerView;
        }

        #region Filterable Setup  

        /// <summary>
        /// Assigned once in the constructor and read by whatever search control drives filtering.
        /// </summary>
        public Filter Filter
        {
            get;
            private set;
        }

        /// <summary>
        /// Case-insensitive substring filter over item tags and names. The worker step builds the
        /// matches and the UI step installs them as the visible rows.
        /// </summary>
        private class PIMFilter : Filter
        {
            private readonly PIMRecyclerViewAdapter _adapter;
            public PIMFilter(PIMRecyclerViewAdapter adapter)
            {
                this._adapter = adapter;
            }

            /// <summary>
            /// Android runs this step off the UI thread. An item matches when its lower-cased
            /// itemTag or itemName contains the lower-cased constraint, so "ab" matches the tag
            /// "XAB1", and an empty constraint matches every item.
            /// </summary>
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                FilterResults returnObj = new FilterResults();
                var returnList = new List<ModelPimMy>();
                // Falls back to the current rows when no source list exists yet, so the filter
                // always has something to search.
                if (_adapter._originalData == null) _adapter._originalData = _adapter._items;
                // A null constraint returns a FilterResults with no Values or Count set.
                if (constraint == null) return returnObj;
                if (_adapter._originalData != null && _adapter._originalData.Any())
                {
                    try
                    {
                        // The query runs lazily as AddRange consumes it. An item with a null tag
                        // or name throws inside the lambda, and the empty catch keeps whatever
                        // matched before that item.
                        returnList.AddRange(_adapter._originalData.Where(item => item.itemTag.ToLower().Contains(constraint.ToString().ToLower()) || item.itemName.ToLower().Contains(constraint.ToString().ToLower())));
                    }
                    catch (Exception)
                    {

                    }

                }

                // FilterResults.Values must be a Java object. Each model is wrapped with
                // ToJavaObject and later unwrapped with ToNetObject in PublishResults.
                returnObj.Values = FromArray(returnList.Select(r => r.ToJavaObject()).ToArray());
                returnObj.Count = returnList.Count;
                constraint.Dispose();
                return returnObj;
            }

            /// <summary>
            /// Runs on the UI thread. It replaces _items with a fresh list and leaves _originalData
            /// untouched, so the next filter run still searches the full set.
            /// </summary>
            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                using (var values = results.Values)
                    _adapter._items = values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<ModelPimMy>()).ToList();
                _adapter.NotifyDataSetChanged();
                constraint.Dispose();
                results.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Does nothing when no item is selected. Otherwise it opens a dialog listing a copy of the
        /// selection through PIMListViewAdapterInit, where the user enters an amount for each tag.
        /// The Set button posts EmpID, region and indexed TagList and numRefill pairs to
        /// saveQRRefill.php. Cancel closes the dialog, clears the selection and ends the action
        /// mode.
        /// </summary>
        public void RefillItem()
        {
            if (selectedList.Count() > 0)
            {
                try
                {
                    Dialog dialogRefill = new Dialog(mcontext);
                    dialogRefill.RequestWindowFeature(1);
                    dialogRefill.SetContentView(Resource.Layout.pimrefill);
                    // The dialog can only be left through its two buttons.
                    dialogRefill.SetCanceledOnTouchOutside(false);
                    dialogRefill.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);

                    ListView lstTagRefill = (ListView)dialogRefill.FindViewById(Resource.Id.lstPimRefill);
                    var btnSCE = (Button)dialogRefill.FindViewById(Resource.Id.btnSetRefill);
                    var btnCE = (Button)dialogRefill.FindViewById(Resource.Id.btnCancelRefill);

                    // The dialog's rows come from this copy, so the selectedList.Clear() after
                    // Show leaves the dialog contents unchanged.
                    List<ModelPimMy> listPIM = new List<ModelPimMy>();
                    listPIM.AddRange(selectedList);

                    PIMListViewAdapterInit TagListAdapter = new PIMListViewAdapterInit(mcontext, listPIM);
                    lstTagRefill.Adapter = TagListAdapter;

                    btnSCE.Click += (object ssbtnc1, EventArgs eebtnc1) =>
                    {
                        try
                        {
                            WebClient wc = new WebClient();
                            var uri = new Uri(GlobalVariable.ServicePath.ToString() + "saveQRRefill.php");
                            var data = new NameValueCollection();
                            data.Add("EmpID", GlobalVariable.UserEmployeeNo.ToString());
                            data.Add("region", GlobalVariable.UserRegion.ToString());

                            // Values are read from the ListView's child views, not from listPIM.
                            // GetChildAt only covers rows currently laid out, so rows that are
                            // not on screen are built from the adapter. Index i ties TagList[i]
                            // to numRefill[i].
                            for (int i = 0; i < lstTagRefill.Count; i++)
                            {
                                View vTag = lstTagRefill.GetChildAt(i - lstTagRefill.FirstVisiblePosition) ?? lstTagRefill.Adapter.GetView(i, null, lstTagRefill);
                                string Tag = ((TextView)vTag.FindViewById(Resource.Id.txtListPimT)).Text.ToString();
                                string TagAmount = ((TextView)vTag.FindViewById(Resource.Id.edtListPimRefill)).Text.ToString();

                                data.Add("TagList["+i+"]", Tag.ToString());
                                data.Add("numRefill[" + i + "]", TagAmount.ToString());
                            }
                            
                            // Sends the form. The completion handler below runs on a background
                            // thread, so every UI change is posted back with RunOnUiThread.
                            wc.UploadValuesAsync(uri, "POST", data);
                            wc.UploadValuesCompleted += (object oc5, UploadValuesCompletedEventArgs ec5) =>
                            {
                                mcontext.RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        // Reading Result rethrows when the upload failed. That
                                        // lands in the catch, which shows the same alert with a
                                        // different trailing digit.
                                        string result = Encoding.UTF8.GetString(ec5.Result);
                                        // Only a response body of exactly the text 200 is treated
                                        // as success. Any other body, including an empty one,
                                        // keeps the dialog open and shows a retry alert.
                                        if (result == "200")
                                        {
                                            dialogRefill.Cancel();
                                            Toast.MakeText(mcontext, String.Format("เพิ่มข้อมูลสำเร็จ"), ToastLength.Short).Show();
                                            selectedList.Clear();
                                            FinishActionMode();
                                            // Success clears the selection, ends the action mode
                                            // and then recreates the activity, so the list is
                                            // rebuilt from fresh data.
                                            RefreshData();
                                        }
                                        else
                                        {
                                            AndroidX.AppCompat.App.AlertDialog.Builder alertReprint = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                                            alertReprint.SetTitle("แจ้งเตือน");
                                            alertReprint.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่1");
                                            alertReprint.SetPositiveButton("ปิด", (senderAlert, args) =>
                                            {
                                                return;
                                            });
                                            Dialog dialogReceiveQRReprintAlert = alertReprint.Create();
                                            dialogReceiveQRReprintAlert.Show();
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        AndroidX.AppCompat.App.AlertDialog.Builder alertReprint = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                                        alertReprint.SetTitle("แจ้งเตือน");
                                        alertReprint.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่2");
                                        alertReprint.SetPositiveButton("ปิด", (senderAlert, args) =>
                                        {
                                            return;
                                        });
                                        Dialog dialogReceiveQRReprintAlert = alertReprint.Create();
                                        dialogReceiveQRReprintAlert.Show();
                                    }
                                });
                            };
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }
                    };

                    // Cancelling also drops the selection and leaves selection mode through
                    // FinishActionMode. isSelected itself is not reset here.
                    btnCE.Click += (object scbtnc1, EventArgs ecbtnc1) =>
                    {
                        dialogRefill.Cancel();
                        selectedList.Clear();
                        FinishActionMode();
                    };

                    dialogRefill.Show();

                }
                catch (Exception ex)
                {
                    SendErrorException(ex);
                }

                // Runs right after the dialog is shown, while it is still open. From here on the
                // dialog's Set handler works from the row views, not from selectedList.
                selectedList.Clear();

            }
        }

        /// <summary>
        /// Does nothing when no item is selected. Otherwise it opens a transfer dialog listing a
        /// copy of the selection, with a location spinner and an employee spinner filled
        /// asynchronously from getQRLocation.php and getQREmployee.php for the user's region. The
        /// confirm button posts both chosen codes and the tag and quantity of each row to
        /// saveQRTransfer.php.
        /// </summary>
        public void TransferItem()
        {
            if (selectedList.Count() > 0)
            {
                try
                {
                    Dialog dialogTransfer = new Dialog(mcontext);
                    dialogTransfer.RequestWindowFeature(1);
                    dialogTransfer.SetContentView(Resource.Layout.pimtransfer);
                    dialogTransfer.SetCanceledOnTouchOutside(false);
                    dialogTransfer.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);

                    ListView lstTag = (ListView)dialogTransfer.FindViewById(Resource.Id.lstPimTransfer);
                    var spnEmployee = (Com.Toptoche.Searchablespinnerlibrary.SearchableSpinner)dialogTransfer.FindViewById(Resource.Id.spnPimTransfer);
                    var spnLocation = (Com.Toptoche.Searchablespinnerlibrary.SearchableSpinner)dialogTransfer.FindViewById(Resource.Id.spnPimLocationBack);

                    var btnSCE = (Button)dialogTransfer.FindViewById(Resource.Id.btnCategory);
                    var btnCE = (Button)dialogTransfer.FindViewById(Resource.Id.btnBackCategory);


                    List<ModelPimMy> listPIM = new List<ModelPimMy>();
                    listPIM.AddRange(selectedList);
                    PIMListViewAdapter TagListAdapter = new PIMListViewAdapter(mcontext, listPIM);
                    lstTag.Adapter = TagListAdapter;

                    spnEmployee.SetTitle("Select Employee");
                    spnLocation.SetTitle("Select Location");

                    //Location

                    if (spnLocation.Visibility != ViewStates.Gone)
                    {
                        try
                        {
                            WebClient wc = new WebClient();
                            var uri = new Uri(GlobalVariable.ServicePath.ToString() + "getQRLocation.php");
                            var data = new NameValueCollection();
                            data.Add("region", GlobalVariable.UserRegion);
                            // Calling UploadValuesAsync without a method name makes WebClient send
                            // a POST.
                            wc.UploadValuesAsync(uri, data);
                            wc.UploadValuesCompleted += (object o2, UploadValuesCompletedEventArgs e2) =>
                            {
                                mcontext.RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        string response = Encoding.UTF8.GetString(e2.Result);
                                        lstLocation = JsonConvert.DeserializeObject<List<ModelPimLocation>>(response);

                                        // Index 0 is the placeholder, and its value is empty. The
                                        // confirm handler reads an empty value as nothing chosen.
                                        LocationName = new List<string>();
                                        LocationNameVal = new List<string>();

                                        LocationName.Add("-- Select Location --");
                                        LocationNameVal.Add("");

                                        for (int i = 0; i < lstLocation.Count; i++)
                                        {
                                            // The spinner shows code and name joined by a dash,
                                            // and the value list keeps only the code. For example,
                                            // SHOP_CODE S01 with SHOP_NAME Main shows as S01-Main
                                            // with the value S01.
                                            Location = lstLocation[i].SHOP_CODE + "-" + lstLocation[i].SHOP_NAME;
                                            LocationCode = lstLocation[i].SHOP_CODE;

                                            // The one-pair list and the two foreach loops together
                                            // add exactly one text and one value per record. This
                                            // keeps LocationName and LocationNameVal the same
                                            // length, so spinner positions line up with values.
                                            itemLocation = new List<KeyValuePair<string, string>>()
                                            {
                                                new KeyValuePair<string, string>(Location.ToString(), LocationCode.ToString())
                                            };

                                            foreach (var type1 in itemLocation)
                                            {
                                                LocationName.Add(type1.Key);
                                            }

                                            foreach (var type2 in itemLocation)
                                            {
                                                LocationNameVal.Add(type2.Value);
                                            }

                                        }
                                        var dataAdapterLocation = new ArrayAdapter<string>(mcontext, Resource.Layout.spinner_item_l, LocationName);
                                        dataAdapterLocation.SetDropDownViewResource(Resource.Layout.spinner_item);
                                        spnLocation.Adapter = dataAdapterLocation;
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

                    //Employee

                    if (spnEmployee.Visibility != ViewStates.Gone)
                    {
                        try
                        {
                            WebClient wc = new WebClient();
                            var uri = new Uri(GlobalVariable.ServicePath.ToString() + "getQREmployee.php");
                            var data = new NameValueCollection();
                            data.Add("region", GlobalVariable.UserRegion);
                            wc.UploadValuesAsync(uri, data);
                            wc.UploadValuesCompleted += (object o2, UploadValuesCompletedEventArgs e2) =>
                            {
                                mcontext.RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        string response = Encoding.UTF8.GetString(e2.Result);
                                        lstEmployee = JsonConvert.DeserializeObject<List<ModelPimEmployee>>(response);

                                        EmployeeName = new List<string>();
                                        EmployeeNameVal = new List<string>();

                                        EmployeeName.Add("-- Select Employee --");
                                        EmployeeNameVal.Add("");

                                        for (int i = 0; i < lstEmployee.Count; i++)
                                        {
                                            // Employee entries follow the same pattern: displayed
                                            // as Empid-thai_name with Empid as the value, after a
                                            // placeholder at index 0.
                                            Employee = lstEmployee[i].Empid + "-" + lstEmployee[i].thai_name;
                                            EmployeeCode = lstEmployee[i].Empid;

                                            itemEmployee = new List<KeyValuePair<string, string>>()
                                            {
                                                new KeyValuePair<string, string>(Employee.ToString(), EmployeeCode.ToString())
                                            };

                                            foreach (var type1 in itemEmployee)
                                            {
                                                EmployeeName.Add(type1.Key);
                                            }

                                            foreach (var type2 in itemEmployee)
                                            {
                                                EmployeeNameVal.Add(type2.Value);
                                            }

                                        }
                                        var dataAdapterEmployee = new ArrayAdapter<string>(mcontext, Resource.Layout.spinner_item_l, EmployeeName);
                                        dataAdapterEmployee.SetDropDownViewResource(Resource.Layout.spinner_item);
                                        spnEmployee.Adapter = dataAdapterEmployee;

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

                    // The chosen codes are read by spinner position from the parallel value lists.
                    // If the lists have not arrived yet, the lookup throws and goes to
                    // SendErrorException instead of posting.
                    btnSCE.Click += (object sbtnc, EventArgs ebtnc) =>
                    {
                        try
                        {
                            var selectedTypeCodeEmp = EmployeeNameVal[spnEmployee.SelectedItemPosition];
                            var selectedTypeCodeLocation = LocationNameVal[spnLocation.SelectedItemPosition];

                            // Both spinners must be off their placeholder. Otherwise only a toast
                            // is shown and nothing is sent.
                            if (selectedTypeCodeEmp != "" && selectedTypeCodeLocation != "")
                            {
                                WebClient wc = new WebClient();
                                var uri = new Uri(GlobalVariable.ServicePath.ToString() + "saveQRTransfer.php");
                                var data = new NameValueCollection();
                                data.Add("EmpID", GlobalVariable.UserEmployeeNo.ToString());
                                data.Add("region", GlobalVariable.UserRegion.ToString());
                                data.Add("selTargetEmployeeNo", selectedTypeCodeEmp.ToString());
                                data.Add("selTargetLocation", selectedTypeCodeLocation.ToString());

                                // Same row lookup as refill. transferTagList[i]
                                // pairs with numTransfer[i].
                                for (int i = 0; i < lstTag.Count; i++)
                                {
                                    View vTag = lstTag.GetChildAt(i - lstTag.FirstVisiblePosition) ?? lstTag.Adapter.GetView(i, null, lstTag);
                                    string Tag = ((TextView)vTag.FindViewById(Resource.Id.txtListPimTag)).Text.ToString();
                                    string NewNum = ((TextView)vTag.FindViewById(Resource.Id.edtListPimDesc)).Text.ToString();

                                    data.Add("transferTagList[" + i + "]", Tag.ToString());
                                    data.Add("numTransfer[" + i + "]", NewNum.ToString());
                                }

                                wc.UploadValuesAsync(uri, "POST", data);
                                wc.UploadValuesCompleted += (object opu1, UploadValuesCompletedEventArgs epu1) =>
                                {
                                    mcontext.RunOnUiThread(() =>
                                    {
                                        try
                                        {
                                            string result = Encoding.UTF8.GetString(epu1.Result);
                                            if (result == "200")
                                            {
                                                dialogTransfer.Cancel();
                                                Toast.MakeText(mcontext, String.Format("Transfer Success"), ToastLength.Short).Show();
                                                selectedList.Clear();
                                                FinishActionMode();
                                                RefreshData();
                                            }
                                            else
                                            {
                                                AndroidX.AppCompat.App.AlertDialog.Builder alertReprint = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                                                alertReprint.SetTitle("แจ้งเตือน");
                                                alertReprint.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่1");
                                                alertReprint.SetPositiveButton("ปิด", (senderAlert, args) =>
                                                {
                                                    return;
                                                });
                                                Dialog dialogReceiveQRReprintAlert = alertReprint.Create();
                                                dialogReceiveQRReprintAlert.Show();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Any failure while reading the reply here shows a
                                            // toast instead of an alert, and the dialog stays
                                            // open.
                                            Toast.MakeText(mcontext, String.Format("ไม่สามารถลบข้อมูลได้"), ToastLength.Short).Show();
                                        }
                                    });
                                };
                            }
                            else
                            {
                                Toast.MakeText(mcontext, String.Format("กรุณากรอกข้อมูลให้ครบถ้วน"), ToastLength.Short).Show();
                            }
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }
                    };

                    // Backing out closes the dialog, drops the selection and ends the action mode,
                    // as in the refill dialog.
                    btnCE.Click += (object sbtnc1, EventArgs ebtnc1) =>
                    {
                        dialogTransfer.Cancel();
                        selectedList.Clear();
                        FinishActionMode();
                    };

                    dialogTransfer.Show();

                }
                catch (Exception ex)
                {
                    SendErrorException(ex);
                }

                selectedList.Clear();

            }
        }

        /// <summary>
        /// Does nothing when no item is selected. Otherwise it opens a usage dialog listing a copy
        /// of the selection. The confirm button posts every row's tag, shown amount and entered
        /// number to saveQRUseage.php, and on a 200 reply closes the dialog and recreates the
        /// activity.
        /// </summary>
        public void UseItem()
        {
            if (selectedList.Count() > 0)
            {
                try
                {
                    Dialog dialogUse = new Dialog(mcontext);
                    dialogUse.RequestWindowFeature(1);
                    dialogUse.SetContentView(Resource.Layout.pimuse);
                    dialogUse.SetCanceledOnTouchOutside(false);
                    dialogUse.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);

                    ListView lstTag = (ListView)dialogUse.FindViewById(Resource.Id.lstPimUse);
                    var btnSCE = (Button)dialogUse.FindViewById(Resource.Id.btnUse);
                    var btnCE = (Button)dialogUse.FindViewById(Resource.Id.btnUseBack);

                    List<ModelPimMy> listPIM = new List<ModelPimMy>();
                    listPIM.AddRange(selectedList);
                    PIMListViewAdapter TagListAdapter = new PIMListViewAdapter(mcontext, listPIM);
                    lstTag.Adapter = TagListAdapter;

                    btnSCE.Click += (object sbtnc, EventArgs ebtnc) =>
                    {
                        try
                        {
                            WebClient wc = new WebClient();
                            var uri = new Uri(GlobalVariable.ServicePath.ToString() + "saveQRUseage.php");
                            var data = new NameValueCollection();
                            data.Add("EmpID", GlobalVariable.UserEmployeeNo.ToString());
                            data.Add("region", GlobalVariable.UserRegion.ToString());

                            // Rows are read the same way as in the refill dialog. Tag[i],
                            // Amount[i] and NewNum[i] describe one row: the amount is the text
                            // displayed and the new number is what the user typed.
                            for (int i = 0; i < lstTag.Count; i++)
                            {
                                View vTag = lstTag.GetChildAt(i - lstTag.FirstVisiblePosition) ?? lstTag.Adapter.GetView(i, null, lstTag);
                                string Tag = ((TextView)vTag.FindViewById(Resource.Id.txtListPimTag)).Text.ToString();
                                string NumAmount = ((TextView)vTag.FindViewById(Resource.Id.txtListPimAmount)).Text.ToString();
                                string NewNum = ((TextView)vTag.FindViewById(Resource.Id.edtListPimDesc)).Text.ToString();

                                data.Add("Tag[" + i + "]", Tag.ToString());
                                data.Add("Amount[" + i + "]", NumAmount.ToString());
                                data.Add("NewNum[" + i + "]", NewNum.ToString());
                            }

                            wc.UploadValuesAsync(uri, "POST", data);
                            wc.UploadValuesCompleted += (object opu1, UploadValuesCompletedEventArgs epu1) =>
                            {
                                mcontext.RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        string result = Encoding.UTF8.GetString(epu1.Result);
                                        if (result == "200")
                                        {
                                            dialogUse.Cancel();
                                            Toast.MakeText(mcontext, String.Format("Usage Success"), ToastLength.Short).Show();
                                            selectedList.Clear();
                                            FinishActionMode();
                                            RefreshData();
                                        }
                                        else
                                        {
                                            AndroidX.AppCompat.App.AlertDialog.Builder alertReprint = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                                            alertReprint.SetTitle("แจ้งเตือน");
                                            alertReprint.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่1");
                                            alertReprint.SetPositiveButton("ปิด", (senderAlert, args) =>
                                            {
                                                return;
                                            });
                                            Dialog dialogReceiveQRReprintAlert = alertReprint.Create();
                                            dialogReceiveQRReprintAlert.Show();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Toast.MakeText(mcontext, String.Format("ไม่สามารถลบข้อมูลได้"), ToastLength.Short).Show();
                                    }
                                });
                            };
                        }
                        catch (Exception ex)
                        {
                            SendErrorException(ex);
                        }
                    };

                    btnCE.Click += (object sbtnc1, EventArgs ebtnc1) =>
                    {
                        dialogUse.Cancel();
                        selectedList.Clear();
                        FinishActionMode();
                    };

                    dialogUse.Show();

                }
                catch (Exception ex)
                {
                    SendErrorException(ex);
                }

                selectedList.Clear();

            }
        }

        /// <summary>
        /// Asks for confirmation first. Only the positive button checks the selection and posts.
        /// Unlike the dialog actions, tags and amounts come from the selected model objects, not
        /// from row views, and the selection stays in place until a success reply or the negative
        /// button.
        /// </summary>
        public void RejectItem()
        {
            AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
            alert.SetTitle("แจ้งเตือน");
            alert.SetMessage("คุณต้องการ Reject ข้อมูลใช่หรือไม่");
            alert.SetPositiveButton("ตกลง", (senderAlert, args) =>
            {
                if (selectedList.Count() > 0)
                {
                    try
                    {
                        WebClient wc = new WebClient();
                        var uri = new Uri(GlobalVariable.ServicePath.ToString() + "saveQRReject.php");
                        var data = new NameValueCollection();
                        data.Add("EmpID", GlobalVariable.UserEmployeeNo.ToString());
                        data.Add("region", GlobalVariable.UserRegion.ToString());

                        // i and a count separately, but both loops walk selectedList in the same
                        // order, so Tag[k] and Amount[k] belong to the same item. With two items
                        // the form carries Tag[0], Tag[1], Amount[0] and Amount[1].
                        int i = 0;
                        int a = 0;

                        string upload = "POST";

                        var resultTag = from x in selectedList
                                     select new { itemTag = (x.itemTag).ToString() };
                        foreach (var itemst in resultTag)
                        {
                            data.Add("Tag[" + i + "]", itemst.itemTag);
                            i++;
                        }

                        var selectedRows = from x in selectedList
                                     select new { amount = (x.amount).ToString()};
                        foreach (var selectedRow in selectedRows)
                        {
                            data.Add("Amount[" + a + "]", selectedRow.amount);
                            a++;
                        }

                        // upload holds the method name. The reply handling mirrors the other
                        // actions, with a success toast instead of closing a dialog.
                        wc.UploadValuesAsync(uri, upload, data);
                        wc.UploadValuesCompleted += (object opu1, UploadValuesCompletedEventArgs epu1) =>
                        {
                            mcontext.RunOnUiThread(() =>
                            {
                                try
                                {
                                    string result = Encoding.UTF8.GetString(epu1.Result);
                                    if (result == "200")
                                    {
                                        Toast.MakeText(mcontext, String.Format("Reject Success"), ToastLength.Short).Show();
                                        selectedList.Clear();
                                        FinishActionMode();
                                        RefreshData();
                                    }
                                    else
                                    {
                                        AndroidX.AppCompat.App.AlertDialog.Builder alertReprint = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                                        alertReprint.SetTitle("แจ้งเตือน");
                                        alertReprint.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่1");
                                        alertReprint.SetPositiveButton("ปิด", (senderAlert2, args2) =>
                                        {
                                            return;
                                        });
                                        Dialog dialogReceiveQRReprintAlert = alertReprint.Create();
                                        dialogReceiveQRReprintAlert.Show();
                                    }

                                }
                                catch (Exception ex)
                                {
                                    Toast.MakeText(mcontext, String.Format("ไม่สามารถลบข้อมูลได้"), ToastLength.Short).Show();
                                }
                            });
                        };
                    }
                    catch (Exception ex)
                    {
                        SendErrorException(ex);
                    }
                }
            });
            // Declining clears the selection and ends the action mode without contacting the
            // server.
            alert.SetNegativeButton("ไม่", (sender1, args1) =>
            {
                alert.Dispose();
                selectedList.Clear();
                FinishActionMode();
            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }


        /// <summary>
        /// Recreate destroys and rebuilds the activity, so this adapter and all its fields,
        /// including any filter and selection, are discarded.
        /// </summary>
        public void RefreshData()
        {
            mcontext.Recreate();
        }

        /// <summary>
        /// A null argument appends a null entry to _items, which GetItemViewType reports as a
        /// loading row. A JSON argument is deserialized and appended to _originalData, and it
        /// appears in _items too only while both fields still share one list. No change
        /// notification is raised here.
        /// </summary>
        public void addItem(String items)
        {
            if (items == null)
            {
                _items.Add(null);
            }
            else
            {
                var _itemsRT = JsonConvert.DeserializeObject<List<ModelPimMy>>(items);
                if (_itemsRT.Count != 0)
                {
                    _originalData.AddRange(_itemsRT);
                }
            }

        }

        /// <summary>  
        /// Remove item at specified position  
        /// </summary>  
        /// <param name="pos"></param>  
        public void removeItem(int pos)
        {
            // Touches only _items and raises no notification. A position outside the list throws
            // ArgumentOutOfRangeException.
            _items.RemoveAt(pos);
        }

        /// <summary>
        /// Reports an exception with the line number of its top stack frame, which is 0 when no
        /// line information is available. It uses SendMobileDeviceErrorLog under the PIM label, and
        /// any failure during reporting is swallowed so this method never throws to its callers.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                var frame = new StackTrace(ex, true).GetFrame(0).GetFileLineNumber();
                SendMobileDeviceErrorLog sendMobileDeviceErrorLog = new SendMobileDeviceErrorLog(mcontext, "PIM", ex, frame);
                sendMobileDeviceErrorLog.Execute();
            }
            catch (Exception ex1)
            {
            }
        }

        /// <summary>
        /// Slides the bar down by its minimum height over 300 ms. Callers also set Gone, because
        /// the slide alone may not move it fully off screen.
        /// </summary>
        public void hideBottomNavigationView(BottomNavigationView view)
        {
            view.ClearAnimation();
            view.Animate().TranslationY(view.MinimumHeight).SetDuration(300);
        }

        /// <summary>
        /// Moves the bar back to its resting position. Callers set Visible around this so the slide
        /// can be seen.
        /// </summary>
        public void showBottomNavigationView(BottomNavigationView view)
        {
            view.ClearAnimation();
            view.Animate().TranslationY(0).SetDuration(300);
        }

        /// <summary>
        /// Reads _items directly and throws when it is null. getItemCount returns 0 in that case.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                return _items.Count;
            }
        }

        // Total of list items  
        public int getItemCount()
        {
            return _items == null ? 0 : _items.Count;
        }

        /// <summary>
        /// Size of the unfiltered list. It differs from getItemCount once a filter has narrowed the
        /// rows.
        /// </summary>
        public int getItemOriginaCount()
        {
            return _originalData == null ? 0 : _originalData.Count;
        }

        /// <summary>
        /// The id is the row position itself, so it changes when filtering or removal shifts the
        /// rows.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

       

        /// <summary>
        /// Reports "edit" while selection mode is on and "read" otherwise.
        /// </summary>
        public string getMode()
        {
            if (isSelected)
            {
                return "edit";
            }
            else
            {
                return "read";
            }
        }

        // Return the view type of the item at position for the purposes of view recycling.  
        public override int GetItemViewType(int position)
        {
            if (_items[position] != null)
            {
                return VIEW_TYPE_ITEM;
            }
            else
            {
                return VIEW_TYPE_LOADING;
            }
        }

        // Return the view type of the item at position for the purposes of view recycling.  
        public int getItemViewType(int position)
        {

            if (_items[position] != null)
            {
                return VIEW_TYPE_ITEM;
            }
            else
            {
                return VIEW_TYPE_LOADING;
            }
        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
        }

        // Replace the contents of a view (invoked by the layout manager)  
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

            try
            {
                if (holder is PIMViewHolder)
                {
                    itemItemRows((PIMViewHolder)holder, position);
                }
                else if (holder is LoadingViewHolder)
                {
                    showLoadingView((LoadingViewHolder)holder, position);
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// The loading row needs no data, so nothing is bound.
        /// </summary>
        private void showLoadingView(LoadingViewHolder viewHolder, int position)
        {

        }

        // Replace the contents of a view (invoked by the layout manager)  
        private void itemItemRows(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                var DataHolder = viewHolder as PIMViewHolder;
                DataHolder.txtItemTag.Text = _items[position].itemTag.ToString();
                DataHolder.txtItemDescription.Text = _items[position].itemName.ToString();
                DataHolder.txtItemAmount.Text = _items[position].amount.ToString();

                var itemTag = DataHolder.txtItemTag.Text.ToString().Replace("PIMINV://", "");

                Android.Net.Uri myPicUri = Android.Net.Uri.Parse("https://photos.example/pim/showInventoryPhoto.php?itemTag=" + itemTag.ToString());

                // Picasso loads the photo asynchronously. The PleaseWait drawable is shown while
                // loading and again if the load fails.
                Picasso.With(mcontext)
                    .Load(myPicUri)
                    .Placeholder(Resource.Drawable.PleaseWait)
                    .Error(Resource.Drawable.PleaseWait)
                    .Into(DataHolder.imIcon);

                // Opens a larger view of the photo with its tag. The tag is read from the holder's
                // text when the click happens, so it always matches the row the holder shows at
                // that moment.
                EventHandler photoHandler = (object imc1, EventArgs ime1) =>
                {
                    Dialog dialogReceiveImages = new Dialog(mcontext);
                    dialogReceiveImages.RequestWindowFeature(1);
                    dialogReceiveImages.SetContentView(Resource.Layout.receiveqrphoto);
                    dialogReceiveImages.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);
                    ImageView ImageQRView = (ImageView)dialogReceiveImages.FindViewById(Resource.Id.imQRReceiveAsset);
                    TextView txtTagNumberReceiveDataAdapter = (TextView)dialogReceiveImages.FindViewById(Resource.Id.txtTagNumberReceiveAsset);

                    try
                    {
                        var itemTagPhoto = DataHolder.txtItemTag.Text.ToString().Replace("PIMINV://", "");

                        Android.Net.Uri myPicUriPhoto = Android.Net.Uri.Parse("https://photos.example/pim/showInventoryPhoto.php?itemTag=" + itemTagPhoto.ToString());

                        Picasso.With(mcontext)
                            .Load(myPicUriPhoto)
                            .Placeholder(Resource.Drawable.PleaseWait)
                            .Error(Resource.Drawable.PleaseWait)
                            .Into(ImageQRView);


                        txtTagNumberReceiveDataAdapter.Text = DataHolder.txtItemTag.Text.ToString();
                        dialogReceiveImages.Show();
                    }
                    catch (Exception ex)
                    {
                        SendErrorException(ex);
                    }
                };
                // Detaching the previous handler keeps a recycled holder from stacking handlers.
                // Without it, one tap would open a dialog for every past bind. Removing a null
                // handler does nothing.
                DataHolder.imIcon.Click -= DataHolder.photoClickHandler;
                DataHolder.photoClickHandler = photoHandler;
                DataHolder.imIcon.Click += photoHandler;

                var typeFaceContent = ResourcesCompat.GetFont(mcontext, Resource.Font.prompt_light);

                // Each bind points the holder's click and long-click forwarding at this adapter.
                DataHolder.SetItemClickListener(this);

                // In selection mode the checkbox replaces the detail icon and shows whether an
                // item with this itemTag is in selectedList. Assigning Checked raises
                // CheckedChange when the value changes, which reaches OnSelecChanged. The value
                // assigned always matches selectedList, so that call finds nothing to add and
                // nothing to remove.
                if (isSelected == true)
                {
                    if (selectedList.Where(x => x.itemTag == (_items[position].itemTag)).Count() > 0)
                    {
                        DataHolder.chkCheckPim.Checked = true;
                        DataHolder.chkCheckPim.Visibility = ViewStates.Visible;
                        DataHolder.LiDetailPIM.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        DataHolder.chkCheckPim.Checked = false;
                        DataHolder.chkCheckPim.Visibility = ViewStates.Visible;
                        DataHolder.LiDetailPIM.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    // In read mode the checkbox is hidden and the detail icon opens an edit dialog
                    // for the item.
                    DataHolder.chkCheckPim.Checked = false;
                    DataHolder.chkCheckPim.Visibility = ViewStates.Gone;
                    DataHolder.LiDetailPIM.Visibility = ViewStates.Visible;

                    // Builds the edit dialog when the detail icon is tapped. The fields are
                    // pre-filled from the row, the category spinner is loaded from
                    // getQRCategory.php, and saving posts the edited fields to saveQRAsset.php.
                    EventHandler detailHandler = (object LIP1, EventArgs LIPE1) =>
                    {
                        Dialog dialogEdit = new Dialog(mcontext);
                        dialogEdit.RequestWindowFeature(1);
                        dialogEdit.SetContentView(Resource.Layout.pimregisteredit);
                        dialogEdit.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);
                        dialogEdit.SetCanceledOnTouchOutside(false);

                        ImageView imQAssetEdit = (ImageView)dialogEdit.FindViewById(Resource.Id.imPIMPhotoEdit);
                        EditText txtQRAssetNameEdit = (EditText)dialogEdit.FindViewById(Resource.Id.edtPIMNameEdit);
                        EditText txtQRAssetDescEdit = (EditText)dialogEdit.FindViewById(Resource.Id.edtPIMDescriptionEdit);
                        EditText txtQRPerPieceEdit = (EditText)dialogEdit.FindViewById(Resource.Id.edtPIMPriceEdit);
                        EditText txtQRAnotherEdit = (EditText)dialogEdit.FindViewById(Resource.Id.edtPIMOthersEdit);
                        var btnSCE = (Button)dialogEdit.FindViewById(Resource.Id.btnPIMEdit);
                        var btnCE = (Button)dialogEdit.FindViewById(Resource.Id.btnPIMCancel);
                        Com.Toptoche.Searchablespinnerlibrary.SearchableSpinner spnCategoryEdit = (Com.Toptoche.Searchablespinnerlibrary.SearchableSpinner)dialogEdit.FindViewById(Resource.Id.spnPIMCategoryEdit);
                        spnCategoryEdit.SetTitle("Select Category");

                        var itemTagEdit = DataHolder.txtItemTag.Text.ToString().Replace("PIMINV://", "");

                        Android.Net.Uri myPicUriEdit = Android.Net.Uri.Parse("https://photos.example/pim/showInventoryPhoto.php?itemTag=" + itemTagEdit.ToString());

                        Picasso.With(mcontext)
                            .Load(myPicUriEdit)
                            .Placeholder(Resource.Drawable.PleaseWait)
                            .Error(Resource.Drawable.PleaseWait)
                            .Into(imQAssetEdit);

                        // The name field is pre-filled from the itemName text shown in the row.
                        txtQRAssetNameEdit.Text = DataHolder.txtItemDescription.Text.ToString();
                        // The description field gets the same itemName text as the name field, and
                        // the price field gets the amount text.
                        txtQRAssetDescEdit.Text = DataHolder.txtItemDescription.Text.ToString();
                        txtQRPerPieceEdit.Text = DataHolder.txtItemAmount.Text.ToString();

                        // Category

                        if (spnCategoryEdit.Visibility != ViewStates.Gone)
                        {
                            try
                            {
                                WebClient wc = new WebClient();
                                var uri = new Uri(GlobalVariable.ServicePath.ToString() + "getQRCategory.php");
                                var data = new NameValueCollection();
                                // The category request sends an empty form, with no region.
                                wc.UploadValuesAsync(uri, data);
                                wc.UploadValuesCompleted += (object oce1, UploadValuesCompletedEventArgs ece1) =>
                                {
                                    mcontext.RunOnUiThread(() =>
                                    {
                                        try
                                        {
                                            string response = Encoding.UTF8.GetString(ece1.Result);
                                            lstCategory = JsonConvert.DeserializeObject<List<ModelPimCategory>>(response);

                                            CategoryName = new List<string>();
                                            CategoryNameVal = new List<string>();

                                            for (int i = 0; i < lstCategory.Count; i++)
                                            {
                                                // The label joins the category levels with arrows.
                                                // The value joins their ids with bars, and adds the
                                                // third level only when subCategory2Name is
                                                // non-empty. For example, ids 3 and 7 with no third
                                                // level give the value 3|7.
                                                Category = lstCategory[i].mainCategoryName + "->" + lstCategory[i].subCategory1Name;
                                                CategoryVal = lstCategory[i].mainCategoryID + "|" + lstCategory[i].subCategory1ID;

                                                if (lstCategory[i].subCategory2Name != "")
                                                {
                                                    Category = lstCategory[i].mainCategoryName + "->" + lstCategory[i].subCategory1Name + "->" + lstCategory[i].subCategory2Name;
                                                    CategoryVal = lstCategory[i].mainCategoryID + "|" + lstCategory[i].subCategory1ID + "|" + lstCategory[i].subCategory2ID;
                                                }

                                                itemCategory = new List<KeyValuePair<string, string>>()
                                                {
                                                    new KeyValuePair<string, string>(Category.ToString(), CategoryVal.ToString())
                                                };

                                                foreach (var type1 in itemCategory)
                                                {
                                                    CategoryName.Add(type1.Key);
                                                }

                                                foreach (var type2 in itemCategory)
                                                {
                                                    CategoryNameVal.Add(type2.Value);
                                                }

                                            }
                                            var dataAdapterCategory = new ArrayAdapter<string>(mcontext, Resource.Layout.spinner_item_l, CategoryName);
                                            spnCategoryEdit.Adapter = dataAdapterCategory;

                                            // Builds this item's value the same way, except that
                                            // the third level is added only when subCategory2ID is
                                            // not 0. The spinner is then pre-selected on the
                                            // matching entry, and IndexOf yields -1 when no entry
                                            // matches.
                                            categoryEVal = _items[position].mainCategoryID.ToString() + "|" + _items[position].subCategory1ID.ToString();

                                            if (_items[position].subCategory2ID.ToString() != "0")
                                            {
                                                categoryEVal = _items[position].mainCategoryID.ToString() + "|" + _items[position].subCategory1ID.ToString() + "|" + _items[position].subCategory2ID.ToString();
                                            }

                                            // position is the one this row was last bound to,
                                            // as the handler is attached again on every bind.
                                            int spinnerPosition = CategoryNameVal.IndexOf(categoryEVal);
                                            spnCategoryEdit.SetSelection(spinnerPosition);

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

                        // The name, description and price must all be non-empty before anything is
                        // sent. The remark field may stay empty.
                        btnSCE.Click += (object btnSCEC1, EventArgs btnSCEE1) =>
                        {
                            if (txtQRAssetNameEdit.Text != "" && txtQRAssetDescEdit.Text != "" && txtQRPerPieceEdit.Text != "")
                            {
                                try
                                {
                                    // The item comes from _items at the captured position. The
                                    // category value comes from the spinner's position in
                                    // CategoryNameVal, which throws into SendErrorException if the
                                    // category list has not loaded.
                                    var pimid = _items[position].pimID.ToString();
                                    var selectedTypeCode = CategoryNameVal[spnCategoryEdit.SelectedItemPosition];

                                    WebClient wc = new WebClient();
                                    // The edit posts under GlobalVariable.ServicePaths, while
                                    // every other request in this adapter uses
                                    // GlobalVariable.ServicePath.
                                    var uri = new Uri(GlobalVariable.ServicePaths.ToString() + "saveQRAsset.php");
                                    var data = new NameValueCollection();

                                    data.Add("pimid", pimid.ToString());
                                    data.Add("employee_id", GlobalVariable.UserEmployeeNo.ToString());
                                    data.Add("region", GlobalVariable.UserRegion.ToString());
                                    data.Add("itemName", txtQRAssetNameEdit.Text.ToString());
                                    data.Add("itemDescription", txtQRAssetDescEdit.Text.ToString());
                                    data.Add("itemCost", txtQRPerPieceEdit.Text.ToString());
                                    data.Add("itemRemark", txtQRAnotherEdit.Text.ToString());
                                    data.Add("selCategory", selectedTypeCode.ToString());

                                    wc.UploadValuesAsync(uri, "POST", data);
                                    wc.UploadValuesCompleted += (object o6, UploadValuesCompletedEventArgs e6) =>
                                    {
                                        mcontext.RunOnUiThread(() =>
                                        {
                                            try
                                            {
                                                string result = Encoding.UTF8.GetString(e6.Result);
                                                if (result == "200")
                                                {
                                                    // A 200 reply closes the dialog and recreates the
                                                    // activity. The reply handling matches the selection
                                                    // actions, without the selection cleanup.
                                                    dialogEdit.Cancel();
                                                    Toast.MakeText(mcontext, String.Format("แก้ไขข้อมูลสำเร็จ"), ToastLength.Short).Show();
                                                    RefreshData();

                                                }
                                                else
                                                {
                                                    AndroidX.AppCompat.App.AlertDialog.Builder alertReprint = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                                                    alertReprint.SetTitle("แจ้งเตือน");
                                                    alertReprint.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่1");
                                                    alertReprint.SetPositiveButton("ปิด", (senderAlert, args) =>
                                                    {
                                                        return;
                                                    });
                                                    Dialog dialogReceiveQRReprintAlert = alertReprint.Create();
                                                    dialogReceiveQRReprintAlert.Show();
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                AndroidX.AppCompat.App.AlertDialog.Builder alertReprint = new AndroidX.AppCompat.App.AlertDialog.Builder(mcontext);
                                                alertReprint.SetTitle("แจ้งเตือน");
                                                alertReprint.SetMessage("การเชื่อมต่อล้มเหลว กรุณาลองใหม่2");
                                                alertReprint.SetPositiveButton("ปิด", (senderAlert, args) =>
                                                {
                                                    return;
                                                });
                                                Dialog dialogReceiveQRReprintAlert = alertReprint.Create();
                                                dialogReceiveQRReprintAlert.Show();
                                            }
                                        });
                                    };
                                }
                                catch (Exception ex)
                                {
                                    SendErrorException(ex);
                                }
                            }
                            else
                            {
                                Toast.MakeText(mcontext, String.Format("กรุณากรอกข้อมูลให้ครบถ้วน"), ToastLength.Short).Show();
                            }
                        };

                        btnCE.Click += (object btnCEC1, EventArgs btnCEE1) =>
                        {
                            dialogEdit.Cancel();
                        };

                        dialogEdit.Show();

                    };
                    // Same recycling rule as the photo handler: remove the handler from the last
                    // bind before adding the new one.
                    if (DataHolder.detailClickHandler != null)
                    {
                        DataHolder.LiDetailPIM.Click -= DataHolder.detailClickHandler;
                    }
                    DataHolder.detailClickHandler = detailHandler;
                    DataHolder.LiDetailPIM.Click += detailHandler;
                }
            }
            catch (Exception ex)
            {
                SendErrorException(ex);
            }
        }

        // Create new views (invoked by the layout manager) 
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                if (viewType == VIEW_TYPE_ITEM)
                {
                    View itemPOView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.pimlistviewconfirm, parent, false);

                    itemPOView.SetBackgroundResource(mBackground);

                    PIMViewHolder POholder = new PIMViewHolder(itemPOView, OnSelecChanged);

                    return POholder;
                }
                else
                {
                    return new LoadingViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.progressItem, parent, false));
                }

            }
            catch
            {
                View itemPOView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.pimlistviewconfirm, parent, false);

                itemPOView.SetBackgroundResource(mBackground);

                PIMViewHolder POholder = new PIMViewHolder(itemPOView, OnSelecChanged);

                return POholder;
            }

        }

        /// <summary>
        /// Adds the item and shows the count in the action bar title. The header checkbox is
        /// checked only when the selection size equals the number of visible rows; for example, 3
        /// selected out of 3 shown checks it.
        /// </summary>
        void CheckSelectedItem(ModelPimMy selectedItemList)
        {
            selectedList.Add(selectedItemList);
            mActionMode.SetActionBarTitle(selectedList.Count().ToString() + " รายการ", mode);

            if (selectedList.Count() == _items.Count())
            {
                mActionMode.SetCheckBox(true);
            }
            else
            {
                mActionMode.SetCheckBox(false);
            }
        }

        /// <summary>
        /// Removes the given object with List.Remove, then sets the title to the count, or to the
        /// prompt text when nothing is left, and updates the header checkbox as CheckSelectedItem
        /// does.
        /// </summary>
        void unCheckSelectedItem(ModelPimMy selectedItemList)
        {
            selectedList.Remove(selectedItemList);


            if (selectedList.Count() > 0)
            {
                mActionMode.SetActionBarTitle(selectedList.Count().ToString() + " รายการ", mode);
            }
            else
            {
                mActionMode.SetActionBarTitle("กรุณาเลือกรายการ", mode);
            }

            if (selectedList.Count() == _items.Count())
            {
                mActionMode.SetCheckBox(true);
            }
            else
            {
                mActionMode.SetCheckBox(false);
            }
        }

        /// <summary>
        /// Every call clears the selection and hides the bottom navigation. Turning the mode on
        /// creates a new action mode, starts it, hides the support action bar and disables pull to
        /// refresh. Turning it off ends the action mode and re-enables refresh.
        /// NotifyDataSetChanged rebinds every row so the checkboxes appear or vanish. mcontext must
        /// be an AppCompatActivity because of the casts.
        /// </summary>
        public void setSelectMode(bool IsSelectMode)
        {
            hideBottomNavigationView(bottomNavigationPIM);
            bottomNavigationPIM.Visibility = ViewStates.Gone;

            selectedList.Clear();
            isSelected = IsSelectMode;
            if (IsSelectMode == true)
            {

                mActionMode = new PIMSelectActionMode(mcontext, this);


                mode = mcontext.StartActionMode(mActionMode);
                ((AppCompatActivity)mcontext).SupportActionBar.Hide();

                swrl.Enabled = false;
            }
            else
            {

                FinishActionMode();
                isSelected = false;
                swrl.Enabled = true;
            }

            NotifyDataSetChanged();

        }

        /// <summary>
        /// Replaces the selection with every visible row, which is _items and so only the filtered
        /// rows. The bottom navigation is shown when there is at least one row, and the rebind
        /// checks every checkbox.
        /// </summary>
        public void onSelectedAll()
        {

            selectedList.Clear();
            selectedList.AddRange(_items);

            mActionMode.SetActionBarTitle(selectedList.Count().ToString() + " รายการ", mode);

            if (selectedList.Count() > 0)
            {
                showBottomNavigationView(bottomNavigationPIM);
                bottomNavigationPIM.Visibility = ViewStates.Visible;
            }
            else
            {
                hideBottomNavigationView(bottomNavigationPIM);
                bottomNavigationPIM.Visibility = ViewStates.Gone;
            }

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Clears the selection only when every visible row is selected. A partial selection, such
        /// as 2 of 5, is kept and its count shown, while the bottom navigation is hidden in either
        /// case.
        /// </summary>
        public void unSelectedAll()
        {
            if (selectedList.Count() == _items.Count())
            {
                selectedList.Clear();
            }

            if (selectedList.Count() > 0)
            {
                mActionMode.SetActionBarTitle(selectedList.Count().ToString() + " รายการ", mode);
            }
            else
            {
                mActionMode.SetActionBarTitle("กรุณาเลือกรายการ", mode);
            }

            hideBottomNavigationView(bottomNavigationPIM);
            bottomNavigationPIM.Visibility = ViewStates.Gone;

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Holders call this for both click kinds, and only a long press does anything: it flips
        /// selection mode and sets the prompt title. Short clicks are ignored, and any exception,
        /// such as the title call failing, is swallowed.
        /// </summary>
        public void OnClick(View intemView, int position, bool isLongClick)
        {
            try
            {
                if (isLongClick)
                {
                    isSelected = !isSelected;
                    setSelectMode(isSelected);
                    mActionMode.SetActionBarTitle("กรุณาเลือกรายการ", mode);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Ends the current action mode if one was started and always shows the support action bar
        /// again. mode is not cleared afterwards, and errors from Finish are ignored.
        /// </summary>
        public void FinishActionMode()
        {
            try
            {
                if (mode != null)
                {
                    mode.Finish();
                }
            }
            catch (Exception ex)
            {
            }

            ((AppCompatActivity)mcontext).SupportActionBar.Show();
        }

        /// <summary>
        /// Receives the row position and new checkbox state from a holder. A check adds the row's
        /// item only if no selected item has the same itemTag, so checking row 2 twice adds it
        /// once. An uncheck removes it, and the bottom navigation is then shown or hidden by
        /// whether anything is left.
        /// </summary>
        private void OnSelecChanged(int position, bool isCheck)
        {
            if (isCheck)
            {
                if (selectedList.Where(x => x.itemTag == (_items[position].itemTag)).Count() <= 0)
                {
                    CheckSelectedItem(_items[position]);
                }
            }
            else
            {
                unCheckSelectedItem(_items[position]);
            }

            if (selectedList.Count() > 0)
            {
                bottomNavigationPIM.Visibility = ViewStates.Visible;
                showBottomNavigationView(bottomNavigationPIM);
            }
            else
            {
                hideBottomNavigationView(bottomNavigationPIM);
                bottomNavigationPIM.Visibility = ViewStates.Gone;
            }

        }

       

        /// <summary>
        /// Caches the views of one item row and forwards clicks and long clicks, with the current
        /// AdapterPosition, to the listener set at bind time.
        /// </summary>
        public class PIMViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, View.IOnLongClickListener
        {
            public string mBoundString;
            public readonly View mView;
            public readonly TextView txtItemTag;
            public readonly TextView txtItemDescription;
            public readonly TextView txtItemAmount;
            public readonly ImageView imIcon;
            public readonly LinearLayout LiCheckBox;
            public readonly CheckBox chkCheckPim;
            public readonly ImageView LiDetailPIM;
            IItemClickListenerner itemClickListenerner;
            /// <summary>
            /// Kept on the holder so the adapter can detach the handlers from the previous bind
            /// before attaching new ones.
            /// </summary>
            public EventHandler detailClickHandler;
            public EventHandler photoClickHandler;

            /// <summary>
            /// Any exception here is swallowed, leaving only the fields assigned before it set.
            /// </summary>
            public PIMViewHolder(View view, Action<int, bool> OnSelectClickChanged) : base(view)
            {
                try
                {

                    txtItemTag = view.FindViewById<TextView>(Resource.Id.txtPimLvItemTag);
                    txtItemDescription = view.FindViewById<TextView>(Resource.Id.txtPimLvItemName);
                    txtItemAmount = view.FindViewById<TextView>(Resource.Id.txtPimLvItemCost);
                    imIcon = view.FindViewById<ImageView>(Resource.Id.imPimLvItemPhoto);
                    LiDetailPIM = view.FindViewById<ImageView>(Resource.Id.liPIMdetail);
                    chkCheckPim = view.FindViewById<CheckBox>(Resource.Id.chkPIMSelect);
                    chkCheckPim.Checked = false;
                    chkCheckPim.Visibility = ViewStates.Gone;
                    // Subscribed once for the holder's whole life. Position is read when the event
                    // fires, so a recycled holder reports the row it currently shows.
                    chkCheckPim.CheckedChange += (sender, e) =>
                    {
                        OnSelectClickChanged(base.Position, e.IsChecked);
                    };

                    LiDetailPIM.Visibility = ViewStates.Visible;

                    // The holder itself receives clicks on the whole row and passes them to the
                    // listener.
                    view.SetOnClickListener(this);

                    view.SetOnLongClickListener(this);

                    mView = view;

                }
                catch
                {

                }
            }

            public void SetItemClickListener(IItemClickListenerner itemCLickListener)
            {
                this.itemClickListenerner = itemCLickListener;
            }

            /// <summary>
            /// Forwards a short click with isLongClick false. Errors, such as a listener not yet
            /// set, are ignored.
            /// </summary>
            public void OnClick(View v)
            {
                try
                {
                    itemClickListenerner.OnClick(v, AdapterPosition, false);
                }
                catch
                { }
            }

            /// <summary>
            /// Returning true consumes the long press, so Android does not also deliver a short
            /// click for the same touch.
            /// </summary>
            public bool OnLongClick(View v)
            {
                try
                {
                    itemClickListenerner.OnClick(v, AdapterPosition, true);
                }
                catch
                { }
                return true;
            }
        }

        /// <summary>
        /// Holder for the row drawn when _items holds a null entry. It only keeps its progress bar,
        /// and nothing is bound to it.
        /// </summary>
        private class LoadingViewHolder : RecyclerView.ViewHolder
        {
            private ProgressBar progressBar;

            public LoadingViewHolder(View itemView) : base(itemView)
            {
                try
                {

                    progressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar1);
                }
                catch
                {

                }
            }
        }
    }

}
