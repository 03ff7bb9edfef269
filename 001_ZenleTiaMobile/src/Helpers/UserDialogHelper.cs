/*
 * Static wrappers that forward loading, error, success and toast calls to the shared
 * Acr.UserDialogs instance, so pages can show feedback without holding that instance themselves.
 */
using System;
using Acr.UserDialogs;

namespace ZenleTia.Mobile.Helpers
{
	public class UserDialogHelper
	{
		public UserDialogHelper()
		{
		}

        public static void ShowLoading()
        {
            // Passing null shows the loading indicator with no message text.
            UserDialogs.Instance.ShowLoading(null);
        }

        public static void ShowLoading(string loadingMessage)
        {
            UserDialogs.Instance.ShowLoading(loadingMessage);
        }

        public static void HideLoading()
        {
            UserDialogs.Instance.HideLoading();
        }

        public static void ShowError(string errorMessage)
        {
            UserDialogs.Instance.ShowError(errorMessage);
        }

        public static void ShowSuccess(string successMessage)
        {
            UserDialogs.Instance.ShowSuccess(successMessage);
        }

        public static void ShowSuccess(string successMessage, int timeOut)
        {
            UserDialogs.Instance.ShowSuccess(successMessage, timeOut);
        }

        /// <summary>
        /// The duration is given in whole seconds and converted to a TimeSpan; the toast carries
        /// one action labelled actionText that runs action.
        /// </summary>
        public static void ShowToast(string message, int secondsDuration, string actionText, Action action)
        {
            UserDialogs.Instance.Toast(new ToastConfig(message)
                       .SetDuration(TimeSpan.FromSeconds(secondsDuration))
                       .SetAction(x => x.SetText(actionText).SetAction(action)));
        }
	}
}
