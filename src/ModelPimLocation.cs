namespace CyviMex
{
    /// <summary>
    /// Shop location as a code and name pair.
    /// </summary>
    public class ModelPimLocation
    {
        public string SHOP_CODE { get; set; }
        public string SHOP_NAME { get; set; }

   
    }
}
