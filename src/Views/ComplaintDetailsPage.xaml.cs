/*
 * Shows complaint details in a popup page bound to the search reports page's view model.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplaintDetailsPage : PopupPage
    {
        public ComplaintDetailsPage()
        {
            InitializeComponent();
            // The popup reads that page's view model, so it shows whatever it currently holds.
            BindingContext = SearchReportsPage.ViewModel;
        }
    }
}
