namespace CyviMex
{
    /// <summary>
    /// One location ping for an employee and device, tagged with the feature in use.
    /// </summary>
    public class DeviceTrackerItem
    {
        public string EmployeeNO { get; set; }
        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public string UUID { get; set; }
        public string FunctionUsedName { get; set; }
    }
}
