/*
 * Carries four totals as strings: found, not found, null and all.
 */
namespace CyviMex.Models
{
    public class AVSFilterSum
    {
        public string SumFound { get; set; }
        public string SumNotFound { get; set; }
        public string SumNull { get; set; }
        public string SumAll { get; set; }
    }
}
