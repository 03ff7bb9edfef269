/*
 * An empty ReactiveObject view model for the main page, with no state or commands.
 */
using ReactiveUI;
using ZenleTia.To.Models.Response;
using ZenleTia.Mobile.Services;
using Akavache;
using Xamarin.Forms;

namespace ZenleTia.Mobile.ViewModels
{
    public class MainPageViewModel : ReactiveObject
    {
        public MainPageViewModel()
        {
        }
    }
}
