/*
 * Creates the dashboard page's view model, hands it the page's navigation, binds the page to it,
 * and shows an alert whenever the view model raises its error event.
 */
using DorleDex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainDashboardPage : ContentPage
    {
        /// <summary>
        /// Static, so it holds the view model of the most recently constructed page; each new page
        /// replaces it.
        /// </summary>
        public static MainDashboardViewModel mainDashboardViewModel;
        public MainDashboardPage()
        {
            InitializeComponent();
            mainDashboardViewModel = new MainDashboardViewModel();
            mainDashboardViewModel.VmNavigation = Navigation;
            this.BindingContext = mainDashboardViewModel;
            mainDashboardViewModel.DisplayErrorMessage += MainDashboardViewModel_DisplayErrorMessage;
        }

        private void MainDashboardViewModel_DisplayErrorMessage()
        {
            // The returned task is not awaited, so the handler returns before the user dismisses
            // the alert.
            DisplayAlert("Authorization Error", "You are not authorized to enter", "Ok");
        }
    }
}
