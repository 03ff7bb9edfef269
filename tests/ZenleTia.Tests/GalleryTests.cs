using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using FFImageLoading.Transformations;
using Newtonsoft.Json;
using PhoneStandIn;
using ServerStandIn;
using Xamarin.Forms;
using Xunit;
using ZenleTia.Mobile;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Pages;
using ZenleTia.Mobile.Services;
using ZenleTia.Mobile.ViewModels;
using ZenleTia.To.Models.Request;

namespace ZenleTia.Tests
{
    public class GalleryTests
    {
        /// <summary>
        /// Signs a new user up (its email in TEST_EMAIL) and uploads, oldest first, 25 pictures
        /// into Trips and Family, every fifth with a comment (the last one with no photo), then a
        /// video into Family.
        /// </summary>
        static async Task UploadsOnTheServer()
        {
            Fresh.Launch();
            await SignInTests.SignIn(Environment.GetEnvironmentVariable("TEST_EMAIL"));
            var trips = await DrawerService.Instance.CreateDrawerAsync(new DrawerReq { Name = "Trips" });
            var family = await DrawerService.Instance.CreateDrawerAsync(new DrawerReq { Name = "Family" });
            for (var i = 0; i < 25; i++)
            {
                // i % 5 == 0 puts a comment on uploads 0, 5, 10, 15 and 20, and only upload 20's
                // comment has a null Photo.
                var comment = i % 5 == 0 ? JsonConvert.SerializeObject(new CommentReq { Username = "ana", Photo = i == 20 ? null : "http://cdn.example/ana.png", Message = $"note {i}", Date = DateTime.UtcNow }) : null;
                // Even i go to Trips and odd i to Family, so upload 24, the newest picture, is in
                // Trips.
                await DrawerService.Instance.UploadFileAsync((i % 2 == 0 ? trips : family).Id, $"p{i}.png", "image/png", comment, new MemoryStream(new byte[] { (byte)i }));
            }
            // The video is uploaded last, so it gets the highest id and comes first in the recent
            // list.
            await DrawerService.Instance.UploadFileAsync(family.Id, "v.mp4", "video/mp4", null, new MemoryStream(new byte[] { 9 }));
        }

        static Task GalleryOfUploads()
        {
            // A new email for each run gives each test its own user and uploads.
            Environment.SetEnvironmentVariable("TEST_EMAIL", SignInTests.NewEmail());
            return Fresh.Run(UploadsOnTheServer);
        }

        /// <summary>
        /// The user of the uploads, signed in on another phone, on the Gallery's first page.
        /// </summary>
        static async Task<App> SignInAgain()
        {
            var app = Fresh.Launch();
            await SignInTests.SignIn(Environment.GetEnvironmentVariable("TEST_EMAIL"));
            // Of the 26 uploads, the first page must hold 24: the video and pictures 24 down to 2.
            await Fresh.Until(() => UploadTests.Recents(app).Count == 24, "the first page");
            return app;
        }

        [Fact]
        public async Task TheGalleryShowsTheNewest24LoadsMoreOnScrollingAndRefreshesWithNoDuplicates()
        {
            // The video stays unprocessed for the whole test, so its tile keeps showing
            // loading.png.
            Server.VideoProcessing = TimeSpan.FromMinutes(10);
            await GalleryOfUploads();

            await Fresh.Run(async () =>
            {
                var app = await SignInAgain();

                var recents = UploadTests.Recents(app);
                var video = recents[0];
                Assert.Equal(("loading.png", true, "Family"), (video.Image, video.IsVideo, video.DrawerName));
                Assert.EndsWith(".mp4", video.VideoUrl);
                var newest = recents[1];
                Assert.Equal("Trips", newest.DrawerName);
                // Upload 24 has no comment, since 24 % 5 is 4, so its stats read 0 notes.
                Assert.Matches(new Regex(@"^(now|\w+ seconds? ago) \| 0 note\(s\)$"), newest.Stats);
                Assert.Matches(new Regex($@"^http://127\.0\.0\.1:\d+/v1\.0/files/{newest.Id}_320x240\.png$"), newest.Image);
                Assert.Matches(new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d$"), newest.Description);
                // Index 0 is the video and index k is upload 25 - k after it, so recents[5] is
                // upload 20, which has one comment.
                Assert.EndsWith(" | 1 note(s)", recents[5].Stats);

                // Scrolling to row 7 loads the second page, which holds only uploads 1 and 0,
                // making 26.
                Phone.ScrollTo("FlowList", 7);
                await Fresh.Until(() => UploadTests.Recents(app).Count == 26, "the second page");
                var gallery = UploadTests.Gallery(app).ViewModel;
                Assert.False(gallery.CanLoadMore);
                // Scrolling again must add nothing; Page stays 3, the page after the two that were
                // loaded.
                Phone.ScrollTo("FlowList", 8);
                // A fixed wait, because the test expects no change it could poll for.
                await Task.Delay(300);
                Assert.Equal((26, 3), (UploadTests.Recents(app).Count, gallery.Page));

                Phone.PullToRefresh("FlowList");
                // After the refresh Page must be back at 2, with the same 26 items and none
                // repeated.
                await Fresh.Until(() => !gallery.IsLoadingPullToRefresh && gallery.Page == 2, "the refresh");
                Assert.Equal(26, UploadTests.Recents(app).Select(r => r.Id).Distinct().Count());
                Assert.Equal(26, UploadTests.Recents(app).Count);
            });
        }

        [Fact]
        public async Task TappingAnItemOpensTheViewerOnItWithItsCommentsAndGesturesCropAPictureOnly()
        {
            Server.VideoProcessing = TimeSpan.FromMinutes(10);
            await GalleryOfUploads();

            await Fresh.Run(async () =>
            {
                var app = await SignInAgain();
                var recents = UploadTests.Recents(app);

                // Tapping upload 20's image opens the carousel on it.
                Phone.Tap(recents[5].Image);
                await Fresh.UntilShown<ContentPage>();
                var carousel = Assert.IsType<CarouselItemsPage>(Phone.Screen.Parent);
                var pages = Phone.OnMain(() => carousel.Children.Select(p => (CarouselRecentViewModel)p.BindingContext).ToList());
                // The carousel starts at the tapped item and wraps round to the items before it.
                Assert.Equal(recents.Skip(5).Concat(recents.Take(5)).Select(r => r.Id), pages.Select(p => p.Selected.Id));
                Assert.Same(pages[0], Phone.OnMain(() => carousel.CurrentPage.BindingContext));
                // Upload 20 has one comment on the server, "note 20".
                await Fresh.Until(() => Phone.OnMain(() => pages[0].Comments.Count) == 1, "the comments");
                Assert.Equal(("ana", "note 20"), (pages[0].Comments[0].Username, pages[0].Comments[0].Message));
                // With a local Comment set on the recent, a new view model lists that note after
                // the server's comments.
                recents[5].Comment = new CommentReq { Username = "me", Photo = "http://cdn.example/me.png", Message = "mine", Date = DateTime.UtcNow };
                var withNote = Phone.OnMain(() => new CarouselRecentViewModel(recents, recents[5]));
                await Fresh.Until(() => Phone.OnMain(() => withNote.Comments.Count) == 2, "the comments and the note");
                Assert.Equal(new[] { "note 20", "mine" }, withNote.Comments.Select(c => c.Message));

                Phone.Pinch(1.5, new Point(100, 200));
                var crop = Assert.IsType<CropTransformation>(Assert.Single(recents[5].Transformations));
                // The offsets are rounded to four places before they are compared.
                Assert.Equal((1.0, -0.15, -0.3), (crop.ZoomFactor, Math.Round(crop.XOffset, 4), Math.Round(crop.YOffset, 4)));
                Phone.Pan(100, 0);
                crop = Assert.IsType<CropTransformation>(Assert.Single(recents[5].Transformations));
                // A horizontal pan of 100 moves only XOffset, from -0.15 to -0.3, and YOffset
                // stays at -0.3.
                Assert.Equal((-0.3, -0.3), (Math.Round(crop.XOffset, 4), Math.Round(crop.YOffset, 4)));

                Phone.Back();
                await Fresh.UntilShown<OneForAllPage>();
                // loading.png is the video's tile, so this opens the viewer on the video, where a
                // pinch and a pan must add no transformation.
                Phone.Tap("loading.png");
                await Fresh.UntilShown<ContentPage>();
                Phone.Pinch(2, new Point(100, 200));
                Phone.Pan(50, 50);
                Assert.Empty(recents[0].Transformations);
            });
        }

        [Fact]
        public async Task VideoTranscodedFetchesTheItemsThumbnailsAgain()
        {
            // Two seconds is short enough to wait for, so the video becomes processed during the
            // test.
            Server.VideoProcessing = TimeSpan.FromSeconds(2);
            await GalleryOfUploads();

            await Fresh.Run(async () =>
            {
                var app = await SignInAgain();
                var video = UploadTests.Recents(app)[0];
                Assert.Equal("loading.png", video.Image);
                // Polls the thumbnail endpoint until the server no longer answers with
                // processing.gif.
                await Fresh.Until(() => !ImageService.Instance.GetImageThumbnail(video.Id, 320, 240, false).Result.Url.Contains("processing.gif"), "the video processed");

                // The message carries only the item id, so the gallery must fetch the item's
                // 320x240 and 768x1024 images again by itself.
                MessagingCenter.Send(new ZenleTiaMessagesKey.VideoTranscoded { DrawerItem = new ZenleTia.To.Models.Response.DrawerItemView { Id = video.Id } }, ZenleTiaMessagesKey.VideoTranscodedKey);

                await Fresh.Until(() => video.Image.EndsWith($"/files/{video.Id}_320x240.png") && video.FullImage.EndsWith($"/files/{video.Id}_768x1024.png"), "the new thumbnails");
            });
        }

        [Fact]
        public async Task TheRecentLogPagesByTenRefreshesAndOpensTheViewer()
        {
            Server.VideoProcessing = TimeSpan.FromMinutes(10);
            await GalleryOfUploads();

            await Fresh.Run(async () =>
            {
                var app = await SignInAgain();
                var menu = (MainPageMenu)((MainPage)app.MainPage).Master;
                // Log is added to the menu at run time so that RecentPage can be reached.
                Phone.OnMain(() => menu.ViewModel.MenuItems.Add(new MainPageMenuViewModel.MenuItem { Title = "Log", TargetType = typeof(RecentPage) }));
                Phone.OpenMenu();
                Phone.Tap("Log");
                await Fresh.UntilShown<RecentPage>();
                var log = ((RecentPage)Phone.Screen).ViewModel;
                // Takes a copy of the results on the main thread, so each call sees the list as it
                // is at that moment.
                List<RecentCellViewModel> Results() => Phone.OnMain(() => log.SearchResults.ToList());
                await Fresh.Until(() => Results().Count == 10, "the first page");

                // Row 9 is the last of the first ten, and scrolling to it loads the next ten.
                Phone.ScrollTo("Recent", 9);
                await Fresh.Until(() => Results().Count == 20, "the second page");
                Assert.Equal(20, Results().Select(r => r.Id).Distinct().Count());
                // A picture's FullImage is its unsized .png URL.
                Assert.EndsWith($"/files/{Results()[1].Id}.png", Results()[1].FullImage);

                Phone.PullToRefresh("Recent");
                // The refresh drops the log back to the first ten.
                await Fresh.Until(() => Results().Count == 10, "the refresh");

                var items = Results();
                // Selecting row 3 opens the viewer in the same wrap-around order that the gallery
                // uses.
                Phone.OnMain(() => ((RecentPage)Phone.Screen).FindByName<ListView>("Recent").SelectedItem = items[3]);
                await Fresh.UntilShown<ContentPage>();
                var carousel = Assert.IsType<CarouselItemsPage>(Phone.Screen.Parent);
                var order = Phone.OnMain(() => carousel.Children.Select(p => ((CarouselRecentViewModel)p.BindingContext).Selected.Id).ToList());
                Assert.Equal(items.Skip(3).Concat(items.Take(3)).Select(r => r.Id), order);
            });
        }

        [Fact]
        public void FindImageTakesAnAbsoluteUrlAsItIsElseTheSizeAskedForOrPngThenJpg()
        {
            var images = new List<string> { "http://h/files/12.jpg", "http://h/files/12_320x240.png", "http://h/files/7.png", "http://h/files/12.png" };

            // An absolute URL comes back as it is, without being looked up in the list.
            Assert.Equal("http://x/a.png", images.FindImage("http://x/a.png", 320, 240));
            // For an id with a size, the sized name is looked up.
            Assert.Equal("http://h/files/12_320x240.png", images.FindImage("12", 320, 240));
            // No 768x1024 image exists for id 12, so the result is null rather than 12.png.
            Assert.Null(images.FindImage("12", 768, 1024));
            // With no size, 12.png is chosen even though 12.jpg comes first in the list.
            Assert.Equal("http://h/files/12.png", images.FindImage("12"));
            // The .jpg is used when it is the only image of the id.
            Assert.Equal("http://h/files/12.jpg", new List<string> { "http://h/files/12.jpg" }.FindImage("12"));
            // Id 8 matches nothing in the list, so the result is null.
            Assert.Null(images.FindImage("8"));
        }
    }
}
