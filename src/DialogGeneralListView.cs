/*
 * Presents a caller-supplied list in a searchable dialog, reports the three displayed texts of the
 * tapped row through itemSelect, and then closes. The constructor takes the list, a type string
 * and a hint text. The type string is passed to every GeneralListViewAdapter the dialog builds,
 * and the hint text appears in the search box. Typing filters the full list again into a new
 * adapter, and a tap reads the row's Text1 to Text3 labels.
 */
using CyviMex.Helpers;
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
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace CyviMex
{
    internal class DialogGeneralListViewEventArgs : EventArgs
    {
        string selectText1;
        string selectText2;
        string selectText3;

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

        public DialogGeneralListViewEventArgs(string txtVal1, string txtVal2, string txtVal3)
        {
            returnText1 = txtVal1;
            returnText2 = txtVal2;
            returnText3 = txtVal3;
        }
    }

    internal class DialogGeneralListView : DialogFragment
    {
        Button btn;
        ListView lv;
        SearchView sv;
        /// <summary>
        /// Refers to the caller's list itself; FilterData always starts from it, never from a
        /// previous filter result.
        /// </summary>
        List<TableItem> TableItems = new List<TableItem>();
        List<TableItem> lstData = new List<TableItem>();
        List<TableItem> filteredList;
        /// <summary>
        /// typeSel is forwarded unchanged to each adapter, including filtered ones, and txtSel
        /// becomes the search hint.
        /// </summary>
        string typeSel, txtSel;

        public event EventHandler<DialogGeneralListViewEventArgs> itemSelect;

        public DialogGeneralListView (List<TableItem> passVal,string passType,string passText)
        {
            this.TableItems = passVal;
            this.typeSel = passType;
            this.txtSel = passText;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Uses the same layout and the same button, list and search ids as the employee
            // dialog.
            var view = inflater.Inflate(Resource.Layout.dialognetwork_employeelistview, container, false);

            btn = view.FindViewById<Button>(Resource.Id.butClose);
            lv = view.FindViewById<ListView>(Resource.Id.EmployeeList);
            sv = view.FindViewById<SearchView>(Resource.Id.search_view);

            Dialog.Window.SetBackgroundDrawable(new ColorDrawable());

            btn.Click += CloseList;

            lv.Adapter = new GeneralListViewAdapter(Activity, TableItems, typeSel);

            // The inner text field of the search view is found by id so its text color can be set
            // to black.
            TextView txtSearch = sv.FindViewById<EditText>(Resource.Id.search_src_text);
            txtSearch.SetTextColor(Resources.GetColor(Resource.Color.colorBlack));

            sv.QueryHint = txtSel;
            sv.Iconified = false;//make search bar always visible.
            // Expanded, then unfocused, so the box is visible without holding the cursor.
            sv.ClearFocus();
            sv.QueryTextSubmit += (s, e) => {
                sv.ClearFocus();
            };

            // Each change rebuilds the list from TableItems, so removing characters brings rows
            // back.
            sv.QueryTextChange += (s, e) => {
                FilterData(e.NewText, lv);
            };

            lv.ChoiceMode = ChoiceMode.Single;
            lv.SetItemChecked(1, true);

            // The texts come from the tapped row's Text1, Text2 and Text3 views, so they are
            // exactly what the adapter bound for that row.
            lv.ItemClick += (s, e) =>
            {

                string txtVal1 = e.View.FindViewById<TextView>(Resource.Id.Text1).Text;
                string txtVal2 = e.View.FindViewById<TextView>(Resource.Id.Text2).Text;
                string txtVal3 = e.View.FindViewById<TextView>(Resource.Id.Text3).Text;

                this.itemSelect(this, new DialogGeneralListViewEventArgs(txtVal1, txtVal2, txtVal3));
                this.Dismiss();


            };

            return view;
        }

        void CloseList(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Keeps items whose Heading or SubHeading contains the text, both lowered first. For
        /// example, "ba" keeps a Heading of "Bangkok". An empty text matches every item. A new
        /// adapter with the same typeSel replaces the old one.
        /// </summary>
        public void FilterData(string text, ListView lvnew)
        {
            filteredList = new List<TableItem>();

            foreach (TableItem item in TableItems)
            {
                if (item.Heading.ToLower().Contains(text.ToLower()) || item.SubHeading.ToLower().Contains(text.ToLower()))
                {
                    filteredList.Add(item);
                }
            }

            lvnew.Adapter = new GeneralListViewAdapter(Activity, filteredList, typeSel);
        }

        /// <summary>
        /// Logs under code M403 with the top frame's line number, or 0 without file info. Any error
        /// while logging is swallowed.
        /// </summary>
        private void SendErrorException(Exception ex)
        {
            try {
                string errorcode = "M403";
                var st = new System.Diagnostics.StackTrace(ex, true);
                var frame = st.GetFrame(0);

                int fileNo = frame.GetFileLineNumber();

                SendMobileDeviceErrorLog errorLog = new SendMobileDeviceErrorLog(Activity, errorcode, ex, fileNo);
                errorLog.Execute();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// The title feature must be requested before the base call gives the dialog its content
        /// view. The animation is set after it.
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
