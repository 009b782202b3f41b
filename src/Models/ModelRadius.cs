/*
 * Holds session accounting for one connection: radius timeout values, CardLabel3 and VCL_0_13,
 * session start and end, IP addresses, authentication, caller and MAC identity, traffic counters
 * and termination cause. Its fields repeat the last block of FaultLinePerformenceItems and add
 * Status; all are strings.
 */
namespace CyviMex.Models
{
    class ModelRadius
    {
        public string RadiusTimeOut5 { get; set; }
        public string RadiusTimeOut6 { get; set; }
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

        //check status
        public string Status { get; set; }
    }
}
