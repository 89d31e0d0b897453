/*
 * Wraps a single pincode string in an object of its own.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class Pincode : ObservableObject
    {
        public string strpincode { get; set; }
    }
}
