namespace CyviMex
{
    /// <summary>
    /// One shop's card (shopDetail.php?shopCode=); ShopIMG is the picture's URL.
    /// </summary>
    class ShopItemDetail
    {
        public string ShopCode { get; set; }
        public string ShopName { get; set; }
        public string ShopAddress { get; set; }
        public string timeOpen { get; set; }
        public string ShopPhone { get; set; }
        public string ShopLocation { get; set; }
        public string ShopIMG { get; set; }
    }
}
