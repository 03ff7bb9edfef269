/*
 * Runs a third-party sign-in as soon as the page shows, then replaces the app's main page with a
 * new LoginPage. The Facebook and Google subclasses only fix the provider name, the key passed to
 * the sign-in and the account method that logs in with the profile.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Services;

namespace ZenleTia.Mobile.Pages
{
    /// <summary>
    /// Asks the provider's sign-in for the user's profile when it appears; with one, LoginPage
    /// comes back signing in with it, and cancelled, plain LoginPage.
    /// </summary>
    public class LoginProviderPage : ContentPage
    {
        readonly string _provider;
        readonly string _clientKey;
        readonly Func<JObject, Task> _login;

        public LoginProviderPage(string provider, string clientKey, Func<JObject, Task> login)
        {
            _provider = provider;
            _clientKey = clientKey;
            _login = login;
        }

        /// <summary>
        /// The method is async void because it overrides a void lifecycle method, so nothing awaits
        /// it and the page is already shown while the sign-in runs.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            var profile = await DependencyService.Get<IProviderSignIn>().SignInAsync(_provider, _clientKey);

            if (profile != null)
                App.Instance.SetMainPage(new LoginPage(true, () => _login(profile)));
            else
                App.Instance.SetMainPage(new LoginPage());
        }
    }

    public class LoginFacebookPage : LoginProviderPage
    {
        public LoginFacebookPage()
            : base("facebook", ZenleTiaKeys.FacebookClientId, AccountService.Instance.LoginWithFacebookAsync)
        {
        }
    }

    public class LoginGooglePage : LoginProviderPage
    {
        public LoginGooglePage()
            : base("google", ZenleTiaKeys.GoogleKey, AccountService.Instance.LoginWithGoogleAsync)
        {
        }
    }
}
