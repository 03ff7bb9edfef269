using Xamarin.Forms;

namespace ZenleTia.Mobile.Pages
{
    /// <summary>
    /// The main UI: the menu beside the Gallery, which opens in a navigation page.
    /// </summary>
    public class MainPage : MasterDetailPage
    {
        public MainPage()
        {
            Master = new MainPageMenu(this);
            Detail = new NavigationPage(new OneForAllPage());
        }
    }
}
