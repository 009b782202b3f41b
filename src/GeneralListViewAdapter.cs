/*
 * Binds a list of TableItem rows to an Android list, choosing the row layout and icon from a type
 * string fixed at construction. GetView inflates a row only when the list offers no view to
 * recycle, then fills the texts and icon by the same type string, so a recycled row always comes
 * from this adapter and has the layout that string picks. Count, the indexer and GetItemId all
 * read the same list passed in.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace CyviMex
{
    public class GeneralListViewAdapter : BaseAdapter<TableItem>
    {
        /// <summary>
        /// Held by reference, not copied, so changes the caller makes to its list show up in Count
        /// and GetView.
        /// </summary>
        List<TableItem> items;
        Activity context;
        /// <summary>
        /// Selects layout and icon by exact string match; a value matching no branch gets the
        /// TableViewLayout row with only Text3 filled.
        /// </summary>
        private string typeSel; 
        public GeneralListViewAdapter(Activity context, List<TableItem> items, string passType)
        {
            this.context = context;
            this.items = items;
            this.typeSel = passType;
        }
        /// <summary>
        /// Ids are just positions, so an item's id changes when items before it are added or
        /// removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItem this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = items[position];
            View view = convertView;

            // Inflated with a null parent; the empty type and AssetCategory use the text layout,
            // every other value the table layout.
            if (view == null)
            { // no view to re-use, create new
                if (typeSel == "")
                {
                    view = context.LayoutInflater.Inflate(Resource.Layout.TableTextViewLayout, null);
                }
                else if (typeSel == "AssetCategory")
                {
                    view = context.LayoutInflater.Inflate(Resource.Layout.TableTextViewLayout, null);
                }
                else
                {
                    view = context.LayoutInflater.Inflate(Resource.Layout.TableViewLayout, null);
                }
            }    

            // The empty type still sets the subheading but hides Text2, so only the heading and
            // chevron are visible.
            if (typeSel == "")
            {
                view.FindViewById<TextView>(Resource.Id.Text1).Text = item.Heading;
                view.FindViewById<TextView>(Resource.Id.Text2).Text = item.SubHeading;
                view.FindViewById<TextView>(Resource.Id.Text2).Visibility = ViewStates.Gone;
                view.FindViewById<ImageView>(Resource.Id.imageView1).SetImageResource(Resource.Drawable.ic_chevron_right_black_48dp);
            }
            else if (typeSel == "AssetLocation")
            {
                view.FindViewById<TextView>(Resource.Id.Text1).Text = item.Heading;
                view.FindViewById<TextView>(Resource.Id.Text2).Text = item.SubHeading;
                view.FindViewById<ImageView>(Resource.Id.imageView1).SetImageResource(Resource.Drawable.ic_action_road_sign);
            }
            else if (typeSel == "AssetCategory")
            {
                view.FindViewById<TextView>(Resource.Id.Text1).Text = item.Heading;
                view.FindViewById<TextView>(Resource.Id.Text2).Text = item.SubHeading;
                view.FindViewById<ImageView>(Resource.Id.imageView1).SetImageResource(Resource.Drawable.ic_building);
            }
            else if (typeSel == "OCSProvince")
            {
                view.FindViewById<TextView>(Resource.Id.Text1).Text = item.Heading;
                view.FindViewById<TextView>(Resource.Id.Text2).Text = item.SubHeading;
                view.FindViewById<TextView>(Resource.Id.Text3).Text = item.SubHeading2;
                view.FindViewById<ImageView>(Resource.Id.imageView1).SetImageResource(Resource.Drawable.ic_chevron_right_black_48dp);
            }
            else if (typeSel == "CarList")
            {
                view.FindViewById<TextView>(Resource.Id.Text1).Text = item.Heading;
                view.FindViewById<TextView>(Resource.Id.Text2).Text = item.SubHeading;
                view.FindViewById<ImageView>(Resource.Id.imageView1).SetImageResource(Resource.Drawable.ic_chevron_right_black_48dp);
            }
            else if (typeSel == "ProvinceList")
            {
                view.FindViewById<TextView>(Resource.Id.Text1).Text = item.Heading;
                view.FindViewById<TextView>(Resource.Id.Text2).Text = item.SubHeading;
                view.FindViewById<ImageView>(Resource.Id.imageView1).SetImageResource(Resource.Drawable.ic_chevron_right_black_48dp);
            }

            // Runs after every branch, whatever the type, and fills Text3 with the item's index
            // text.
            view.FindViewById<TextView>(Resource.Id.Text3).Text = item.IndexItem;

            return view;
        }
    }
}
