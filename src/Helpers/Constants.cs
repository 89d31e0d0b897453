/*
 * Holds the fixed English captions and messages of the login, dashboard, reports and
 * complaint-result screens. Being const, none of them can be changed at run time.
 */
namespace DorleDex.Helpers
{
    /// <summary>
    /// Texts that the pages show through x:Static.
    /// </summary>
    public static class Constants
    {
        public const string WelcomeMsgLogin = "Welcome to DorleDex";
        public const string Login = "Login";
        public const string ForgotPassword = "Forgot Password?";
        public const string WelcomeMsgDashboard = "Select a business unit";
        public const string WelcomeMsgluminaries = "What would you like to do?";
        public const string Dashboard = "Dashboard";
        public const string ComplaintRegistration = "Complaint Registration";
        public const string Reports = "Reports";
        public const string WelcomeMsgForReports = "Track your complaints";
        public const string SuccessMsg = "Complaint registered successfully";
        /// <summary>
        /// The "(s)" covers one product or several, since each ProductDetails carries its own
        /// GeneratedComplaintId.
        /// </summary>
        public const string Description = "Your complaint number(s):";
        public const string ComplaintNoMsg = "Please quote the complaint number in any further communication.";
        public const string FailureMsg = "Complaint registration failed";
        public const string ErrorMsg = "Something went wrong while registering the complaint. Please go back and try again.";
    }
}
