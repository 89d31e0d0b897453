using Xamarin.Forms;

namespace DorleDex.Controls
{
    /// <summary>
    /// The app's own DatePicker, so that each platform can give it its own renderer.
    /// </summary>
    public class CustomDatePicker : DatePicker
    {
    }
}
