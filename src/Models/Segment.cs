/*
 * Holds one segment entry as two settable strings, strdvsncdebs and strdvsnnm.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class Segment : ObservableObject
    {
        public string strdvsncdebs { get; set; }
        public string strdvsnnm { get; set; }
    }
}
