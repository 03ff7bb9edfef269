using Plugin.Settings;
using ZenleTia.Mobile.Helpers;

namespace ZenleTia.Mobile.Services
{
    /// <summary>
    /// The app's settings; EndpointHost is the API's versioned root, ZenleTiaKeys.UrlService
    /// unless a setting says otherwise.
    /// </summary>
    public class AppSettingsService
    {
        const string EndpointHostKey = "endpointHost";

        public static AppSettingsService Instance { get; } = new AppSettingsService();

        public string EndpointHost
        {
            get { return CrossSettings.Current.GetValueOrDefault(EndpointHostKey, ZenleTiaKeys.UrlService); }
            set { CrossSettings.Current.AddOrUpdateValue(EndpointHostKey, value); }
        }
    }
}
