/*
 * Defines a plain mutable class holding two settable string properties, without behavior.
 */
namespace DorleDex.Views
{
    public class Item
    {
        public string A1 { get; set; }
        public string A2 { get; set; }
    }
}
