using System.Windows.Input;
using DorleDex.Helpers;
using Xamarin.Forms;

namespace DorleDex.ViewModels
{
    /// <summary>
    /// Base of the view models, and the binding context of pages that only need Home.
    /// </summary>
    public class BaseViewModel : ObservableObject
    {
        /// <summary>
        /// Goes back to the dashboard, the root of the app's NavigationPage.
        /// </summary>
        public ICommand HomeCommand => new Command(async () => await Application.Current.MainPage.Navigation.PopToRootAsync());
    }
}
