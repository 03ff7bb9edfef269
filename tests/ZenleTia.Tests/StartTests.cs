using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.Settings;
using Xamarin.Forms;
using Xunit;
using ZenleTia.Mobile;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Pages;
using ZenleTia.To.Models.Response;
using PhoneStandIn;

namespace ZenleTia.Tests
{
    public class StartTests
    {
        static App StartWithToken(DateTime expiration, bool withUser = true)
        {
            CrossSettings.Current.AddOrUpdateValue("authenticationKey", "saved-token");
            CrossSettings.Current.AddOrUpdateValue("tokenExpiration", expiration);
            if (withUser)
                CrossSettings.Current.AddOrUpdateValue("userIdentity", JsonConvert.SerializeObject(new UserIdentityView
            {
                Id = "7",
                Email = "ana@example.org",
                Impersonate = new ImpersonateView { Id = "7", Name = "Ana" }
            }));
            return Fresh.Launch();
        }

        [Fact]
        public Task WithNoSavedTokenTheAppOpensOnLoginPage() => Fresh.Run(async () =>
        {
            var app = Fresh.Launch();

            Assert.IsType<LoginPage>(app.MainPage);
        });

        [Fact]
        public Task WithASavedTokenTheAppOpensOnTheGalleryAndTheMenuShowsTheSavedUser() => Fresh.Run(async () =>
        {
            var app = StartWithToken(DateTime.Now.AddDays(10));

            var main = Assert.IsType<MainPage>(app.MainPage);
            Assert.IsType<OneForAllPage>(((NavigationPage)main.Detail).CurrentPage);
            var menu = Assert.IsType<MainPageMenu>(main.Master);
            await Fresh.Until(() => Phone.OnMain(() => menu.FindByName<Label>("Email").Text) == "ana@example.org", "the menu's email");
            Assert.Equal("Ana", Phone.OnMain(() => menu.FindByName<Label>("UserName").Text));
        });

        [Fact]
        public Task WithAnExpiredTokenTheAppOpensOnLoginPage() => Fresh.Run(async () =>
        {
            var app = StartWithToken(DateTime.Now.AddMinutes(-1));

            Assert.IsType<LoginPage>(app.MainPage);
        });

        /// <summary>
        /// The token was saved but the sign-in stopped before the user was fetched and saved.
        /// </summary>
        [Fact]
        public Task WithASavedTokenButNoSavedUserTheAppOpensOnLoginPage() => Fresh.Run(async () =>
        {
            var app = StartWithToken(DateTime.Now.AddDays(10), withUser: false);

            Assert.IsType<LoginPage>(app.MainPage);
        });

        [Fact]
        public void PluralFormsFollowTheCountAndTextThatIsNotANumberTakesThePlural()
        {
            Assert.Equal("1 piece", ZenleTiaResources.GetPiecesPlural(1));
            Assert.Equal("3 pieces", ZenleTiaResources.GetPiecesPlural(3));
            Assert.Equal("{0} piece", ZenleTiaResources.GetPiecesPluralRaw(1));
            Assert.Equal("view", ZenleTiaResources.GetViewsPlural("1"));
            Assert.Equal("views", ZenleTiaResources.GetViewsPlural("many"));
            Assert.Equal("favorite", ZenleTiaResources.GetFavoritesPlural("1"));
            Assert.Equal("favorites", ZenleTiaResources.GetFavoritesPlural(null));
        }
    }
}
