namespace CyviMex
{
    /// <summary>
    /// Supply item assigned to an employee, with requester contact details.
    /// </summary>
    public class ModelPim
    {
        public string itemTag { get; set; }
        public int amount { get; set; }
        public string EmployeeNO { get; set; }
        public string itemCost { get; set; }
        public string itemDescription { get; set; }
        public string itemName { get; set; }
        public string EmpName { get; set; }
        public string Email { get; set; }
        public string Department { get; set; }
    }
}
