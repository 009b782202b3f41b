/*
 * Holds one follow-up entry: method, operator, remark and follow date, all as strings.
 */
namespace CyviMex.Models
{
    class ModelCustomerInfoDebtFollow
    {
        public string Method { get; set; }
        public string Operator { get; set; }
        public string Remark { get; set; }
        public string DateFollow { get; set; }
    }
}
