namespace CyviMex
{
    /// <summary>
    /// Network equipment point with pin and port capacity counts, and a distance value.
    /// </summary>
    class NetworkEQ
    {
        public string SP_MAIN { get; set; }
        /// <summary>
        /// These coordinates are strings, unlike the float Latitude and Longitude below.
        /// </summary>
        public string dspLat { get; set; }
        public string dspLng { get; set; }
        public string StatusCode { get; set; }
        public string StatusDetail { get; set; }
        public string LocationCode { get; set; }
        public string EQDetail { get; set; }
        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public string DP { get; set; }
        public int PinAll { get; set; }
        public int PinAvai { get; set; }
        public int PinInService { get; set; }
        public int PortAll { get; set; }
        public int PortAvai { get; set; }
        public int PortInService { get; set; }
        public string CardType { get; set; }
        public int IsFTTX { get; set; }
        public float distance { get; set; }

        public string Dslam { get; set; }
        public string Location { get; set; }
        public string Primary { get; set; }
        public string DSP { get; set; }
        public string Secondary { get; set; }
        public int CountCustomer { get; set; }

    }
}
