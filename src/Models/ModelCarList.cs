/*
 * Holds one vehicle's registration details: province, label, company and two name/code pairs.
 * These are followed by its insurance kind, company, ID, date and contact numbers, all as strings.
 */
namespace CyviMex.Models
{
    class ModelCarList
    {        
        public string Province { get; set; }
        public string Whitelabel { get; set; }
        public string Company { get; set; }
        public string Name1 { get; set; }
        public string Code1 { get; set; }
        public string Name2 { get; set; }
        public string Code2 { get; set; }
        public string InsuranceKind { get; set; }
        public string InsuranceCompany { get; set; }
        public string InsuranceID { get; set; }
        public string InsuranceDate { get; set; }
        public string InsuranceTel { get; set; }
        public string InsuranceCallCenter { get; set; }
    }
}
