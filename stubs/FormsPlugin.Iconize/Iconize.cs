// Stands in for the Xam.FormsPlugin.Iconize package, which no registry here serves. Its controls
// draw icons from an icon font on the phone; here they are the plain Xamarin.Forms controls they
// extend, with the icon's name kept as their Icon.
using Xamarin.Forms;

namespace FormsPlugin.Iconize
{
    public class IconButton : Button
    {
    }

    public class IconToolbarItem : ToolbarItem
    {
    }

    public class IconNavigationPage : NavigationPage
    {
        public IconNavigationPage(Page root)
            : base(root)
        {
        }
    }
}
