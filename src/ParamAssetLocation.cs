namespace CyviMex
{
    /// <summary>
    /// Holds one asset location as a code and name pair.
    /// </summary>
    class ParamAssetLocation
    {
        public string LocationCode { get; set; }
        public string LocationName { get; set; }
    }
}
