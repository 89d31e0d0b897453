/*
 * Holds one complaint location as two settable string properties, strlocnm and strlocno.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class ComplaintLocation : ObservableObject
    {
        public string strlocnm { get; set; }
        public string strlocno { get; set; }
    }
}
