/*
 * Pairs a strflag value with strerrmsg text; holds no logic.
 */
namespace DorleDex.Models
{
    public class clsDECompAdd
    {
        public string strflag { get; set; }
        public string strerrmsg { get; set; }
    }
}
