using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Settings;
using PhoneStandIn;
using Xamarin.Forms;
using Xunit;
using ZenleTia.Mobile.Pages;
using ZenleTia.Mobile.Services;

namespace ZenleTia.Tests
{
    public class ProviderSignInTests
    {
        /// <summary>
        /// The phone holds an account for the provider that TEST_PROVIDER names ("Label provider");
        /// the user taps the provider's label on LoginPage and lands on the Gallery.
        /// </summary>
        static async Task SignInWithProvider()
        {
            var provider = Environment.GetEnvironmentVariable("TEST_PROVIDER").Split(' ');
            var id = Environment.GetEnvironmentVariable("TEST_ACCOUNT");
            File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("PHONE_STORAGE"), "accounts.json"),
                $"{{\"{provider[1]}\": {{\"id\": \"{id}\", \"email\": \"{id}@example.org\", \"name\": \"Carla Ruiz\", \"locale\": \"es_ES\", \"gender\": \"female\"}}}}");
            var screen = new StringWriter();
            var console = Console.Out;
            Console.SetOut(TextWriter.Synchronized(screen));
            try
            {
                var app = Fresh.Launch();
                Phone.Tap(provider[0]);
                await Fresh.UntilShown<OneForAllPage>();

                var log = screen.ToString();
                Assert.True(log.IndexOf("dialog: loading \"Signing In\"") < log.IndexOf("page: MainPage"), log);
                var menu = ((MainPage)app.MainPage).Master;
                await Fresh.Until(() => Phone.OnMain(() => menu.FindByName<Label>("Email").Text) == $"{id}@example.org", "the menu's email");
                Assert.Equal("Carla Ruiz", Phone.OnMain(() => menu.FindByName<Label>("UserName").Text));
            }
            finally
            {
                Console.SetOut(console);
            }

            var userId = AccountService.Instance.UserIdentity.Id;
            Assert.Equal(Environment.GetEnvironmentVariable("TEST_USER") ?? userId, userId);
            Environment.SetEnvironmentVariable("TEST_USER", userId);
        }

        [Theory]
        [InlineData("Facebook facebook")]
        [InlineData("Google google")]
        public async Task TheProvidersAccountSignsInAndAgainReachesTheSameUser(string provider)
        {
            Environment.SetEnvironmentVariable("TEST_PROVIDER", provider);
            Environment.SetEnvironmentVariable("TEST_ACCOUNT", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("TEST_USER", null);

            await Fresh.Run(SignInWithProvider);
            await Fresh.Run(SignInWithProvider);
        }

        [Fact]
        public Task WithNoAccountOnThePhoneTheAppIsBackOnLoginPageSignedOut() => Fresh.Run(async () =>
        {
            Fresh.Launch();
            var login = Phone.Screen;
            Phone.Tap("Google");
            await Fresh.Until(() => Phone.Screen is LoginPage && Phone.Screen != login, "a new LoginPage");

            Assert.False(AccountService.Instance.ReadyToSignIn);
            Assert.Null(CrossSettings.Current.GetValueOrDefault<string>("authenticationKey"));
        });

        [Fact]
        public Task WithTheServerOutOfReachTheProviderSignInShowsTheLoginErrorOnLoginPage() => Fresh.Run(async () =>
        {
            File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("PHONE_STORAGE"), "accounts.json"), "{\"facebook\": {\"id\": \"10\", \"email\": \"carla@example.org\"}}");
            Fresh.Launch();
            AppSettingsService.Instance.EndpointHost = Fresh.Unreachable();
            Phone.Tap("Facebook");
            await Fresh.Until(() => Acr.UserDialogs.UserDialogs.Instance.LastError != null, "the error");

            Assert.Equal("Something is not right", Acr.UserDialogs.UserDialogs.Instance.LastError);
            Assert.Null(Acr.UserDialogs.UserDialogs.Instance.Loading);
            Assert.IsType<LoginPage>(Phone.Screen);
        });
    }
}
