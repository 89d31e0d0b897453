/*
 * Holds one dealer branch as three settable strings: strbrcd, strbrcdebs and strbrnm.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class DealerBranch : ObservableObject
    {
        public string strbrcd { get; set; }
        public string strbrcdebs { get; set; }
        public string strbrnm { get; set; }
    }
}
