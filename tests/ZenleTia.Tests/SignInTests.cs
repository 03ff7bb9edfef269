using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Settings;
using PhoneStandIn;
using Xamarin.Forms;
using Xunit;
using ZenleTia.Mobile;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Pages;
using ZenleTia.Mobile.Services;
using ZenleTia.To.Models.Response;

namespace ZenleTia.Tests
{
    public class SignInTests
    {
        /// <summary>
        /// Signs in on LoginPage as a user would, and waits for the Gallery.
        /// </summary>
        public static async Task SignIn(string email, string password = "secret")
        {
            Phone.Type("Email", email);
            Phone.Type("Password", password);
            Phone.Tap("Login");
            await Fresh.UntilShown<OneForAllPage>();
        }

        public static string NewEmail()
        {
            return $"u{Guid.NewGuid():N}@example.org";
        }

        static string Shows(Page page, string name)
        {
            return Phone.OnMain(() => page.FindByName<Label>(name).Text);
        }

        [Fact]
        public async Task ANewEmailSignsUpAKnownOneSignsInAndTheTokenOutlivesARestart()
        {
            var storage = Directory.CreateTempSubdirectory("phone").FullName;
            Environment.SetEnvironmentVariable("TEST_EMAIL", NewEmail());

            await Fresh.Run(async () =>
            {
                var email = Environment.GetEnvironmentVariable("TEST_EMAIL");
                var app = Fresh.Launch();
                await SignIn(email);

                var main = (MainPage)app.MainPage;
                await Fresh.Until(() => Shows(main.Master, "Email") == email, "the menu's email");
                Assert.Equal(email.Split('@')[0], Shows(main.Master, "UserName"));
                Assert.Equal("http://cdn.example/profile_default_128x128.png", ((UriImageSource)Phone.OnMain(() => main.Master.FindByName<Image>("ProfileImage").Source)).Uri.ToString());
                var expiration = CrossSettings.Current.GetValueOrDefault<DateTime>("tokenExpiration");
                Assert.InRange(expiration, DateTime.Now.AddDays(29.9), DateTime.Now.AddDays(30));
            }, storage);

            await Fresh.Run(async () =>
            {
                Assert.IsType<MainPage>(Fresh.Launch().MainPage);
            }, storage);

            await Fresh.Run(async () =>
            {
                Fresh.Launch();
                await SignIn(Environment.GetEnvironmentVariable("TEST_EMAIL"));
            });
        }

        [Fact]
        public async Task LoginIsDisabledWhileAFieldIsBlankAndAWrongPasswordOrNoServerShowsTheLoginError()
        {
            Environment.SetEnvironmentVariable("TEST_EMAIL", NewEmail());
            await Fresh.Run(async () =>
            {
                Fresh.Launch();
                await SignIn(Environment.GetEnvironmentVariable("TEST_EMAIL"));
            });

            await Fresh.Run(LoginWithAWrongPassword);
            await Fresh.Run(LoginWithTheServerOutOfReach);
        }

        static async Task LoginWithTheServerOutOfReach()
        {
            Fresh.Launch();
            AppSettingsService.Instance.EndpointHost = Fresh.Unreachable();
            Phone.Type("Email", Environment.GetEnvironmentVariable("TEST_EMAIL"));
            Phone.Type("Password", "secret");
            Phone.Tap("Login");
            await Fresh.Until(() => UserDialogs.Instance.LastError != null, "the error");

            Assert.Equal("Something is not right", UserDialogs.Instance.LastError);
            Assert.Null(UserDialogs.Instance.Loading);
            Assert.IsType<LoginPage>(Phone.Screen);
        }

        static async Task LoginWithAWrongPassword()
        {
            Fresh.Launch();
            Phone.Type("Email", Environment.GetEnvironmentVariable("TEST_EMAIL"));
            Assert.False(Phone.OnMain(() => Phone.Screen.FindByName<Button>("Login").IsEnabled));
            Phone.Type("Password", "  ");
            Assert.False(Phone.OnMain(() => Phone.Screen.FindByName<Button>("Login").IsEnabled));

            Phone.Type("Password", "wrong");
            Assert.True(Phone.OnMain(() => Phone.Screen.FindByName<Button>("Login").IsEnabled));
            Phone.Tap("Login");
            await Fresh.Until(() => UserDialogs.Instance.LastError != null, "the error");

            Assert.Equal("Something is not right", UserDialogs.Instance.LastError);
            Assert.Null(UserDialogs.Instance.Loading);
            Assert.IsType<LoginPage>(Phone.Screen);
        }

        [Fact]
        public Task GrantedPermissionsLeaveLoginPageDeniedOnesShowNeedPermissionsPageUntilTryAgain() => Fresh.Run(async () =>
        {
            CrossPermissions.Current.UserDenies.Add(Permission.Camera);
            Fresh.Launch();

            await Fresh.UntilShown<NeedPermissionsPage>();
            Assert.Contains("Camera denied: Can not continue, try again.", Phone.Alerts);
            await Fresh.Until(() => CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage).Result == PermissionStatus.Granted, "the storage permission");

            CrossPermissions.Current.UserDenies.Clear();
            Phone.Tap("Try again");
            await Fresh.UntilShown<LoginPage>();
            await Fresh.Until(() => CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera).Result == PermissionStatus.Granted, "the camera permission");
            Assert.Contains("Need camera: Need camera permissions to take the photos", Phone.Alerts);
            Assert.IsType<LoginPage>(Phone.Screen);
        });

        [Fact]
        public Task TheMenusGalleryShowsTheGalleryAndLogoutSignsOut() => Fresh.Run(async () =>
        {
            var app = Fresh.Launch();
            await SignIn(NewEmail());
            var main = (MainPage)app.MainPage;
            var gallery = Phone.Screen;
            var entry = ((MainPageMenu)main.Master).ViewModel.MenuItems[0];
            var colours = new System.Collections.Generic.List<(Color, bool)>();
            entry.PropertyChanged += (sender, e) => colours.Add((entry.CellBackgroundColor, Device.IsInvokeRequired));

            Phone.OpenMenu();
            Phone.Tap("Gallery");
            await Fresh.Until(() => Phone.Screen is OneForAllPage && Phone.Screen != gallery, "a new Gallery");
            Assert.False(main.IsPresented);
            // The entry is highlighted, then half a second later set back, both on the main thread.
            await Fresh.Until(() => colours.Count == 2, "the entry set back");
            Assert.Equal(new[] { (Color.FromHex("f4c741"), false), (Color.Transparent, false) }, colours);

            Phone.OpenMenu();
            Phone.Tap("Logout");
            await Fresh.UntilShown<LoginPage>();
            await Fresh.Until(() => CrossSettings.Current.GetValueOrDefault<string>("authenticationKey") == null, "the token removed");
            Assert.Equal(default(DateTime), CrossSettings.Current.GetValueOrDefault<DateTime>("tokenExpiration"));
            await Fresh.Until(() => CacheService.GetObject<System.Collections.Generic.List<string>>("RecentIds").Result == null, "the cache emptied");
        });

        [Fact]
        public Task AFailedStatusGoesToTheCallersCallbackElseItThrows() => Fresh.Run(async () =>
        {
            Fresh.Launch();
            var current = AppSettingsService.Instance.EndpointHost + "/users/current";
            HttpStatusCode? handled = null;

            await HttpUtility.GetAsync<UserIdentityView>(current, response => handled = response.StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, handled);

            await Assert.ThrowsAsync<HttpRequestException>(() => HttpUtility.GetAsync<UserIdentityView>(current));
        });
    }
}
