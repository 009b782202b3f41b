/*
 * Holds one channel's message summary: title, value, send and read times, and channel name,
 * description and owner. It also has a read flag and status text; all fields are strings except
 * the channel ID and read flag.
 */
using Android.Content.Res;

namespace CyviMex.Models
{
    class ListInBoxGroupCount
    {
        public int channelID { get; set; }
        public string messageTitle { get; set; }
        public string messageValue { get; set; }
        public string sentTime { get; set; }
        public string readTime { get; set; }
        public string channelName { get; set; }
        public string channelDesc { get; set; }
        public string channelOwner { get; set; }
        public bool IsRead { get; set; }
        public string StatusCode { get; set; }
        public string StatusDetail { get; set; }
        public string StatusTitle { get; set; }
    }
}
