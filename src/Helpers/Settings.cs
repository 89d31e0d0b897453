/*
 * Keeps the login and the business-unit list across app restarts by storing each one as a single
 * JSON string in App.AppSettings under a fixed key. A read of a missing or empty entry gives a new
 * empty object rather than null, so callers see blank fields.
 */
using DorleDex.Models;
using Newtonsoft.Json;

namespace DorleDex.Helpers
{
    /// <summary>
    /// The saved login and business units, kept as JSON in the app settings.
    /// </summary>
    public static class Settings
    {
        private const string LoginDetailsKey = "LoginDetails";
        private const string BUDetailsKey = "BUDetails";

        public static LoginDetails GetLoginDetailsFromSettings()
        {
            return Read<LoginDetails>(LoginDetailsKey) ?? new LoginDetails();
        }

        public static clsDEGetBUList GetBUDetailsFromSettings()
        {
            return Read<clsDEGetBUList>(BUDetailsKey) ?? new clsDEGetBUList();
        }

        public static void SaveLoginDetails(LoginDetails loginDetails)
        {
            App.AppSettings.AddOrUpdateValue(LoginDetailsKey, JsonConvert.SerializeObject(loginDetails));
        }

        public static void SaveBUDetails(clsDEGetBUList buDetails)
        {
            App.AppSettings.AddOrUpdateValue(BUDetailsKey, JsonConvert.SerializeObject(buDetails));
        }

        /// <summary>
        /// Removes both keys, so the next read of either one gives an empty object; the in-memory
        /// values of GlobalResources.Current are left as they are.
        /// </summary>
        public static void LogoutUser()
        {
            App.AppSettings.Remove(LoginDetailsKey);
            App.AppSettings.Remove(BUDetailsKey);
        }

        /// <summary>
        /// An absent key yields the empty-string default, which maps to null so that the public
        /// getters can substitute a new instance.
        /// </summary>
        private static T Read<T>(string key) where T : class
        {
            string json = App.AppSettings.GetValueOrDefault(key, string.Empty);
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<T>(json);
        }
    }
}
