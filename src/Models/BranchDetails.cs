/*
 * Holds one branch record as four settable strings, a state and its state id among them.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class BranchDetails : ObservableObject
    {
        public string strbrcd { get; set; }
        public string strstate { get; set; }
        public string strstate_id { get; set; }
        public string strbrnm { get; set; }
    }
}
