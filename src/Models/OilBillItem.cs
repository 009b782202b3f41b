/*
 * Holds one fuel bill record: vehicle label, fill date, mileage, insert details, bill text and
 * check status as both code and text. Mileage is kept as a string.
 */
using Java.Text;

namespace CyviMex.Models
{
    class OilBillItem
    {
        public int ID { get; set; }
        public string WhiteLabel { get; set; }
        public string DateOilFill { get; set; }
        public string Mile { get; set; }
        public string DateInsert { get; set; }
        public string UserInsert { get; set; }
        public string UserInsertName { get; set; }
        public string Bill { get; set; }
        public string CheckStatus { get; set; }
        public string CheckStatusText { get; set; }

    }
}
