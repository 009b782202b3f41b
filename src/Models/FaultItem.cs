/*
 * Holds one fault ticket's customer, package, location and contact text, plus three numeric
 * fields: a user time, a distance and an FTTx flag.
 */
namespace CyviMex.Models
{
    class FaultItem
    {
        public string TicketNo { get; set; }
        public string ACCOUNTNUM { get; set; }
        public string CUSR_NAME { get; set; }
        public string PACKAGE { get; set; }
        public string LOCATION_CODE { get; set; }
        public string SYMPTOM_DETAIL { get; set; }
        public string CONTACT_TEL { get; set; }
        public string LAST_WG { get; set; }
        public int UserTime { get; set; }        
        /// <summary>
        /// Stays 0 until assigned, since nothing in this class computes it.
        /// </summary>
        public float distance { get; set; }
        public int IsFTTx { get; set; }

    }
}
