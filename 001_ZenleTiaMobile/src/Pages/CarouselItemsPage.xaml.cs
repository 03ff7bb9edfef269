using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using ZenleTia.Mobile.ViewModels;

namespace ZenleTia.Mobile.Pages
{
    /// <summary>
    /// The item viewer: one page an item, in the order given, opening on the selected one; each
    /// shows the item with its comments, and a pan or pinch on its picture changes the crop.
    /// </summary>
    public partial class CarouselItemsPage : CarouselPage
    {
        readonly Dictionary<CarouselRecentViewModel, CarouselFullScreenViewModel> _zoom = new Dictionary<CarouselRecentViewModel, CarouselFullScreenViewModel>();

        public CarouselItemsPage(List<RecentCellViewModel> items, RecentCellViewModel selected)
        {
            InitializeComponent();

            var pages = items.Select(item => new CarouselRecentViewModel(items, item)).ToList();
            foreach (var page in pages)
                _zoom[page] = new CarouselFullScreenViewModel(items, page.Selected);

            ItemsSource = pages;
            SelectedItem = pages.FirstOrDefault(page => page.Selected == selected);
        }

        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            _zoom[(CarouselRecentViewModel)((BindableObject)sender).BindingContext].PanImage(e);
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            _zoom[(CarouselRecentViewModel)((BindableObject)sender).BindingContext].PinchImage(e);
        }
    }
}
