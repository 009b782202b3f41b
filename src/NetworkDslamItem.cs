namespace CyviMex
{
    /// <summary>
    /// One GPON entry under a network node, with its item count.
    /// </summary>
    public class NetworkDslamItem
    {
        public string GPON { get; set; }
        public string Detail { get; set; }
        public int CountItem { get; set; }
    }
}
