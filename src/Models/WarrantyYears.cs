/*
 * Wraps the warranty-years value as a single string rather than a number.
 */
using DorleDex.Helpers;

namespace DorleDex.Models
{
    public class WarrantyYears : ObservableObject
    {
        public string strWARRANTY_YRS { get; set; }
    }
}
