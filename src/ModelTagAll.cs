namespace CyviMex
{
    /// <summary>
    /// One tagged asset with its check result and current owner.
    /// </summary>
    class ModelTagAll
    {
        /// <summary>
        /// Nullable so a payload without this field still deserializes.
        /// </summary>
        public bool? expanded { get; set; }

        public bool IsExpanded
        {
            get
            {
                // Treats null as collapsed; only an explicit true counts as expanded.
                return (expanded == true);
            }
        }

        public string Tag { get; set; }
        public string ClassName { get; set; }
        public string Serial { get; set; }
        public string Status { get; set; }
        public string Category { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public string LocationCode { get; set; }
        public string LocationName { get; set; }
        public string EmpID { get; set; }
        public string EmpFirstname { get; set; }
        public string EmpLastname { get; set; }
        public string WarrantyDate1 { get; set; }
        public string WarrantyDate2 { get; set; }
        public string IsFound { get; set; }
        public string FoundCase { get; set; }
        public string remarks { get; set; }
        public string CheckDate { get; set; }
        public string CheckEmployee { get; set; }
        public string NewOwner { get; set; }
        public string Location { get; set; }
        public string FoundStatus { get; set; }
        public string NewID { get; set; }
    }
}
