/*
 * Describes an inbox group with its total message count and status fields, and holds a list of
 * channels, each with its own item count.
 */
using System.Collections.Generic;

namespace CyviMex.Models
{
    public class InboxGroupCountList
    {
        public int GroupNo { get; set; }
        public string GroupName { get; set; }
        public int totalInbox { get; set; }
        public string StatusCode { get; set; }
        public string StatusDetail { get; set; }
        public string StatusTitle { get; set; }

        /// <summary>
        /// Null until assigned; nothing here sums each countItem into totalInbox.
        /// </summary>
        public List<InboxGroupCountListItem> item { get; set; }
    }

    public class InboxGroupCountListItem
    {
        public int channelID { get; set; }
        public string channelName { get; set; }
        public string channelDesc { get; set; }
        public int countItem { get; set; }
    }
}
