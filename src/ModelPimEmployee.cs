namespace CyviMex
{
    /// <summary>
    /// Minimal employee record: an ID and a Thai name only.
    /// </summary>
    public class ModelPimEmployee
    {
        public string Empid { get; set; }
        public string thai_name { get; set; }
    }
}
