/*
 * Plain holder of four string properties: province, white label and two names.
 */
namespace CyviMex.Models
{
    class CarDetail
    {
        public string Province { get; set; }
        public string WhiteLabel { get; set; }
        public string Name1 { get; set; }
        public string NameDiv { get; set; }
    }
}
