/*
 * Holds one invoice line with paid and due dates, billing amounts, cycle and month-year text. The
 * amounts are strings, so any sums need parsing first.
 */
namespace CyviMex.Models
{
    class ModelCustomerInfoInvoice
    {
        public string PaidDate { get; set; }
        public string Invoice { get; set; }
        public string BillTotal { get; set; }
        public string BillImprove { get; set; }
        public string BillPaid { get; set; }
        public string BillValue { get; set; }
        public string Cycle { get; set; }
        public string DueDate { get; set; }

        public string MonthYear { get; set; }

    }
}
