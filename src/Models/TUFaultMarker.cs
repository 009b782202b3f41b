namespace CyviMex.Models
{
    /// <summary>
    /// A ticket on the map. appoint: 0 appointed, 1 appointment met, 2 in progress, 3 missed;
    /// kpi: 0 green, 1 yellow, 2 red; IsFTTx 0 is a copper line.
    /// </summary>
    public class TUFaultMarker
    {
        public string TicketNo { get; set; }
        public string TeamCode { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int IsFTTx { get; set; }
        public int appoint { get; set; }
        public int kpi { get; set; }
    }
}
