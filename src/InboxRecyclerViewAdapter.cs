/*
 * Backs an Android RecyclerView inbox list. It deserializes JSON pages of messages into InboxItems
 * and binds each one either to a message row or, for a null entry, to a loading placeholder.
 * _items is the list on screen and _originalData the unfiltered list; both start as the same list
 * object and separate once InboxFilter publishes a filtered copy. Row taps come back through
 * InboxListViewHolder to OnClick, which marks a message read through a web service or toggles its
 * expansion, and a long press enters or leaves select mode. In select mode, checkbox changes feed
 * selectedList, which drives the action-mode title, the select-all checkbox and the bottom
 * navigation bar, and deleteItem removes the selected messages locally and posts their ids to the
 * server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content.Resources;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.BottomNavigation;
using System.Net;
using System.Collections.Specialized;
using Plugin.DeviceInfo;
using Resource = CyviMex.Resource;

namespace CyviMex
{
    /// <summary>
    /// Implements IFilterable so a search box can call Filter, and IItemClickListenerner so each
    /// row holder can report clicks back to this adapter.
    /// </summary>
    public class InboxRecyclerViewAdapter : RecyclerView.Adapter, IFilterable, IItemClickListenerner
    {
        /// <summary>
        /// Resource id of the theme's selectable-item background, resolved once in the constructor
        /// and applied to every inflated message row.
        /// </summary>
        int mBackground;
        /// <summary>
        /// Never assigned, so it holds the int default 0. GetItemViewType returns it for non-null
        /// entries and OnCreateViewHolder compares against it, while VIEW_TYPE_LOADING is 1.
        /// </summary>
        private readonly int VIEW_TYPE_ITEM;
        private readonly TypedValue mTypedValue = new TypedValue();
        readonly int VIEW_TYPE_LOADING = 1;
        /// <summary>
        /// Unfiltered messages; the target of paging appends and the source that InboxFilter
        /// searches.
        /// </summary>
        private List<InboxItems> _originalData;
        /// <summary>
        /// Messages currently shown. Positions passed to the binding and click handlers index this
        /// list, and a null entry stands for a loading row.
        /// </summary>
        private List<InboxItems> _items;
        /// <summary>
        /// Messages ticked in select mode. Its count drives the action-mode title, the select-all
        /// checkbox and whether the bottom navigation bar is shown.
        /// </summary>
        private List<InboxItems> selectedList = new List<InboxItems>();
        private InboxNonReadItemCount nonreadItemCount;
        private Resources mResource;
        private readonly Activity mcontext;
        private RecyclerView recyclerView;
        public Filter Filter { get; private set; }
        private String channel_id;
        private BottomNavigationView bottomNavigationInbox;
        private SwipeRefreshLayout swrl;

        /// <summary>
        /// True while select mode is on. Binding shows row checkboxes only then, and getMode
        /// reports it as "edit".
        /// </summary>
        private Boolean show_mySelect;
        public event EventHandler<int> mySelecChanged; 
        /// <summary>
        /// Created anew each time select mode starts. mode is the ActionMode the activity returned
        /// for it, and it is passed back whenever the title is set.
        /// </summary>
        InboxSelectActionMode mActionMode;
        Android.Views.ActionMode mode;

        /// <summary>
        /// items is a JSON array of InboxItems. The activity must contain the bottomNavigationInbox
        /// and swipeRefreshTreelist views, because both are looked up here and used without null
        /// checks.
        /// </summary>
        public InboxRecyclerViewAdapter(Activity context, string items, Resources res, RecyclerView recyclerView, String ch_id)
        {
            // Resolving with resolveRefs set to true puts the background's resource id in
            // mTypedValue.ResourceId.
            context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, mTypedValue, true);
            mBackground = mTypedValue.ResourceId;

            nonreadItemCount = null;
            this._items = JsonConvert.DeserializeObject<List<InboxItems>>(items);
            // Both fields refer to the same list object, so a change made through one shows
            // through the other until a filter result replaces _items.
            this._originalData = _items;
            mResource = res;
            mcontext = context;
            this.channel_id = ch_id;
            Filter = new InboxFilter(this);

            show_mySelect = false;

            bottomNavigationInbox = context.FindViewById<BottomNavigationView>(Resource.Id.bottomNavigationInbox);
            swrl = context.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshTreelist);
            // The bar starts hidden and only appears once something is selected.
            hideBottomNavigationView(bottomNavigationInbox);
            bottomNavigationInbox.Visibility = ViewStates.Gone;

            this.recyclerView = recyclerView;
        }
        /// <summary>
        /// Removes the selected messages, asks the server to delete them, then leaves select mode.
        /// With nothing selected it still hides the bar and finishes the action mode.
        /// </summary>
        public void deleteItem()
        {
            if (selectedList.Count() > 0)
            {
                try
                {
                    // While _items and _originalData are still the same list, the second RemoveAll
                    // finds nothing left to remove.
                    if (_items != null)
                        _items.RemoveAll(x => selectedList.Contains(x));
                    if (_originalData != null)
                        _originalData.RemoveAll(x => selectedList.Contains(x));

                    try
                    {
                        // The items are already gone locally at this point; the server reply only
                        // decides which toast is shown.
                        WebClient webClient = new WebClient();
                        Uri uri = new Uri(GlobalVariable.ServicePath + "cmdDeletedInbox.php");
                        NameValueCollection postValue = new NameValueCollection();
                        postValue.Add("empno", GlobalVariable.UserEmployeeNo);
                        string isPost = "POST";

                        int i_del_count = 0;
                        // Each id goes under an indexed key. For selected ids 12 and 40 the form
                        // gets msgid[0]=12 and msgid[1]=40 next to empno.
                        foreach (var selectedMessage in selectedList.Select(x => new { messageID = x.messageID.ToString() }))
                        {
                            postValue.Add("msgid[" + i_del_count + "]", selectedMessage.messageID);
                            i_del_count++;
                        }

                        String delete_inbox_json = "";
                        webClient.UploadValuesAsync(uri, isPost, postValue);
                        // The body runs on the UI thread because it shows toasts. A reply of
                        // exactly "200" counts as full success, and any other reply as partial
                        // failure.
                        webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                        {
                            mcontext.RunOnUiThread(() =>
                            {
                                try
                                {
                                    delete_inbox_json = System.Text.Encoding.UTF8.GetString(e.Result);
                                    if (delete_inbox_json == "200")
                                    {
                                        Toast.MakeText(mcontext, "ลบข้อมูลสำเร็จ", ToastLength.Short).Show();
                                    }
                                    else
                                    {
                                        Toast.MakeText(mcontext, "ลบข้อมูลบางรายการไม่สำเร็จ", ToastLength.Short).Show();
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Reached when reading e.Result throws, which happens when the
                                    // upload itself failed.
                                    Toast.MakeText(mcontext, "ไม่สามารถลบข้อมูลได้", ToastLength.Short).Show();
                                }
                            });

                        };
                    }
                    catch (Exception ex)
                    {
                        SendErrorException(ex);
                    }


                    // Runs right after the request is started, without waiting for the reply.
                    selectedList.Clear();
                }

                catch (Exception ex)
                {
                    SendErrorException(ex);
                }
            }
            hideBottomNavigationView(bottomNavigationInbox);
            bottomNavigationInbox.Visibility = ViewStates.Gone;
            try
            {
                // The action-mode title and the select-all checkbox are reset only while messages
                // remain. The empty catch covers the case where mActionMode was never created.
                if (_items.Count() != 0)
                {
                    mActionMode.SetActionBarTitle("กรุณาเลือกรายการ", mode);
                    mActionMode.SetCheckBox(false);
                }
            }
            catch
            {

            }
            FinishActionMode();
        }
        /// <summary>
        /// A null argument appends a null entry, which GetItemViewType reports as a loading row.
        /// </summary>
        public void addItem(String items)
        {
            if (items == null)
            {
                _items.Add(null);
            }
            else
            {
                // Each page is a JSON array, and an empty array appends nothing.
                List<InboxItems> new_ar = JsonConvert.DeserializeObject<List<InboxItems>>(items);
                if (new_ar.Count != 0)
                {
                    // Only the first element's StatusCode decides whether the whole page is
                    // appended. New items go into _originalData, and into _items too once a filter
                    // has made it a list of its own.
                    if (new_ar[0].StatusCode == "200")
                    {
                        _originalData.AddRange(new_ar);
                        if (_items != _originalData) _items.AddRange(new_ar);
                    }
                }

            }
        }

        /// <summary>
        /// Removes the entry only from _items. When a filter has given _items its own list,
        /// _originalData keeps the entry.
        /// </summary>
        public void removeItem(int pos)
        {
            _items.RemoveAt(pos);
        }

        /// <summary>
        /// Reports an exception to the server-side device error log under the "INB" tag, together
        /// with the line number of its first stack frame.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            //page error
            try
            {
                // Passing true asks for file information, and GetFileLineNumber gives 0 when no
                // line data is available. Any failure while reporting is swallowed, so error
                // logging cannot throw into the caller.
                StackTrace st = new StackTrace(ex, true);
                StackFrame frame = st.GetFrame(0);
                int fileNumber = frame.GetFileLineNumber();
                new SendMobileDeviceErrorLog(mcontext, "INB", ex, fileNumber).Execute(new string[] { });
            }
            catch (Exception ex1)
            {

            }


        }
        /// <summary>
        /// Slides the bar down by its minimum height over 300 ms. Callers pair this with a
        /// Visibility change.
        /// </summary>
        public void hideBottomNavigationView(BottomNavigationView view)
        {
            view.ClearAnimation();
            view.Animate().TranslationY(view.MinimumHeight).SetDuration(300);
        }


        /// <summary>
        /// Slides the bar back to its laid-out position over 300 ms.
        /// </summary>
        public void showBottomNavigationView(BottomNavigationView view)
        {
            view.ClearAnimation();
            view.Animate().TranslationY(0).SetDuration(300);
        }

        /// <summary>
        /// Throws if _items is null, whereas getItemCount returns 0 in that case.
        /// </summary>
        public override int ItemCount
        {
            get { return _items.Count; }
        }


        public int getItemCount()
        {
            if (_items != null)
                return _items.Count;
            else
                return 0;
        }

        public int getItemOriginaCount()
        {
            if (_originalData != null)
                return _originalData.Count;
            else
                return 0;
        }

        /// <summary>
        /// The id is just the position, so it does not follow a message when the list changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public String getMode()
        {
            if (show_mySelect)
            {
                return "edit";
            }
            else
            {
                return "read";
            }
        }

        /// <summary>
        /// Null entries are loading placeholders and everything else is a message row.
        /// getItemViewType below applies the same rule.
        /// </summary>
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

        /// <summary>
        /// Chooses the binding by the holder's type rather than by the view type. Any binding
        /// exception is swallowed, so one bad row cannot stop the list.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                if (holder is InboxListViewHolder InboxHolder)
                {
                    itemItemRows(InboxHolder, position);
                }
                else if (holder is LoadingViewHolder LoadingHolder)
                {
                    showLoadingView((LoadingViewHolder)holder, position);
                }
            }
            catch { }
        }

        /// <summary>
        /// Left empty because the loading layout needs no data for its position.
        /// </summary>
        private void showLoadingView(LoadingViewHolder viewHolder, int position)
        {
            //progress load more at last item
        }
        /// <summary>
        /// Fills a message row: icon, texts, read styling, the expand arrow and, in select mode,
        /// the checkbox.
        /// </summary>
        private void itemItemRows(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {

                InboxListViewHolder InboxHolder = viewHolder as InboxListViewHolder;

                // msgIconName is looked up as a field name in Resource.Drawable through
                // reflection. An empty name uses the default user icon.
                if (_items[position].msgIconName != "")
                {
                    var res = 0;
                    try
                    {
                        // GetField returns null for an unknown name, so the GetValue call then
                        // throws and the catch falls back to the user icon. For a static field the
                        // argument to GetValue is ignored, so null and 0 read the same value.
                        if (typeof(Resource.Drawable).GetField(_items[position].msgIconName).GetValue(null) != null)
                        {
                            res = (int)typeof(Resource.Drawable).GetField(_items[position].msgIconName).GetValue(0);
                            InboxHolder.mImageView.SetImageResource(res);
                        }
                    }
                    catch
                    {
                        InboxHolder.mImageView.SetImageResource(Resource.Drawable.user);
                    }
                }
                else
                {
                    InboxHolder.mImageView.SetImageResource(Resource.Drawable.user);
                }
                InboxHolder.mTxtViewTitle.Text = _items[position].messageTitle;
                InboxHolder.mTxtViewMessage.Text = _items[position].messageValue;
                var font = ResourcesCompat.GetFont(mcontext, Resource.Font.desNotify);
                // Read rows share one text color for title and body, dim the icon to 0.3 alpha and
                // show the read label. Unread rows use separate colors and full opacity.
                // setReadMessage applies the same read styling once the server confirms.
                if (_items[position].IsRead)
                {
                    InboxHolder.mTxtViewTitle.SetTextColor(Color.ParseColor("#D8747474"));
                    InboxHolder.mTxtViewMessage.SetTextColor(Color.ParseColor("#D8747474"));
                    InboxHolder.mImageView.Alpha = 0.3F;
                    InboxHolder.mTxtViewIsread.Visibility = ViewStates.Visible;
                }
                else
                {
                    InboxHolder.mTxtViewTitle.SetTextColor(Color.ParseColor("#FFF56A0D"));
                    InboxHolder.mTxtViewMessage.SetTextColor(Color.ParseColor("#ffffffff"));
                    InboxHolder.mTxtViewIsread.Visibility = ViewStates.Gone;
                    InboxHolder.mImageView.Alpha = 1F;
                }
                int msgid = _items[position].messageID;

                //frist check line num
                var lineCount = 0;

                // Set to multi-line first so that the LineCount read later reflects the whole
                // message.
                InboxHolder.mTxtViewMessage.SetSingleLine(false);// beware of the looping.

                // Runs after the TextView has been laid out, since LineCount only has a meaningful
                // value then. The count is stored on the item so OnClick can tell whether the row
                // can expand.
                Action action = () =>
                {
                    try
                    {

                        lineCount = InboxHolder.mTxtViewMessage.LineCount;
                        _items[position].lineCount = lineCount;

                        // A message of 2 or more lines gets the expand arrow and collapses to one
                        // line unless the item was left expanded. A 1-line message hides the
                        // arrow.
                        if (lineCount > 1)
                        {
                            //more below

                            InboxHolder.mimgExpanded.Visibility = ViewStates.Visible;
                            InboxHolder.mTxtViewMessage.SetSingleLine(true);

                            if (!_items[position].IsExpanded)
                            {
                                InboxHolder.mTxtViewMessage.SetSingleLine(true);
                                // Multiplying the attribute by -1 gives its negative form, which
                                // Android state sets read as the state being off. A collapsed item
                                // therefore sets checked, and an expanded item sets unchecked.
                                int[] states = { Android.Resource.Attribute.StateChecked * ((!_items[position].IsExpanded) ? 1 : -1) };
                                InboxHolder.mimgExpanded.SetImageState(states, true);
                            }
                            else
                            {
                                InboxHolder.mTxtViewMessage.SetSingleLine(false);
                                int[] states = { Android.Resource.Attribute.StateChecked * ((!_items[position].IsExpanded) ? 1 : -1) };
                                InboxHolder.mimgExpanded.SetImageState(states, true);
                            }
                        }
                        else
                        {
                            InboxHolder.mimgExpanded.Visibility = ViewStates.Gone;
                        }
                    }
                    catch { }


                };

                InboxHolder.mTxtViewMessage.Post(new Java.Lang.Runnable(action));

                // Registered again on every bind because holders are recycled between positions.
                InboxHolder.SetItemClickListener(this);
                if (show_mySelect)
                {
                    // Matching is by messageID. Setting Checked here fires the checkbox's
                    // CheckedChange handler, which reaches OnSelecChanged, and its duplicate check
                    // keeps a rebind from adding the same message twice.
                    if (selectedList.Where(x => x.messageID == _items[position].messageID).Count() > 0)
                    {
                        InboxHolder.mCheckSelect.Checked = true;
                        InboxHolder.mCheckSelect.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        InboxHolder.mCheckSelect.Checked = false;
                        InboxHolder.mCheckSelect.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    InboxHolder.mCheckSelect.Checked = false;
                    InboxHolder.mCheckSelect.Visibility = ViewStates.Gone;
                }
            }
            catch { }

        }


 

        /// <summary>
        /// Tells the server that a message was read, sending the user number, device id, message id
        /// and channel id. When the reply parses with StatusCode "200", the row is restyled as read
        /// and the action bar title shows the unread total. Any failure in that step shows a toast
        /// instead.
        /// </summary>
        private void setReadMessage(int msgid, InboxListViewHolder InboxHolder)
        {
            try
            {
                WebClient webClient = new WebClient();
                Uri uri = new Uri(GlobalVariable.ServicePath + "updateReadInbox.php");
                NameValueCollection postValue = new NameValueCollection();
                postValue.Add("empno", GlobalVariable.UserEmployeeNo);
                postValue.Add("uuid", CrossDeviceInfo.Current.Id);
                postValue.Add("msgid", msgid.ToString());
                postValue.Add("gid", channel_id);
                webClient.UploadValuesAsync(uri, postValue);
                webClient.UploadValuesCompleted += (object o, UploadValuesCompletedEventArgs e) =>
                {
                    mcontext.RunOnUiThread(() =>
                    {
                        try
                        {
                            String read_result = System.Text.Encoding.UTF8.GetString(e.Result);
                            // Kept in a field. The reply carries the status and the TotalNonRead
                            // count.
                            nonreadItemCount = JsonConvert.DeserializeObject<InboxNonReadItemCount>(read_result);
                            if (nonreadItemCount.StatusCode == "200")
                            {

                                InboxHolder.mTxtViewTitle.SetTextColor(Color.ParseColor("#D8747474"));
                                InboxHolder.mTxtViewMessage.SetTextColor(Color.ParseColor("#D8747474"));
                                InboxHolder.mImageView.Alpha = 0.3F;
                                InboxHolder.mTxtViewIsread.Visibility = ViewStates.Visible;

                                ((AppCompatActivity)mcontext).SupportActionBar.Title = nonreadItemCount.TotalNonRead + " ข้อความ";
                            }
                        }
                        catch
                        {
                            Toast.MakeText(mcontext, "ไม่สามารถบันทึกการอ่านได้", ToastLength.Short).Show();
                        }
                    });

                };

            }
            catch
            {
                Toast.MakeText(mcontext, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Any view type other than VIEW_TYPE_ITEM gets the loading layout. If inflation throws, a
        /// message row is built instead.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                if (viewType == VIEW_TYPE_ITEM)
                {
                    View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_inbox_list, parent, false);
                    itemView.SetBackgroundResource(mBackground);
                    // OnSelecChanged is handed to the holder so that its checkbox can report ticks
                    // along with the holder's position.
                    return new InboxListViewHolder(itemView, OnSelecChanged);
                }
                else
                {
                    return new LoadingViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.loading_item, parent, false));
                }
            }
            catch
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_inbox_list, parent, false);
                itemView.SetBackgroundResource(mBackground);
                return new InboxListViewHolder(itemView, OnSelecChanged);
            }

        }

        /// <summary>
        /// Adds the item and puts the new count in the title. The select-all checkbox is ticked
        /// once every shown item is selected; with 4 shown items that happens on the 4th selection.
        /// </summary>
        private void CheckSelectedItem(InboxItems selectedItemList)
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
        /// List.Remove leaves the list unchanged when the item is absent, so an unchecked rebind of
        /// an unselected row only refreshes the title and the checkbox. With no items left
        /// selected, the title goes back to the prompt text.
        /// </summary>
        private void unCheckSelectedItem(InboxItems selectedItemList)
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
        /// Entering or leaving select mode always starts from an empty selection and a hidden bar.
        /// Entering starts a new action mode, hides the support action bar and turns off pull to
        /// refresh, and leaving reverses this. NotifyDataSetChanged rebinds every row so the
        /// checkboxes appear or disappear.
        /// </summary>
        public void setSelectMode(Boolean IsSelectMode)
        {
            //reset
            hideBottomNavigationView(bottomNavigationInbox);
            bottomNavigationInbox.Visibility = ViewStates.Gone;
            selectedList.Clear();
            show_mySelect = IsSelectMode;
            if (IsSelectMode)
            {
                mActionMode = new InboxSelectActionMode(mcontext, this);
                mode = mcontext.StartActionMode(mActionMode);

                ((AppCompatActivity)mcontext).SupportActionBar.Hide();
                swrl.Enabled = false;
            }
            else
            {
                FinishActionMode();
                show_mySelect = false;
                swrl.Enabled = true;
            }
            NotifyDataSetChanged();
        }
        /// <summary>
        /// Selects every shown item. The bar is shown only if that leaves something selected, so on
        /// an empty list it stays hidden.
        /// </summary>
        public void onSelectedAll()
        {
            selectedList.Clear();
            selectedList.AddRange(_items);
            mActionMode.SetActionBarTitle(selectedList.Count().ToString() + " รายการ", mode);

            if (selectedList.Count() > 0)
            {
                showBottomNavigationView(bottomNavigationInbox);
                bottomNavigationInbox.Visibility = ViewStates.Visible;
            }
            else
            {
                hideBottomNavigationView(bottomNavigationInbox);
                bottomNavigationInbox.Visibility = ViewStates.Gone;
            }
            NotifyDataSetChanged();
        }
        /// <summary>
        /// Clears the selection only when everything is selected. With 5 shown and 5 selected, the
        /// list empties and the title goes back to the prompt; with 3 of 5 selected, those 3 stay
        /// and the title still reads 3. The bar is hidden in both cases.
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
            hideBottomNavigationView(bottomNavigationInbox);
            bottomNavigationInbox.Visibility = ViewStates.Gone;

            NotifyDataSetChanged();
        }
        /// <summary>
        /// Called by a row holder. A long press flips select mode, and a plain tap marks the
        /// message read and toggles its expansion.
        /// </summary>
        public void OnClick(View intemView, int position, bool isLongClick)
        {
            try
            {
                if (isLongClick)
                {
                    //change mode
                    show_mySelect = !show_mySelect;
                    setSelectMode(show_mySelect);
                    mActionMode.SetActionBarTitle("กรุณาเลือกรายการ", mode);
                }
                else
                {
                    // Returns null when the row at that position is not laid out; the surrounding
                    // catch then ends the handling.
                    var holder = recyclerView.FindViewHolderForAdapterPosition(position) as InboxListViewHolder;
                    InboxItems itemInboxtClicked = _items[position];

                    //คลิก
                    if (!itemInboxtClicked.IsRead)
                    {
                        itemInboxtClicked.IsRead = true;
                        Toast.MakeText(mcontext, "คุณได้อ่านข้อความ :" + itemInboxtClicked.messageTitle + " แล้ว", ToastLength.Short).Show();
                        setReadMessage(itemInboxtClicked.messageID, holder);//send read
                    }
                    // Only items whose bound text measured more than one line can expand or
                    // collapse.
                    if (itemInboxtClicked.lineCount > 1)
                    {
                        if (itemInboxtClicked.IsExpanded)
                        {
                            holder.mTxtViewMessage.SetSingleLine(true);
                            int[] states = { Android.Resource.Attribute.StateChecked * ((itemInboxtClicked.IsExpanded) ? 1 : -1) };
                            holder.mimgExpanded.SetImageState(states, true);

                            itemInboxtClicked.expanded = false;
                        }
                        else
                        {
                            holder.mTxtViewMessage.SetSingleLine(false);
                            int[] states = { Android.Resource.Attribute.StateChecked * ((itemInboxtClicked.IsExpanded) ? 1 : -1) };
                            holder.mimgExpanded.SetImageState(states, false);

                            itemInboxtClicked.expanded = true;
                        }

                    }
                }


            }
            catch { }
        }
        /// <summary>
        /// Ends the current action mode if one was started, and always shows the support action bar
        /// again. Errors from Finish are ignored.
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
            catch { }
            ((AppCompatActivity)mcontext).SupportActionBar.Show();
        }
        /// <summary>
        /// Receives checkbox changes from a row holder. A tick adds the item only if no selected
        /// item has the same messageID, and an untick removes it. The bar is then shown whenever
        /// the selection is not empty.
        /// </summary>
        private void OnSelecChanged(int position, Boolean isCheck)
        {
            if (isCheck)
            {
                //Add list
                if ((selectedList.Where(x => x.messageID == _items[position].messageID).Count() == 0))
                    CheckSelectedItem(_items[position]);
            }
            else
            {
                //Remove list
                unCheckSelectedItem(_items[position]);
            }
            if (selectedList.Count() > 0)
            {
                bottomNavigationInbox.Visibility = ViewStates.Visible;
                showBottomNavigationView(bottomNavigationInbox);
            }
            else
            {
                hideBottomNavigationView(bottomNavigationInbox);
                bottomNavigationInbox.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Row holder for one message. It forwards taps and long presses to the listener set by
        /// SetItemClickListener, and checkbox changes to the callback given to its constructor.
        /// </summary>
        public class InboxListViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, View.IOnLongClickListener
        {
            public string mBoundString;

            public readonly View mView;
            public readonly ImageView mImageView;
            public readonly ImageView mimgExpanded;
            public readonly TextView mTxtViewTitle;
            public readonly TextView mTxtViewMessage;
            public readonly TextView mTxtViewIsread;
            public readonly CheckBox mCheckSelect;
            IItemClickListenerner itemClickListenerner;

            public InboxListViewHolder(View view, Action<int, Boolean> OnSelectClickChanged)
                : base(view)
            {
                try
                {
                    mCheckSelect = view.FindViewById<CheckBox>(Resource.Id.mCheckSelect);
                    mCheckSelect.Checked = false;
                    mCheckSelect.Visibility = ViewStates.Gone;
                    // Position is read when the event fires, so a recycled holder reports its
                    // current position.
                    mCheckSelect.CheckedChange += (sender, e) =>
                    {
                        OnSelectClickChanged((Position), e.IsChecked);
                    };

                    mImageView = view.FindViewById<ImageView>(Resource.Id.imgView);
                    mimgExpanded = view.FindViewById<AppCompatImageView>(Resource.Id.imgExpanded);
                    mTxtViewTitle = view.FindViewById<TextView>(Resource.Id.txtViewTitle);
                    mTxtViewMessage = view.FindViewById<TextView>(Resource.Id.txtViewMessage);
                    mTxtViewIsread = view.FindViewById<TextView>(Resource.Id.txtViewIsRead);

                    // Starts the arrow in the checked state, which binding uses for a collapsed
                    // message.
                    int[] states = { Android.Resource.Attribute.StateChecked };
                    mimgExpanded.SetImageState(states, true);

                    view.SetOnClickListener(this);
                    view.SetOnLongClickListener(this);
                    mView = view;
                }
                catch { }
            }
            public void SetItemClickListener(IItemClickListenerner itemCLickListener)
            {
                itemClickListenerner = itemCLickListener;
            }
            public void OnClick(View v)
            {
                try
                {
                    itemClickListenerner.OnClick(v, AdapterPosition, false);
                }
                catch { }
            }
            /// <summary>
            /// Returning true consumes the long press, so no plain click follows it.
            /// </summary>
            public bool OnLongClick(View v)
            {
                try
                {
                    itemClickListenerner.OnClick(v, AdapterPosition, true);
                }
                catch { }
                return true;
            }
        }
        /// <summary>
        /// Holder for the loading row shown for null entries. It only looks up its progress bar.
        /// </summary>
        class LoadingViewHolder : RecyclerView.ViewHolder
        {
            private ProgressBar progressBar;

            public LoadingViewHolder(View itemView) : base(itemView)
            {
                try
                {
                    progressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar1);
                }
                catch { }
            }
        }
        /// <summary>
        /// Searches _originalData and replaces _items with the matches. On Android,
        /// PerformFiltering runs on a worker thread and PublishResults runs on the UI thread.
        /// </summary>
        class InboxFilter : Filter
        {
            readonly InboxRecyclerViewAdapter _adapter;

            public InboxFilter(InboxRecyclerViewAdapter adapter)
            {
                _adapter = adapter;
            }


            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var returnObj = new FilterResults();
                var filteredList = new List<InboxItems>();

                //reset

                if (_adapter._originalData == null)
                    _adapter._originalData = _adapter._items;


                // A null constraint returns results with no Values, which PublishResults treats as
                // a reset to the unfiltered list.
                if (constraint == null)
                    return returnObj;

                // With an empty constraint, every message whose title or body is not null matches,
                // because Contains("") is true.
                if (_adapter._originalData != null && _adapter._originalData.Any())
                {
                    try
                    {
                        // Matching is a case-insensitive substring test on title or body. Null
                        // entries (loading rows) are skipped, and a null title or body does not match.
                        filteredList.AddRange(_adapter._originalData.Where(InboxItems => InboxItems != null && ((InboxItems.messageTitle?.ToLower().Contains(constraint.ToString().ToLower()) ?? false) || (InboxItems.messageValue?.ToLower().Contains(constraint.ToString().ToLower()) ?? false))));
                    }
                    catch { }
                }


                // Nasty piece of .NET to Java wrapping, be careful with this!
                returnObj.Values = FromArray(filteredList.Select(r => r.ToJavaObject()).ToArray());
                returnObj.Count = filteredList.Count;

                constraint.Dispose();

                return returnObj;
            }

            /// <summary>
            /// Null Values, which come from a null constraint, point _items back at the original
            /// list object. Otherwise the Java objects are turned back into a new list of
            /// InboxItems. In both cases the whole view is rebound.
            /// </summary>
            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                if (results.Values == null)
                    _adapter._items = _adapter._originalData;
                else
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<InboxItems>()).ToList();

                _adapter.NotifyDataSetChanged();

                // Don't do this and see GREF counts rising
                constraint?.Dispose();
                results.Dispose();
            }
        }
    }
}
