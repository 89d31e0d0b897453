/*
 * Shows a popup bound to the form page's shared view model and forwards each tapped item to that
 * model's add command; neither back presses nor background taps close it.
 */
using DorleDex.Models;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectNatureOfComplaints : PopupPage
    {
        public SelectNatureOfComplaints()
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;
            BindingContext = LUMCRMFormPage.ViewModel;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the popup stays open.
            return true;
        }


        private void SelectNatureOfComplaintList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // If the tapped item isn't a Defect, the cast yields null and the command receives
            // null.
            LUMCRMFormPage.ViewModel.NatureOfComplaintAddedCommand.Execute(e.Item as Defect);
        }
    }
}
