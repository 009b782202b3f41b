/*
 * Flat record of line-performance readings for one connection. The readings are grouped as
 * node/port/profile checks, optical module readings and session accounting fields. Every value,
 * including power, temperature, voltage and byte counts, is a string, so callers must parse before
 * comparing or doing arithmetic, and must expect empty or non-numeric text. Most readings come in
 * numbered copies that share a suffix, such as 3, 5 and 7; the class treats each copy as an
 * independent property and keeps nothing that links them.
 */
namespace CyviMex.Models
{
    class FaultLinePerformenceFTTxItems
    {
        //check before
        public string NodeUp3 { get; set; }
        public string NodeUp5 { get; set; }
        public string Port3 { get; set; }
        public string Port5 { get; set; }
        public string Profile3 { get; set; }
        public string Profile5 { get; set; }

        //optical_module_detail
        public string Vendorname3 { get; set; }
        /// <summary>
        /// Each optical measure below repeats with suffixes 3, 5 and 7, while the node, port and
        /// profile fields above only have 3 and 5.
        /// </summary>
        public string Vendorname5 { get; set; }
        public string Vendorname7 { get; set; }
        public string Moduletype3 { get; set; }
        public string Moduletype5 { get; set; }
        public string Moduletype7 { get; set; }
        public string Modulesubtype3 { get; set; }
        public string Modulesubtype5 { get; set; }
        public string Modulesubtype7 { get; set; }
        public string Txstreampower3 { get; set; }
        public string Txstreampower5 { get; set; }
        public string Txstreampower7 { get; set; }
        public string Rxstreampower3 { get; set; }
        public string Rxstreampower5 { get; set; }
        public string Rxstreampower7 { get; set; }
        public string Laserbias3 { get; set; }
        public string Laserbias5 { get; set; }
        public string Laserbias7 { get; set; }
        public string Temperature3 { get; set; }
        public string Temperature5 { get; set; }
        public string Temperature7 { get; set; }
        public string Voltage3 { get; set; }
        public string Voltage5 { get; set; }
        public string Voltage7 { get; set; }
        public string OLTpowerRx3 { get; set; }
        public string OLTpowerRx5 { get; set; }
        public string OLTpowerRx7 { get; set; }
        public string OLTpowerTx3 { get; set; }
        public string OLTpowerTx5 { get; set; }
        public string OLTpowerTx7 { get; set; }

        //check eingineering
        public string amount3 { get; set; }
        /// <summary>
        /// These two radius fields use suffixes 5 and 6, unlike the 3/5/7 pattern used elsewhere in
        /// this class.
        /// </summary>
        public string RadiusTimeOut5 { get; set; }
        public string RadiusTimeOut6 { get; set; }
        public string Starttime { get; set; }
        public string Endtime { get; set; }
        public string FramIp { get; set; }
        public string Ipv6 { get; set; }
        public string Auth { get; set; }
        public string CallingStationID { get; set; }
        public string MacAddr { get; set; }
        public string Sessiontime { get; set; }
        public string Upload { get; set; }
        public string Download { get; set; }
        public string Uploadv6 { get; set; }
        public string Downloadv6 { get; set; }
        public string TerminateCause { get; set; }

        /// <summary>
        /// Quality4 sits outside the commented groups and has no numbered siblings in this class.
        /// </summary>
        public string Quality4 { get; set; }
    }

}
