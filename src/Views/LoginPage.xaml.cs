/*
 * Code-behind for the login page: the constructor creates a view model, gives it this page's
 * navigation, binds the page to it and subscribes handlers to its three events. The view model
 * raises those events, and the page answers by moving focus to the password entry or showing an
 * alert. On tablets both entry stacks are centered with no margin.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DorleDex.Models;
using DorleDex.ViewModels;

namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Static, so each new page replaces it and it always holds the latest page's view model.
        /// </summary>
        public static LoginViewModel loginViewModel;

        public LoginPage()
        {
            InitializeComponent();

            loginViewModel = new LoginViewModel();
            // Lets the view model navigate from this page without holding the page itself.
            loginViewModel.VmNavigation = this.Navigation;
            BindingContext = loginViewModel;
            loginViewModel.DisplayErrorMessage += LoginViewModel_DisplayErrorMessage;
            loginViewModel.ReturnKeyClicked += LoginViewModel_ReturnKeyClicked;
            loginViewModel.NetworkErrorReceived += loginViewModel_NetworkErrorReceived;
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                UserIdStack.HorizontalOptions = LayoutOptions.CenterAndExpand;
                UserIdStack.Margin = 0;
                PasswordStack.HorizontalOptions = LayoutOptions.CenterAndExpand;
                PasswordStack.Margin = 0;
            }
        }

        private void LoginViewModel_ReturnKeyClicked()
        {
            PasswordEntry.Focus();
        }

        private void LoginViewModel_DisplayErrorMessage(string message)
        {
            // The returned task is not awaited, so the handler returns while the alert is still
            // showing.
            DisplayAlert("Login Error", message, "Ok");
        }

        private async void loginViewModel_NetworkErrorReceived()
        {
            await DisplayAlert("Network Error", "You are not connected to the internet. Please try again later", "Ok");
        }
    }
}
