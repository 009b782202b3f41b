/*
 * Holds one channel subscription entry: system, channel name, owner and ID, enable and lock bytes,
 * and sender, time and token text.
 */
namespace CyviMex.Models
{
    public class ModelSubscribe
    {
        public string SystemDescription { get; set; }       
        public string channelName { get; set; }
        public string channelOwner { get; set; }
        /// <summary>
        /// enableApp and lockApp are bytes, while IsSubscribe and IsFlag are ints.
        /// </summary>
        public byte enableApp { get; set; }
        public int channelID { get; set; }
        public int IsSubscribe { get; set; } //0 or 1
        public int IsFlag { get; set; } // 0 or 1

        //ตัวใหม่
        public byte lockApp { get; set; }
        public string sender { get; set; }
        public string sentTime { get; set; }
        public string channelToken { get; set; }
    }
}
