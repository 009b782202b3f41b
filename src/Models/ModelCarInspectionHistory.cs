/*
 * Holds one inspection record: the check date, three status strings and the checker's name.
 */
namespace CyviMex.Models
{
    public class ModelCarInspectionHistory
    {
        public string DateCheck { get; set; }
        public string Status1 { get; set; }
        public string Status2 { get; set; }
        public string Status3 { get; set; }
        public string NameCheck { get; set; }
    }
}
