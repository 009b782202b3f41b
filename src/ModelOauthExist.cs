using System;

namespace CyviMex
{
    /// <summary>
    /// Result of an OAuth check, holding the employee's profile and photo.
    /// </summary>
    class ModelOauthExist
    {
        public string Code { get; set; }
        public string CodeDescription { get; set; }
        public string EmployeeNo { get; set; }
        public string ThaiFullName { get; set; }
        public string Email { get; set; }
        public string Position { get; set; }
        public string Workplace { get; set; }
        public string Section { get; set; }
        public string Division { get; set; }
        public string Department { get; set; }
        public string Isactive { get; set; }
        public string Mobile { get; set; }
        public string MobileCompany { get; set; }
        public string Workphone { get; set; }
        public string Region { get; set; }

       
       
        /// <summary>
        /// Write-only; read the photo through Image.
        /// </summary>
        public string ImageBase64 { private get; set; }

        public byte[] Image
        {
            get
            {
                // Null or empty gives null. Input that is not Base64 throws.
                return ImageBase64 != "" && ImageBase64 != null
                    ? Convert.FromBase64String(ImageBase64)
                    : null;
            }
        }
    }
}
