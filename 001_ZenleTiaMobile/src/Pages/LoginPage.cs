/*
 * Login screen that two-way binds email and password text and three commands to a LoginViewModel,
 * and mirrors the view model's busy and can-login flags onto its controls. The parameterless
 * constructor creates the view model, then wires bindings, commands and subscriptions in that
 * order. The second constructor runs it and then stores a loading flag and a login delegate, both
 * read only in OnAppearing. When that flag is set, appearing runs the delegate under a loading
 * indicator; otherwise it checks camera and then storage permissions, and replaces the app's root
 * page when either is refused.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.ViewModels;
using Xamarin.Forms;
using Permissions = Plugin.Permissions.CrossPermissions;

namespace ZenleTia.Mobile.Pages
{
    public partial class LoginPage : ContentPage, IViewFor<LoginViewModel>, IActivatableView
    {
        private bool _isLoading;
        private Func<Task> _loginWithProvider;

        public LoginPage()
        {
            InitializeComponent();

            // Assigned before the setup calls so that they bind to this instance from the start.
            ViewModel = new LoginViewModel();

            SetupBindings();

            SetupCommands();

            SetupRxSubscribers();
        }

        public LoginPage(bool isLoading, Func<Task> loginWithProvider)
            : this()
        {
            // These fields are set after this() has finished wiring the page. That is early
            // enough, since only OnAppearing reads them; the parameterless constructor leaves
            // _isLoading false, so the delegate is never called there.
            _isLoading = isLoading;
            _loginWithProvider = loginWithProvider;
        }

        private void SetupBindings()
        {
            this.Bind(ViewModel, vm => vm.Email, v => v.Email.Text);
            this.Bind(ViewModel, vm => vm.Password, v => v.Password.Text);
        }

        private void SetupCommands()
        {
            this.BindCommand(ViewModel, vm => vm.Login, view => view.Login);
            this.BindCommand(ViewModel, vm => vm.FacebookLogin, view => view.FacebookLogin);
            this.BindCommand(ViewModel, vm => vm.GoogleLogin, view => view.GoogleLogin);
        }

        private void SetupRxSubscribers()
        {
            // When busy is true, both text fields are disabled; ObserveOn moves the change to the
            // main thread because it touches controls.
            this.WhenAnyValue(x => x.ViewModel.IsLoading)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(busy =>
                {
                    Email.IsEnabled = !busy;
                    Password.IsEnabled = !busy;
                });

            // The login button's enabled state follows CanLogin alone, also applied on the main
            // thread.
            this.WhenAnyValue(x => x.ViewModel.CanLogin)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(canLogin => { Login.IsEnabled = canLogin; });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_isLoading)
            {
                // The indicator is shown before the delegate starts and is hidden on both the
                // success and failure paths below.
                UserDialogHelper.ShowLoading(ZenleTiaResources.SigningIn);
                Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await _loginWithProvider();
                        }
                        catch (Exception)
                        {
                            // On failure the indicator is hidden first so the error dialog is not
                            // covered, and the return skips the HideLoading that follows.
                            UserDialogHelper.HideLoading();
                            UserDialogHelper.ShowError(ZenleTiaResources.LoginError);
                            return;
                        }

                        UserDialogHelper.HideLoading();
                    });
                });
            }
            else
            {
                // Camera is checked before storage, one after the other, on the main thread, where
                // alerts and the root page may change. OnAppearing does not wait for either check,
                // so the page stays usable while they run.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await CameraPermission();
                    await StoragePermission();
                });
            }
        }

        private async Task CameraPermission()
        {
            try
            {
                // The status is checked first; only when it is not Granted is the rationale alert
                // offered and a request made, and the request's result for Camera replaces the
                // checked status.
                var permissionStatus = await Permissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera);

                if (permissionStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    if (await Permissions.Current.ShouldShowRequestPermissionRationaleAsync(Plugin.Permissions.Abstractions.Permission.Camera))
                    {
                        await DisplayAlert("Need camera", "Need camera permissions to take the photos", "OK");
                    }

                    var results = await Permissions.Current.RequestPermissionsAsync(new[] { Plugin.Permissions.Abstractions.Permission.Camera });

                    permissionStatus = results[Plugin.Permissions.Abstractions.Permission.Camera];
                }

                // Unknown is accepted just like Granted; any other status shows the alert and then
                // swaps the root page.
                if (permissionStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted && permissionStatus != Plugin.Permissions.Abstractions.PermissionStatus.Unknown)
                {
                    await DisplayAlert("Camera denied", "Can not continue, try again.", "OK");
                    // Assigning MainPage takes the app off the login page, but OnAppearing still
                    // awaits StoragePermission once this method returns.
                    Application.Current.MainPage = new NeedPermissionsPage();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Follows the same check, rationale, request and refusal steps as CameraPermission, with
        /// the storage permission and its own alert texts.
        /// </summary>
        private async Task StoragePermission()
        {
            try
            {
                var permissionStatus = await Permissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Storage);

                if (permissionStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    if (await Permissions.Current.ShouldShowRequestPermissionRationaleAsync(Plugin.Permissions.Abstractions.Permission.Storage))
                    {
                        await DisplayAlert("Need storage permission", "Need storage permissions to save the photos", "OK");
                    }

                    var results = await Permissions.Current.RequestPermissionsAsync(new[] { Plugin.Permissions.Abstractions.Permission.Storage });

                    permissionStatus = results[Plugin.Permissions.Abstractions.Permission.Storage];
                }

                if (permissionStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted && permissionStatus != Plugin.Permissions.Abstractions.PermissionStatus.Unknown)
                {
                    await DisplayAlert("Storage denied", "Can not continue, try again.", "OK");
                    Application.Current.MainPage = new NeedPermissionsPage();
                }
            }
            catch (Exception)
            {
            }
        }

        #region IViewFor<LoginViewModel> implementation

        /// <summary>
        /// ViewModel is stored in the Xamarin.Forms property system rather than a field; no default
        /// is given, so it reads as null until the constructor sets it.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty =
            BindableProperty.Create(
                nameof(ViewModel),
                typeof(LoginViewModel),
                typeof(LoginPage));

        public LoginViewModel ViewModel
        {
            get { return (LoginViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        /// <summary>
        /// Untyped access for ReactiveUI; the setter casts, so assigning an object that is not a
        /// LoginViewModel throws InvalidCastException, while null passes through.
        /// </summary>
        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (LoginViewModel)value; }
        }

        #endregion
    }
}
