/*
 * Drives the side menu of a master-detail root page. The constructor creates the view model, binds
 * its menu items, selection, user details and logout command to the XAML controls, then subscribes
 * to two view-model properties. Selecting an item builds the matching page and shows it as the
 * root's detail. Logging out replaces the application's main page with a login page.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.ViewModels;

namespace ZenleTia.Mobile.Pages
{
	public partial class MainPageMenu : ContentPage, IViewFor<MainPageMenuViewModel>, IActivatableView
	{
		MasterDetailPage _rootPage;

		/// <summary>
		/// Backed by a BindableProperty so ReactiveUI bindings and Xamarin bindings read the same
		/// value; the IViewFor version below casts to and from it.
		/// </summary>
		public MainPageMenuViewModel ViewModel
		{
			get { return (MainPageMenuViewModel)GetValue(ViewModelProperty); }
			set { SetValue(ViewModelProperty, value); }
		}

		object IViewFor.ViewModel
		{
			get { return ViewModel; }
			set { ViewModel = (MainPageMenuViewModel)value; }
		}

		public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
			propertyName: "ViewModel",
			returnType: typeof(MainPageMenuViewModel),
			declaringType: typeof(MainPageMenu),
			defaultValue: null,
			defaultBindingMode: BindingMode.OneWay
		);

		public MainPageMenu (MainPage rootPage)
		{
			InitializeComponent ();

			if( Device.OS == TargetPlatform.Android )
				Icon = ZenleTiaResources.ZENLETIA_ICON_HOME;

			ViewModel = new MainPageMenuViewModel();

			SetupBindings();
			SetupRxSubscribers();
			SetupBindCommands();
			_rootPage = rootPage;
		}

		void SetupBindings()
		{
			// Bind code-behind properties
			this.OneWayBind(
				ViewModel,
				vm => vm.MenuItems,
				v => v.MenuItems.ItemsSource);

			this.Bind(
				ViewModel, 
				vm => vm.SelectedMenuItem, 
				v => v.MenuItems.SelectedItem
			);
			this.Bind(
				ViewModel,
				vm => vm.UserName, 
				v => v.UserName.Text 
			);

			this.Bind(
				ViewModel,
				vm => vm.Email,
				v => v.Email.Text
			);

			this.Bind(
				ViewModel,
				vm => vm.ProfilePhoto,
				v => v.ProfileImage.Source
			);
		}

		void SetupBindCommands()
		{
			this.BindCommand(
				ViewModel,
				vm => vm.Logout,
				v => v.Logout
			);
		}

		void SetupRxSubscribers()
		{
			// NavigateTo clears MenuItems.SelectedItem, and the two-way binding pushes that null
			// back into SelectedMenuItem; the null filter keeps that from starting another
			// navigation.
			this.WhenAnyValue(x => x.ViewModel.SelectedMenuItem)
				.ObserveOn(RxApp.MainThreadScheduler)
				.Where(x => x != null)
				.Subscribe(item => {
					NavigateTo(item);
				});

			// WhenAnyValue also sends the current value at once, so filtering on true keeps the
			// initial false from swapping pages.
			this.WhenAnyValue(x => x.ViewModel.HasLoggedOut)
				.ObserveOn(RxApp.MainThreadScheduler)
				.Where(x => x)
				.Subscribe(isValid => {
					Application.Current.MainPage = new LoginPage();
				});
		}

		void NavigateTo(MainPageMenuViewModel.MenuItem menu)
		{
			if (menu == null)
				return;

			Page displayPage = null;

			// Any TargetType other than CameraPage or RecentPage falls through to OneForAllPage.
			if (menu.TargetType == typeof(CameraPage))
			{
				displayPage = new CameraPage();
			}
			else if ( menu.TargetType == typeof (RecentPage)) {
				displayPage = new RecentPage();
			}
			else
			{
				displayPage = new OneForAllPage();
			}

			// On a platform other than Android or iOS the detail page is left unchanged, but the
			// highlight and menu closing below still run.
			if (Device.OS == TargetPlatform.Android)
				_rootPage.Detail = new NavigationPage(displayPage) {
					BarBackgroundColor = Color.FromHex ("161f29")
				};
			else if (Device.OS == TargetPlatform.iOS)
				_rootPage.Detail = new FormsPlugin.Iconize.IconNavigationPage(displayPage);

			menu.CellBackgroundColor = Color.FromHex("f4c741");
			MenuItems.SelectedItem = null;
			// Closes the menu pane so the new detail page is visible.
			_rootPage.IsPresented = false;

			// Set back the selected cell to normal cell after 0.5s - enough time to show the selection,
			// on the main thread, as the cell's colour is bound
			System.Threading.Tasks.Task.Delay(500).ContinueWith(t =>
			{
				menu.CellBackgroundColor = Color.Transparent;
			}, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
		}
	}
}
