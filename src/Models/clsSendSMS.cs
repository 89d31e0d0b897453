/*
 * Wraps a single text value in strtext; no other members or logic.
 */
namespace DorleDex.Models
{
    public class clsSendSMS
    {
        public string strtext { get; set; }
    }
}
