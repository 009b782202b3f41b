namespace CyviMex
{
    /// <summary>
    /// A 7-Eleven shop near the searched point (seven.php); distance is the server's text.
    /// </summary>
    class SevenItems
    {
        public string name { get; set; }
        public string address { get; set; }
        public string distance { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
    }
}
