/*
 * Shows a caller-supplied list of employee rows in a dialog with a search box. When a row is
 * tapped, it raises itemSelect with that row's five displayed texts and then closes. OnCreateView
 * wires up the close button, an adapter over the full list and the search handlers. Each query
 * change calls FilterData, which puts a new adapter over the matching rows in place. A tap reads
 * the labels from the tapped row's view, so the values match whatever the current adapter shows,
 * filtered or not.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using CyviMex.Helpers;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace CyviMex
{
    /// <summary>
    /// Carries the five label texts of the tapped row in row order, name through city.
    /// </summary>
    internal class DialogEmployeeListViewEventArgs : EventArgs
    {
        string selectText1;
        string selectText2;
        string selectText3;
        string selectText4;
        string selectText5;

        public string returnText1
        {
            set { selectText1 = value; }
            get { return selectText1; }
        }
        public string returnText2
        {
            set { selectText2 = value; }
            get { return selectText2; }
        }
        public string returnText3
        {
            set { selectText3 = value; }
            get { return selectText3; }
        }
        public string returnText4
        {
            set { selectText4 = value; }
            get { return selectText4; }
        }
        public string returnText5
        {
            set { selectText5 = value; }
            get { return selectText5; }
        }

        public DialogEmployeeListViewEventArgs(string txtVal1, string txtVal2, string txtVal3,string txtVal4, string txtVal5)
        {
            returnText1 = txtVal1;
            returnText2 = txtVal2;
            returnText3 = txtVal3;
            returnText4 = txtVal4;
            returnText5 = txtVal5;
        }
    }

    internal class DialogEmployeeListView : DialogFragment
    {
        Button btn;
        ListView lv;
        SearchView sv;
        string[] players = {"lion", "messi", "lionking"};
        /// <summary>
        /// Holds the caller's own list as assigned in the constructor, not a copy. FilterData
        /// always filters from this full list.
        /// </summary>
        List<TableItem> tableItems = new List<TableItem>();
        List<TableItem> lstData = new List<TableItem>();
        /// <summary>
        /// Replaced by a new list on every query change, and null until the first change.
        /// </summary>
        List<TableItem> filteredList;

        public event EventHandler<DialogEmployeeListViewEventArgs> itemSelect;

        public DialogEmployeeListView (List<TableItem> passVal)
        {
            this.tableItems = passVal;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.dialognetwork_employeelistview, container, false);

            btn = view.FindViewById<Button>(Resource.Id.butClose);
            lv = view.FindViewById<ListView>(Resource.Id.EmployeeList);
            sv = view.FindViewById<SearchView>(Resource.Id.search_view);

            // A default ColorDrawable is transparent, so only the inflated layout's own background
            // shows around the content.
            Dialog.Window.SetBackgroundDrawable(new ColorDrawable());

            btn.Click += CloseList;
            
            lv.Adapter = new EmployeeListViewAdapter(Activity, tableItems);

            // The search view's inner text field is looked up by id so that its text color can be
            // set to black.
            TextView txtSearch = sv.FindViewById<EditText>(Resource.Id.search_src_text);
            txtSearch.SetTextColor(Resources.GetColor(Resource.Color.colorBlack));

            sv.QueryHint = "ค้นหาข้อมูลพนักงาน";
            sv.Iconified = false;//make search bar always visible.
            // Expanding the view and then clearing focus keeps the box open without starting with
            // the cursor in it.
            sv.ClearFocus();
            // Submitting only drops focus, because filtering has already happened on every change.
            sv.QueryTextSubmit += (s, e) => {
                sv.ClearFocus();
            };

            // Each change filters again from the full list, so deleting characters widens the
            // results.
            sv.QueryTextChange += (s, e) => {
                FilterData(e.NewText,lv);
            };

            lv.ChoiceMode = ChoiceMode.Single;
            lv.SetItemChecked(1, true);

            // The name, position, dept, ro and city labels are read from the tapped row view, in
            // the order the event arguments store them.
            lv.ItemClick += (s, e) =>
            {

                string txtVal1 = e.View.FindViewById<TextView>(Resource.Id.contact_atuocompleteView_name).Text;
                string txtVal2 = e.View.FindViewById<TextView>(Resource.Id.contact_atuocompleteView_position).Text;
                string txtVal3 = e.View.FindViewById<TextView>(Resource.Id.contact_atuocompleteView_dept).Text;
                string txtVal4 = e.View.FindViewById<TextView>(Resource.Id.contact_atuocompleteView_ro).Text;
                string txtVal5 = e.View.FindViewById<TextView>(Resource.Id.contact_atuocompleteView_city).Text;

                this.itemSelect(this, new DialogEmployeeListViewEventArgs(txtVal1, txtVal2, txtVal3, txtVal4, txtVal5));
                this.Dismiss();
            };
                 
            return view;
        }

        void CloseList(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Keeps each item whose SubHeading2, Heading or SubHeading contains the text, ignoring
        /// case because both sides are lowered. For example, "acc" keeps an item whose SubHeading
        /// is "Accounting". An empty text is contained in every string, so clearing the box shows
        /// the whole list again. The list view gets a new adapter rather than an updated one.
        /// </summary>
        public void FilterData(string text, ListView lvnew)
        {
            filteredList = new List<TableItem>();

            foreach (TableItem item in tableItems)
            {
                if (item.SubHeading2.ToLower().Contains(text.ToLower()) 
                    || item.Heading.ToLower().Contains(text.ToLower())
                    || item.SubHeading.ToLower().Contains(text.ToLower()))
                {
                    filteredList.Add(item);
                }
            }

            lvnew.Adapter = new EmployeeListViewAdapter(Activity, filteredList);
        }

        /// <summary>
        /// Logs the exception under code M402 with the line number of the top stack frame, which is
        /// 0 when no file info is available. Any failure while logging is swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try
            {
                string errorcode = "M402";
                var st = new System.Diagnostics.StackTrace(ex, true);
                var frame = st.GetFrame(0);

                int fileNo = frame.GetFileLineNumber();

                SendMobileDeviceErrorLog errorLog = new SendMobileDeviceErrorLog(Activity, errorcode, ex, fileNo);
                errorLog.Execute();
            }
            catch (Exception) {

            }

        }

        /// <summary>
        /// The no-title request comes before the base call, which sets the dialog's content view,
        /// and Android rejects feature requests after that. The animation style is applied once the
        /// base call has run.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            //Remove Title
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            base.OnActivityCreated(savedInstanceState);
            //Apply animation
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
        }
    }

}
