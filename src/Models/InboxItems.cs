/*
 * Holds one inbox message with its channel, sender, read state and status text, plus display
 * fields for type, icon, line count and expansion state.
 */
using System;

namespace CyviMex.Models
{
    class InboxItems
    {
        public int messageID { get; set; }
        public string messageTitle { get; set; }
        public string messageValue { get; set; }
        public string sentTime { get; set; }
        public string sender { get; set; }
        public string readTime { get; set; }
        public string channelName { get; set; }
        public string channelDesc { get; set; }
        public string channelOwner { get; set; }
        public bool IsRead { get; set; }
        public string StatusCode { get; set; }
        public string StatusDetail { get; set; }
        public string StatusTitle { get; set; }


        public string msgType { get; set; }
        public string msgIconName { get; set; }
        public int lineCount { get; set; }
        /// <summary>
        /// Nullable, so "never set" is distinct from false.
        /// </summary>
        public Boolean? expanded { get; set; }
        /// <summary>
        /// Read-only view of expanded: true only when it holds true, and false for both null and
        /// false.
        /// </summary>
        public Boolean IsExpanded => (expanded.HasValue && expanded == true) ? true : false;

    }
}
