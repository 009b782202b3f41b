/*
 * Holds the full detail of one installation request: customer and appointment data, network path
 * fields, coordinates and timing. Every value except IsFTTx is a string, including coordinates,
 * lengths, power and used time, so callers must parse before any arithmetic.
 */
namespace CyviMex.Models
{    class InstallItemDetail
    {
        public string Dummy { get; set; }
        public string RequestNo { get; set; }
        public string CustName { get; set; }
        public string CustTelNo { get; set; }
        public string CustAppointDate { get; set; }
        public string CustAppointTime { get; set; }
        public string Dslam { get; set; }
        public string Mdf { get; set; }
        public string Package { get; set; }
        /// <summary>
        /// Two coordinate pairs exist, Lat/Long and NewLat/NewLong. This class neither validates
        /// nor reconciles them, and either may hold blank text.
        /// </summary>
        public string Lat { get; set; }
        public string Long { get; set; }
        public string DWLength { get; set; }
        public string Memo { get; set; }

        public string SUBRACK_SLOT { get; set; }
        public string PORT { get; set; }
        public string PRI_PAIR { get; set; }
        public string DP_PIN { get; set; }
        public string NODE_NAME { get; set; }
        public string FTTX1 { get; set; }
        public string FTTX2 { get; set; }
        public string FTTX4 { get; set; }
        public string SPLayer1 { get; set; }
        public string SPLayer2 { get; set; }
        public string FT { get; set; }
        public string ProvinceZone { get; set; }
        public string IpDslam { get; set; }
        public string UserRadius { get; set; }
        public string INSTALLATION_ADDRESS { get; set; }
        public int IsFTTx { get; set; }
        public string Power { get; set; }
        public string DwDistance { get; set; }
        public string NewLat { get; set; }
        public string NewLong { get; set; }
        public string NetWork { get; set; }
        /// <summary>
        /// UsedTime is kept as its own string and is not computed here from StartTime and EndTime.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string UsedTime { get; set; }
    }    
}
