using DorleDex.Models;

namespace DorleDex.Helpers
{
    /// <summary>
    /// App-wide state: the logged-in dealer and the dealer's business units. Pages bind to
    /// Current, so a new login shows at once.
    /// </summary>
    public class GlobalResources : ObservableObject
    {
        public static GlobalResources Current { get; } = new GlobalResources();

        private LoginDetails _LoggedInUserDetails;
        public LoginDetails LoggedInUserDetails
        {
            get => _LoggedInUserDetails;
            set => SetProperty(ref _LoggedInUserDetails, value);
        }

        private clsDEGetBUList _BUDetails;
        public clsDEGetBUList BUDetails
        {
            get => _BUDetails;
            set => SetProperty(ref _BUDetails, value);
        }
    }
}
