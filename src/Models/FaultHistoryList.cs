/*
 * Describes one entry of a fault ticket history. Every field is a string, including dates,
 * duration and status, so any parsing or formatting happens in the code that reads it.
 */
namespace CyviMex.Models
{
    class FaultHistoryList
    {
        public string ContactNo { get; set; }
        public string ContactYear { get; set; }
        public string TicketNo { get; set; }
        public string TicketNum { get; set; }
        public string CreateDate { get; set; }
        public string CloseDate { get; set; }
        public string TicketDetail { get; set; }
        public string Invest { get; set; }
        public string WorkGroup { get; set; }
        public string WorkGroupName { get; set; }
        public string ReceiveBy { get; set; }
        /// <summary>
        /// Each date appears twice: as CreateDate/CloseDate and as a separate Thai text field. This
        /// class neither links them nor derives one from the other.
        /// </summary>
        public string CloseDateThai { get; set; }
        public string CreateDateThai { get; set; }
        public string DurationTime { get; set; }
        public string Status { get; set; }
    }
}
