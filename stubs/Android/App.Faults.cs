// Stand-in for the window stack: a dialog belongs to its activity's window, so an activity started
// over it (as the fault ticket's History and Line-performance buttons do) covers it until it returns.
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace StandIn
{
    public static partial class Host
    {
        /// <summary>The dialogs on screen: those of the top activity and those of no activity.</summary>
        public static List<Dialog> ShownDialogs => Dialogs.Where(d => !(d.Context is Activity a) || a == Top).ToList();
    }
}
