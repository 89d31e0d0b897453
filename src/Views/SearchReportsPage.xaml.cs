/*
 * Code-behind that builds one view model, hands it the page's navigation and binding context, and
 * forwards tap, list-item and date-picker events to its commands.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorleDex.Models;
using DorleDex.ViewModels;
using DorleDex.Helpers;

namespace DorleDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchReportsPage : ContentPage
    {
        /// <summary>
        /// Static, so every new page replaces it and all handlers use the latest instance.
        /// </summary>
        public static SearchReportsPageViewModel ViewModel;
        #region Constructors
        public SearchReportsPage()
        {
            InitializeComponent();
            ViewModel = new SearchReportsPageViewModel();
            // The view model needs this navigation for its commands to move between pages.
            ViewModel.VmNavigation = this.Navigation;
            this.BindingContext = ViewModel;
        }
        #endregion

        #region Events
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            this.DatePickerCtrl.Focus();
        }
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Non-matching items arrive as null through the cast.
            ViewModel.ItemTappedCommand.Execute(e.Item as clsSearchReportD);
        }
        private void DatePickerCtrl_DateSelected(object sender, DateChangedEventArgs e)
        {
            ViewModel.DateChangedCommand.Execute(e.NewDate);
        }
        private void DatePickerCtrl_Focused(object sender, FocusEventArgs e)
        {
            // DateSelected fires only on change, so the shown default date is pushed here.
            if (ViewModel.SelectedDate == null)
            {
                ViewModel.DateChangedCommand.Execute(DatePickerCtrl.Date);
            }
        }
        #endregion
    }
}
