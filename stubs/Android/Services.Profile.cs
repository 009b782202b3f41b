// Stand-in for which context registered a broadcast receiver: as on Android, a stopped service's
// receivers are unregistered with it (the read-aloud service's push receiver).
using System.Runtime.CompilerServices;
using Android.Content;

namespace StandIn
{
    public static partial class Host
    {
        public static readonly ConditionalWeakTable<BroadcastReceiver, Context> ReceiverOwners = new ConditionalWeakTable<BroadcastReceiver, Context>();
    }
}
