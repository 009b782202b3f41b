namespace CyviMex
{
    /// <summary>
    /// A company shop's position near the searched point (shopInArea.php).
    /// </summary>
    class ShopPointArea
    {
        public string ShopCode { get; set; }
        public double ShopLatitude { get; set; }
        public double ShopLongitude { get; set; }
    }
}
