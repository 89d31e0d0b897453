/*
 * Holds one item entry as three settable strings, strsegment4 among them.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class ItemCode : ObservableObject
    {
        public string stritemcd { get; set; }
        public string stritemnm { get; set; }
        public string strsegment4 { get; set; }

    }
}
