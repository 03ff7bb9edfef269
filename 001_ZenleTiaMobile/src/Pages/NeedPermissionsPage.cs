/*
 * Shows a permissions-needed page whose try-again handler swaps the app's root page for a new
 * login page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZenleTia.Mobile.Pages
{
    public partial class NeedPermissionsPage : ContentPage
    {
        public NeedPermissionsPage()
        {
            InitializeComponent();
        }

        public void TryAgainClickedShowLogin(object sender, EventArgs evt)
        {
            // Replacing the root page rather than pushing means this page is not kept behind the
            // login page.
            Application.Current.MainPage = new LoginPage();
        }
    }
}
