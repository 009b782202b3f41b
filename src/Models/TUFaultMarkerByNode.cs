namespace CyviMex.Models
{
    /// <summary>
    /// The open tickets of one network node: their count and the oldest one's age in minutes.
    /// </summary>
    public class TUFaultMarkerByNode
    {
        public string LocationCode { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int countFault { get; set; }
        public int IsFTTX { get; set; }
        public int UserTime { get; set; }
    }
}
