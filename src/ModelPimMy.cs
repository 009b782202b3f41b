namespace CyviMex
{
    /// <summary>
    /// Like ModelPim, but adds a pimID and category IDs, which are held as strings here.
    /// </summary>
    public class ModelPimMy
    {
        public string itemTag { get; set; }
        public int pimID { get; set; }
        public int amount { get; set; }
        public string EmployeeNO { get; set; }
        public string itemCost { get; set; }
        public string itemDescription { get; set; }
        public string itemName { get; set; }
        public string EmpName { get; set; }
        public string Email { get; set; }
        public string Department { get; set; }
        public string mainCategoryID { get; set; }
        public string subCategory1ID { get; set; }
        public string subCategory2ID { get; set; }
    }
}
