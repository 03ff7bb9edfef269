/*
 * Shows a camera screen backed by a CameraViewModel that ReactiveUI reaches through IViewFor.
 * ChooseDrawer hands a file path and content type to one reused ChooseDrawerPage, then pushes it
 * onto the detail navigation of the app's master-detail page.
 */
using System;
using System.IO;
using System.Reactive.Linq;
using ZenleTia.Mobile.ViewModels;
using ReactiveUI;
using Plugin.Media;
using Xamarin.Forms;
using ZenleTia.Mobile.Helpers;

namespace ZenleTia.Mobile.Pages
{
    public partial class CameraPage : ContentPage, IViewFor<CameraViewModel>, IActivatableView
    {
        /// <summary>
        /// OneWayToSource means the view model assigned in the constructor flows out to any binding
        /// target.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty =
            BindableProperty.Create(nameof(ViewModel), typeof(CameraViewModel), typeof(CameraPage), null, BindingMode.OneWayToSource);

        public CameraViewModel ViewModel
        {
            get { return (CameraViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        object IViewFor.ViewModel
        {
            get
            {
                return ViewModel;
            }
            set
            {
                // The cast throws InvalidCastException for a value that is not a CameraViewModel.
                ViewModel = (CameraViewModel)value;
            }
        }

		/// <summary>
		/// Created once with the page and re-initialized on every ChooseDrawer call.
		/// </summary>
		private ChooseDrawerPage _chooseDrawerPage = new ChooseDrawerPage();

        public CameraPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            ViewModel = new CameraViewModel();
        }

        public void ChooseDrawer(string filePath,string contentType)
        {        
			// The work is posted to the main thread, so ChooseDrawer returns before the push
			// happens.
			Device.BeginInvokeOnMainThread(async() =>
			{
				_chooseDrawerPage.Init(filePath, contentType, null, false);
				// MainPage must be a MasterDetailPage, or the as-cast yields null and this line
				// throws.
				await((Application.Current.MainPage as MasterDetailPage).Detail.Navigation.PushAsync(_chooseDrawerPage));
			});
           
        }
    }
}
