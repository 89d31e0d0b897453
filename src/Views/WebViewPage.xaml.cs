using DorleDex.Helpers;
using DorleDex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        /// <summary>
        /// The web dashboard; the unit's code and the dealer's customer number follow it.
        /// </summary>
        public static string WebDashboardURI = "http://vpn.dealer-crm.example:1985/DealerDashboard/";

        private readonly WebViewPageViewModel ViewModel;

        public WebViewPage(string buCode)
        {
            InitializeComponent();
            ViewModel = new WebViewPageViewModel();
            ViewModel.VmNavigation = Navigation;
            BindingContext = ViewModel;
            DashboardWebView.Source = WebDashboardURI + buCode + "/" + GlobalResources.Current.LoggedInUserDetails.strcustno;
        }

        /// <summary>
        /// The indicator shows until the web view reports the page loaded.
        /// </summary>
        private void DashboardWebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            ViewModel.IsActivityIndicatorVisible = false;
        }
    }
}
