// Stands in for the Acr.UserDialogs package, which no registry here serves: the phone's dialogs.
// It keeps what shows (the loading text, the last error, success and toast, with the toast's
// action for the phone's user to tap) and writes each to standard output.
using System;

namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// The loading dialog's text while it shows ("" for one with no text), null when hidden.
        /// </summary>
        public string Loading { get; private set; }
        public string LastError { get; private set; }
        public string LastSuccess { get; private set; }
        public ToastConfig LastToast { get; private set; }

        public void ShowLoading(string title = null)
        {
            Loading = title ?? string.Empty;
            Console.WriteLine($"dialog: loading \"{Loading}\"");
        }

        public void HideLoading()
        {
            Loading = null;
            Console.WriteLine("dialog: loading hidden");
        }

        public void ShowError(string message, int timeoutMillis = 2000)
        {
            LastError = message;
            Console.WriteLine($"dialog: error \"{message}\"");
        }

        public void ShowSuccess(string message, int timeoutMillis = 2000)
        {
            LastSuccess = message;
            Console.WriteLine($"dialog: success \"{message}\"");
        }

        public IDisposable Toast(ToastConfig config)
        {
            LastToast = config;
            Console.WriteLine($"dialog: toast \"{config.Message}\" for {config.Duration.TotalSeconds}s, action \"{config.Action?.Text}\"");
            return new System.Threading.CancellationTokenSource();
        }
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; }
        public TimeSpan Duration { get; private set; }
        public ToastAction Action { get; private set; }

        public ToastConfig SetDuration(TimeSpan duration)
        {
            Duration = duration;
            return this;
        }

        public ToastConfig SetAction(Func<ToastAction, ToastAction> action)
        {
            Action = action(new ToastAction());
            return this;
        }
    }

    public class ToastAction
    {
        public string Text { get; private set; }
        public Action Action { get; private set; }

        public ToastAction SetText(string text)
        {
            Text = text;
            return this;
        }

        public ToastAction SetAction(Action action)
        {
            Action = action;
            return this;
        }
    }
}
