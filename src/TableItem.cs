namespace CyviMex
{
    /// <summary>
    /// One row of a picker list (employees, cars, locations...). Image holds the photo bytes; the
    /// JSON carries it as base64.
    /// </summary>
    public class TableItem
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public string SubHeading2 { get; set; }
        public string SubHeading4 { get; set; }
        public string SubHeading5 { get; set; }
        public byte[] Image { get; set; }
        public int ImageResourceId { get; set; }
        public string IndexItem { get; set; }
    }
}
