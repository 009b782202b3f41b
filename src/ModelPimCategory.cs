namespace CyviMex
{
    /// <summary>
    /// Three-level category path; IDs are ints here, unlike the string IDs in ModelPimMy.
    /// </summary>
    public class ModelPimCategory
    {
        public string mainCategoryName { get; set; }
        public string subCategory1Name { get; set; }
        public string subCategory2Name { get; set; }
        public int mainCategoryID { get; set; }
        public int subCategory1ID { get; set; }
        public int subCategory2ID { get; set; }
    }
}
