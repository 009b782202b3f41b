/*
 * Feeds a fragment pager with order-sale fragments and their tab names, held in two lists matched
 * by index. AddFragment appends to both so they stay the same length, and Count and GetItem read
 * the fragment list.
 */
using AndroidX.Fragment.App;
using Java.Lang;
using String = Java.Lang.String;
using CyviMex.Fragments;
using System.Collections.Generic;

namespace CyviMex
{
    public class OCSTabAdapter : FragmentPagerAdapter
    {
        public List<OCSMyOrderSaleFragment> Fragments { get; set; }
        public List<string> FragmentNames { get; set; }

        public OCSTabAdapter(FragmentManager sfm) : base(sfm)
        {
            Fragments = new List<OCSMyOrderSaleFragment>();
            FragmentNames = new List<string>();
        }

        public void AddFragment(OCSMyOrderSaleFragment fragment, string name)
        {
            Fragments.Add(fragment);
            FragmentNames.Add(name);
        }
        public override int Count
        {
            get { return Fragments.Count; }
        }
        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            return Fragments[position];
        }
        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // The title is built each time the pager asks, so the name Orders with getItemCount 3
            // gives Orders (3).
            return new String(FragmentNames[position] + " (" + Fragments[position].getItemCount.ToString() + ")");
        }
    }
}
