/*
 * Describes one main-menu button: titles in two languages, icon resource names, region and group,
 * order, intent name and system ID, plus several flags.
 */
namespace CyviMex.Models
{
    public class MainMenuItems
    {
        public string SystemDescription { get; set; }
        public string EmployeeNO { get; set; }
        public string ButtonTitleTH { get; set; }
        public string ButtonTitleEN { get; set; }
        public string IconResId { get; set; }
        public string IconDisableResId { get; set; }
        public byte IsDisable { get; set; }
        public int RegionID { get; set; }
        public int GroupID { get; set; }        
        public string IntentName { get; set; }
        public int OrderNo { get; set; }
        /// <summary>
        /// IsDisable and IsEnable are independent bytes, and nothing here keeps them consistent
        /// with each other.
        /// </summary>
        public byte IsEnable { get; set; }
        public int IsFavorite { get; set; } //0 or 1
        public int IsSort { get; set; } // 0 or 1
        public int SystemID { get; set; }
    }
}
