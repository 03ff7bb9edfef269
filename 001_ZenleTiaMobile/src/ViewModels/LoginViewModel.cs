/*
 * Drives the email/password sign-in screen and two buttons that switch to the Facebook or Google
 * login pages. The constructor builds three ReactiveCommands. Login is enabled only while both
 * fields hold non-whitespace text. While it runs it shows a loading dialog, fetches a token and
 * redirects with it, then either switches to the main UI or shows an error. Its running state,
 * last result and enabled state are copied into read-only properties that views can bind to.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using Akavache;
using Humanizer;
using ReactiveUI;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Pages;
using ZenleTia.Mobile.Services;
using ZenleTia.To.Models.Response;
using UserDialogs = Acr.UserDialogs.UserDialogs;

namespace ZenleTia.Mobile.ViewModels
{
    public class LoginViewModel : ReactiveObject
    {
        string _email;
        string _password;
        ObservableAsPropertyHelper<bool> _isLoading;
        IObservable<bool> _canExecuteLogin;
        ObservableAsPropertyHelper<bool> _canLogin;
        ObservableAsPropertyHelper<bool> _isValidLogin;

        public LoginViewModel()
        {
            SetupLoginCommand();
            SetupFacebookLoginCommand();
            SetupGoogleLoginCommand();
        }

        void SetupLoginCommand()
        {
            // Emits a new value whenever Email or Password changes. For example, Email "a@b" with
            // Password "  " yields false, so Login stays disabled.
            _canExecuteLogin = this.WhenAnyValue(x => x.Email, x => x.Password, (em, pa) => !string.IsNullOrWhiteSpace(em) && !string.IsNullOrWhiteSpace(pa));

            Login = ReactiveCommand.CreateFromTask(async _ =>
            {
                // ret stays false when the token is null, which sends control to the error dialog
                // below instead of the main UI.
                bool ret = false;
                UserDialogHelper.ShowLoading(ZenleTiaResources.SigningIn);

                var token = await AccountService.Instance.GetLoginTokenAsync(Email, Password);

                if (token != null)
                {
                    await AccountService.Instance.RedirectWithTokenAsync(token);
                    ret = true;
                }

                // The dialog is hidden here on the normal path. If the token call or the redirect
                // throws, this line is skipped and the ThrownExceptions handler below hides the
                // dialog instead.
                UserDialogHelper.HideLoading();

                if (ret)
                {
                    App.SetMainUI();
                }
                else
                    UserDialogHelper.ShowError(ZenleTiaResources.LoginError);

                // The returned bool becomes IsValidLogin through the ToProperty call below.
                return ret;
            }, _canExecuteLogin);

            // IsLoading is true from the moment Login starts until its task finishes or fails.
            Login.IsExecuting.ToProperty(this, x => x.IsLoading, out _isLoading, initialValue: false).ThrownExceptions.Subscribe(ex =>
            {
            });

            Login.ToProperty(this, x => x.IsValidLogin, out _isValidLogin, initialValue: false).ThrownExceptions.Subscribe(ex =>
            {
            });

            // CanLogin copies the same validity stream that Login uses as its can-execute, so
            // bound views can read it directly.
            _canExecuteLogin.ToProperty(this, x => x.CanLogin, out _canLogin, initialValue: false).ThrownExceptions.Subscribe(ex =>
            {
            });

            // Subscribing to ThrownExceptions keeps an exception from the command from being
            // rethrown and ending the command. A failed request or redirect hides the loading
            // dialog and shows the login error.
            Login.ThrownExceptions.Subscribe(ex =>
            {
                UserDialogHelper.HideLoading();
                UserDialogHelper.ShowError(ZenleTiaResources.LoginError);
            });
        }

        void SetupFacebookLoginCommand()
        {
            // Replaces the whole main page with the Facebook login page. No can-execute is given,
            // so the command is always enabled, and it always returns true.
            FacebookLogin = ReactiveCommand.CreateFromTask(async _ =>
            {
                App.Instance.SetMainPage(new LoginFacebookPage());
                return true;
            });

            FacebookLogin.ThrownExceptions.Subscribe(ex =>
            {
            });
        }

        void SetupGoogleLoginCommand()
        {
            // Works like FacebookLogin, but opens the Google login page.
            GoogleLogin = ReactiveCommand.CreateFromTask(async _=>
            {
                App.Instance.SetMainPage(new LoginGooglePage());
                return true;
            });

            GoogleLogin.ThrownExceptions.Subscribe(ex=>
            {
            });
        }

        public ReactiveCommand<Unit, bool> Login { get; protected set; }

        public ReactiveCommand<Unit, bool> FacebookLogin { get; protected set; }

        public ReactiveCommand<Unit, bool> GoogleLogin { get; protected set; }

        public string Email
        {
            get { return _email; }
            set { this.RaiseAndSetIfChanged(ref _email, value); }
        }

        public string Password
        {
            get { return _password; }
            set { this.RaiseAndSetIfChanged(ref _password, value); }
        }

        public bool IsLoading
        {
            get { return _isLoading.Value; }
        }

        public bool CanLogin
        {
            get { return _canLogin.Value; }
        }

        public bool IsValidLogin
        {
            get { return _isValidLogin.Value; }
        }
    }
}
