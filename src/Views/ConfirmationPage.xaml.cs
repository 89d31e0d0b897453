/*
 * Shows the outcome of a complaint submission by reading the static LUMCRMFormPage.ViewModel and
 * listing the generated complaint id of each product whose web service call and SMS both
 * succeeded. With at least one id the confirmation grid shows; otherwise the error grid shows and
 * the navigation bar back button returns. The buttons open a fresh form page behind a loading
 * popup or pop back.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorleDex.ViewModels;
using Plugin.Connectivity;
using DorleDex.Helpers;
using DorleDex.Models;
using Rg.Plugins.Popup.Extensions;

namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        public string Description = string.Empty;
        public ConfirmationPage(string ComplaintID = "")
        {
            NavigationPage.SetHasBackButton(this, false);

            Description = string.Empty;

            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
            BindingContext = new BaseViewModel();

            //Confirmation Page
            if (LUMCRMFormPage.ViewModel != null)
            {
                foreach(ProductDetails productDetails in LUMCRMFormPage.ViewModel?.Complaint?.ListOfProductDetails)
                {
                    if(productDetails.IsWebServiceCallSuccessful && productDetails.IsSMSSentSuccessful)
                    {
                        // Each id ends with a newline, so ids A1 and B2 give "A1\nB2\n", one per
                        // label line.
                        Description = Description + productDetails.GeneratedComplaintId + "\n";
                    }
                }
            }

            // Empty when the view model is null or no product passed both checks.
            if(string.IsNullOrEmpty(Description))
            {
                ConfirmGrid.IsVisible = false;
                ErrorGrid.IsVisible = true;
                NavigationPage.SetHasBackButton(this, true);
            }
            else
            {
                DescriptionLbl.Text = Description;
                ConfirmGrid.IsVisible = true;
                ErrorGrid.IsVisible = false;
            }

        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true swallows the hardware back press.
            return true;
        }
        async void RegisterNewBtn_Clicked(object sender, EventArgs e)
        {
            // The loading popup covers the push and is removed after it.
            await Navigation.PushPopupAsync(new LoadingScreen(), true);
            await Navigation.PushAsync(new LUMCRMFormPage());
            await Navigation.PopPopupAsync(true);
        }
        async void GoBackButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
