using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace ZenleTia.Mobile.Controls
{
    /// <summary>
    /// A popup with a title, an entry and buttons, shown by the platform's IEntryPopupLoader;
    /// the loader raises PopupClosed with the button tapped and the text entered.
    /// </summary>
    public class EntryPopup
    {
        public EntryPopup(string title, string text, params string[] buttons)
        {
            Title = title;
            Text = text;
            Buttons = new List<string>(buttons);
        }

        public string Title { get; }
        public string Text { get; }
        public List<string> Buttons { get; }

        public event EventHandler<EntryPopupClosedArgs> PopupClosed;

        public void OnPopupClosed(EntryPopupClosedArgs e)
        {
            PopupClosed?.Invoke(this, e);
        }

        public void Show()
        {
            DependencyService.Get<IEntryPopupLoader>().ShowPopup(this);
        }
    }

    public class EntryPopupClosedArgs : EventArgs
    {
        public string Button { get; set; }
        public string Text { get; set; }
    }
}
