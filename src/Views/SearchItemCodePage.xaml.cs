/*
 * Item-code picker popup that shares LUMCRMFormPage's view model; the selection grid stays
 * disabled until the list reports a selection, which is then written into Product.ItemCode.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using System.Runtime.CompilerServices;

namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchItemCodePage : PopupPage
    {
        public SearchItemCodePage()
        {
            InitializeComponent();

            // Kept off until an item is chosen.
            Grid_SelectItem.IsEnabled = false;
            this.CloseWhenBackgroundIsClicked = true;
            this.BindingContext = LUMCRMFormPage.ViewModel;
        }

        private void SearchItemCodeList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            Grid_SelectItem.IsEnabled = true;
            // The "as" cast stores null when the selected item is not an ItemCode.
            LUMCRMFormPage.ViewModel.Product.ItemCode = e.SelectedItem as DorleDex.Models.ItemCode;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled.
            return false;
        }
    }
}
