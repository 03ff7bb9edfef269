/*
 * A camera screen view model whose ShowMenu opens the side menu of the master-detail main page.
 */
using ReactiveUI;
using Xamarin.Forms;

namespace ZenleTia.Mobile.ViewModels
{
    public class CameraViewModel : ReactiveObject
    {
        public CameraViewModel()
        {

        }

        public void ShowMenu()
        {
            (Application.Current.MainPage as MasterDetailPage).IsPresented = true;
        }
    }
}
