/*
 * Flat record of line-performance readings for one connection. It holds port and status checks,
 * then downstream and upstream rate, max rate, attenuation, SNR and power, then session accounting
 * fields. Compared with FaultLinePerformenceFTTxItems, it replaces the optical block with
 * per-direction line metrics and adds port status, MAC learning, traffic table, quality and card
 * fields. All values are strings, so numeric comparisons need parsing first, and empty or
 * non-numeric text must be expected.
 */
namespace CyviMex.Models
{
    class FaultLinePerformenceItems
    {
        //check before
        public string NodeUp3 { get; set; }
        public string NodeUp5 { get; set; }
        public string Port3 { get; set; }
        public string Port5 { get; set; }
        public string Standardport3 { get; set; }
        public string Standardport5 { get; set; }
        public string Adminstatus3 { get; set; }
        public string Adminstatus5 { get; set; }
        public string Operationstatus3 { get; set; }
        public string Operationstatus5 { get; set; }
        public string Profile3 { get; set; }
        public string Profile5 { get; set; }
        /// <summary>
        /// TrafficTable3 has no suffix-5 partner, unlike the paired fields around it.
        /// </summary>
        public string TrafficTable3 { get; set; }
        public string MACaddresslearn3 { get; set; }
        public string MACaddresslearn5 { get; set; }
        /// <summary>
        /// Quality3 and Quality4 use suffixes 3 and 4, which breaks the 3/5 pairing of the fields
        /// above.
        /// </summary>
        public string Quality3 { get; set; }
        public string Quality4 { get; set; }
        /// <summary>
        /// Every downstream and upstream measure from here down comes in three copies, with
        /// suffixes 3, 5 and 7, one property per copy.
        /// </summary>
        public string Downstreamrate3 { get; set; }
        public string Downstreamrate5 { get; set; }
        public string Downstreamrate7 { get; set; }
        public string Downstreammaxrate3 { get; set; }
        public string Downstreammaxrate5 { get; set; }
        public string Downstreammaxrate7 { get; set; }
        public string Downstreamatten3 { get; set; }
        public string Downstreamatten5 { get; set; }
        public string Downstreamatten7 { get; set; }
        public string DownstreamSNR3 { get; set; }
        public string DownstreamSNR5 { get; set; }
        public string DownstreamSNR7 { get; set; }
        public string Downstreampower3 { get; set; }
        public string Downstreampower5 { get; set; }
        public string Downstreampower7 { get; set; }
        public string Upstreamrate3 { get; set; }
        public string Upstreamrate5 { get; set; }
        public string Upstreamrate7 { get; set; }
        public string Upstreammaxrate3 { get; set; }
        public string Upstreammaxrate5 { get; set; }
        public string Upstreammaxrate7 { get; set; }
        public string Upstreamatten3 { get; set; }
        public string Upstreamatten5 { get; set; }
        public string Upstreamatten7 { get; set; }
        public string UpstreamSNR3 { get; set; }
        public string UpstreamSNR5 { get; set; }
        public string UpstreamSNR7 { get; set; }
        public string Upstreampower3 { get; set; }
        public string Upstreampower5 { get; set; }
        public string Upstreampower7 { get; set; }

        //check eingineering
        public string amount3 { get; set; }
        public string RadiusTimeOut5 { get; set; }
        public string RadiusTimeOut6 { get; set; }
        /// <summary>
        /// CardLabel3 and VCL_0_13 appear here and in ModelRadius but not in
        /// FaultLinePerformenceFTTxItems.
        /// </summary>
        public string CardLabel3 { get; set; }
        public string VCL_0_13 { get; set; }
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

    }
    
}
