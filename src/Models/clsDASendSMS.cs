/*
 * Five string properties, ref_comp_no among them, with no validation or behavior.
 */
namespace DorleDex.Models
{
    public class clsDASendSMS
    {
        public string ref_comp_no { get; set; }
        public string secret_cd { get; set; }
        public string status { get; set; }
        public string strvdt { get; set; }
        public string send_by { get; set; }
    }
}
