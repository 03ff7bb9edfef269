/*
 * Backs the app's side menu: a fixed list holding one Gallery entry, the signed-in user's name,
 * email and profile photo, and a Logout command. On construction it first subscribes to the
 * identity-updated message and then sends the update-identity request, so the reply fills
 * UserName, Email and ProfilePhoto. The user details are read from AccountService, not from the
 * message payload.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ReactiveUI;
using ZenleTia.To.Models.Request;
using ZenleTia.To.Models.Response;
using Xamarin.Forms;
using System.Reactive;
using System.Reactive.Linq;
using ZenleTia.Mobile.Pages;
using ZenleTia.Mobile.Services;
using ZenleTia.Mobile.Helpers;
using System.Net.Http;

namespace ZenleTia.Mobile.ViewModels
{
	public class MainPageMenuViewModel : ReactiveObject
	{
		UserIdentityView _userIdentityView;
		string _userName;
		string _email;
		ImageSource _profilePhoto;
		MenuItem _selectedMenuItem;
		ObservableCollection<MenuItem> _menuItems;
		ObservableAsPropertyHelper<bool> _hasLoggedOut;

		public MainPageMenuViewModel()
		{
			MenuItems = new ObservableCollection<MenuItem>();
			MenuItems.Add(new MenuItem
			{
				Title = "Gallery",
				IconSource = "chevron.png",
				IconFile = "fa-th",
				TargetType = typeof(OneForAllPage),
				CellBackgroundColor = Color.Transparent
			});

            // Subscribing before the Send below means a reply delivered during that Send is still
            // caught.
            SetupUserProperties();
            SetupLogoutCommand();

			MessagingCenter.Send<ZenleTiaMessagesKey.UpdateUserIdentityTo>(new ZenleTiaMessagesKey.UpdateUserIdentityTo(), ZenleTiaMessagesKey.UpdateUserIdentityKey);
        }

        void SetupUserProperties()
        {
            MessagingCenter.Subscribe<ZenleTiaMessagesKey.UserIdentityUpdatedTo>(this, ZenleTiaMessagesKey.UserIdentityUpdatedKey, (message) =>
            {
                // The message is delivered on whatever thread sent it, so the bound properties are
                // set on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // _userIdentityView keeps the identity that was current when the message
                    // arrived.
                    _userIdentityView = AccountService.Instance.UserIdentity;
                    UserName = _userIdentityView.Impersonate.Name;
                    Email = _userIdentityView.Email;

                    // Falls back to the default 128x128 image in two cases: the user has no
                    // profile photo, or FindImage returns null or empty for the 128x128 size.
                    if (_userIdentityView.Impersonate.ProfilePhoto != null)
                    {
                        string link = StaticHelpers.FindImage(_userIdentityView.Impersonate.Images, _userIdentityView.Impersonate.ProfilePhoto, 128, 128);

                        if (!string.IsNullOrEmpty(link))
                        {
                            ProfilePhoto = ImageSource.FromUri(new Uri(link));

                        }
                        else
                        {
                            ProfilePhoto = ImageSource.FromUri(new Uri("http://cdn.example/profile_default_128x128.png"));

                        }
                    }
                    else
                    {
                        ProfilePhoto = ImageSource.FromUri(new Uri("http://cdn.example/profile_default_128x128.png"));
                    }
                });
            });
        }

        void SetupLogoutCommand()
        {
            // AccountService.Logout runs synchronously, and its completion is wrapped in an
            // already-finished task that holds true.
            Logout = ReactiveCommand.CreateFromTask(_ =>
            {
                AccountService.Instance.Logout();
                return Task.FromResult(true);
            });

            // HasLoggedOut holds the last Logout result, which is always true once Logout has
            // run.
            Logout.ToProperty(this, x => x.HasLoggedOut, out _hasLoggedOut);

            Logout.ThrownExceptions.Subscribe(ex =>
            {
            });
        }

		public ReactiveCommand<Unit, bool> Logout { get; protected set; }

		public string UserName
		{
			get { return _userName; }
			set { this.RaiseAndSetIfChanged(ref _userName, value); }
		}

		public string Email
		{
			get { return _email; }
			set { this.RaiseAndSetIfChanged(ref _email, value); }
		}

		public ImageSource ProfilePhoto
		{
			get { return _profilePhoto; }
			set { this.RaiseAndSetIfChanged(ref _profilePhoto, value); }
		}

		public MenuItem SelectedMenuItem
		{
			get { return _selectedMenuItem; }
			set { this.RaiseAndSetIfChanged(ref _selectedMenuItem, value); }
		}

		public ObservableCollection<MenuItem> MenuItems
		{
			get { return _menuItems; }
			set { this.RaiseAndSetIfChanged(ref _menuItems, value); }
		}

		/// <summary>
		/// Reads false until Logout has completed once, because the helper starts at the bool
		/// default.
		/// </summary>
		public bool HasLoggedOut
		{
			get { return _hasLoggedOut.Value; }
		}

		/// <summary>
		/// One side-menu entry. Only CellBackgroundColor raises change notifications. Title,
		/// IconSource, TargetType and IconFile are plain auto-properties, so later changes to them
		/// are not pushed to bound views.
		/// </summary>
		public class MenuItem : ReactiveObject
		{
			public MenuItem()
			{
			}

			public string Title
			{
				get;
				set;
			}

			public string IconSource
			{
				get;
				set;
			}

			public Type TargetType
			{
				get;
				set;
			}

			public string IconFile
			{
				get;
				set;
			}

			Color _cellBackgroundColor;
			public Color CellBackgroundColor
			{
				get { return _cellBackgroundColor; }
				set { this.RaiseAndSetIfChanged(ref _cellBackgroundColor, value); }
			}
		}
	}
}
