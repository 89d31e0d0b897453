/*
 * Backs the web view page with an activity-indicator flag and a navigation reference.
 */
using Xamarin.Forms;

namespace DorleDex.ViewModels
{
    public class WebViewPageViewModel : BaseViewModel
    {
        public INavigation VmNavigation;

        private bool _isActivityIndicatorVisible;

        public bool IsActivityIndicatorVisible
        {
            get => _isActivityIndicatorVisible;
            set => SetProperty(ref _isActivityIndicatorVisible, value);
        }

        public WebViewPageViewModel()
        {
            // Visible from construction; nothing in this class turns it off.
            IsActivityIndicatorVisible = true;
        }
    }
}
