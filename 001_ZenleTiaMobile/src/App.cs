using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Pages;
using ZenleTia.Mobile.Services;

namespace ZenleTia.Mobile
{
    /// <summary>
    /// The app: it opens on the main UI when a saved token has not expired, else on LoginPage, and
    /// handles the upload and user identity messages that the pages send.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            Instance = this;

            MessagingCenter.Subscribe<ZenleTiaMessagesKey.UploadFileTo>(this, ZenleTiaMessagesKey.UploadFileKey, async upload =>
            {
                await UploadFileAsync(upload);
            });

            MessagingCenter.Subscribe<ZenleTiaMessagesKey.UpdateUserIdentityTo>(this, ZenleTiaMessagesKey.UpdateUserIdentityKey, _ =>
            {
                MessagingCenter.Send(new ZenleTiaMessagesKey.UserIdentityUpdatedTo(), ZenleTiaMessagesKey.UserIdentityUpdatedKey);
            });

            if (AccountService.Instance.ReadyToSignIn)
                MainPage = new MainPage();
            else
                MainPage = new LoginPage();
        }

        public static App Instance { get; private set; }

        /// <summary>
        /// The folder, in the phone's pictures, that the camera saves into.
        /// </summary>
        public static string StorageFolder { get; } = "ZenleTia";

        public static MasterDetailPage CurrentAsMasterDetailPage
        {
            get { return Current.MainPage as MasterDetailPage; }
        }

        public static void SetMainUI()
        {
            Instance.SetMainPage(new MainPage());
        }

        /// <summary>
        /// The page is shown on the main thread, whichever thread asks.
        /// </summary>
        public void SetMainPage(Page page)
        {
            Device.BeginInvokeOnMainThread(() => MainPage = page);
        }

        public void Logout()
        {
            SetMainPage(new LoginPage());
        }

        /// <summary>
        /// Uploads the stream, else the file at FilePath, to the drawer; a failed upload is dropped
        /// and the Gallery refreshes either way.
        /// </summary>
        static async Task UploadFileAsync(ZenleTiaMessagesKey.UploadFileTo upload)
        {
            try
            {
                using (var stream = upload.Stream ?? File.OpenRead(upload.FilePath))
                {
                    await DrawerService.Instance.UploadFileAsync(upload.DrawerId, upload.FileName, upload.ContentType, upload.Comment, stream);
                }
            }
            catch (System.Exception)
            {
            }

            MessagingCenter.Send(new ZenleTiaMessagesKey.RefreshRecentList(), ZenleTiaMessagesKey.RefreshRecentListKey);
        }
    }
}
