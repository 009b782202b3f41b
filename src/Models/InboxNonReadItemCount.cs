/*
 * Carries a status code, detail text and an integer total of unread messages.
 */
namespace CyviMex.Models
{
    class InboxNonReadItemCount
    {
        public string StatusCode { get; set; }
        public int TotalNonRead { get; set; }        
        public string StatusDetail { get; set; }
    }
}
