/*
 * Holds one customer's contact record as plain strings: four address lines, city, state, pincode,
 * email, home, office and mobile numbers, a type and an ID.
 */
namespace DorleDex.Models
{
    public class CustomerDetails
    {
        public string custAdd1 { get; set; }
        public string custAdd2 { get; set; }
        public string custAdd3 { get; set; }
        public string custAdd4 { get; set; }
        public string custID { get; set; }
        public string custCity { get; set; }
        public string custEmail { get; set; }
        public string custHomeNo { get; set; }
        public string custMobileNo { get; set; }
        public string custName { get; set; }
        public string custOfficeNo { get; set; }
        public string custPincode { get; set; }
        public string custState { get; set; }
        public string custType { get; set; }
        public string strAreaID { get; set; }
        /// <summary>
        /// Latitude and longitude are kept as strings like every other field here, not as numbers.
        /// </summary>
        public string strLat { get; set; }
        public string strLng { get; set; }
        public string strcallingno { get; set; }
        public string strresult { get; set; }
    }
}
