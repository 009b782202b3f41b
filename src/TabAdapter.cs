/*
 * Feeds a fragment pager with any fragments and their tab titles, kept in two lists matched by
 * index; AddFragment appends to both together so position n gives the nth fragment and the nth
 * name.
 */
using AndroidX.Fragment.App;
using Java.Lang;
using String = Java.Lang.String;

namespace CyviMex
{
    public class TabAdapter : FragmentPagerAdapter
    {
        public System.Collections.Generic.List<AndroidX.Fragment.App.Fragment> Fragments { get; set; }
        public System.Collections.Generic.List<string> FragmentNames { get; set; }

        public TabAdapter(FragmentManager sfm) : base(sfm)
        {
            Fragments = new System.Collections.Generic.List<AndroidX.Fragment.App.Fragment>();
            FragmentNames = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// The order of calls sets the tab order: the first fragment added is position 0.
        /// </summary>
        public void AddFragment(AndroidX.Fragment.App.Fragment fragment, string name)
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
            // Titles are the plain names, with no count appended.
            return new String(FragmentNames[position]);
        }
    }
}
