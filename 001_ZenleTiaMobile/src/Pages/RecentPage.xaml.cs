/*
 * Shows a list of recent items from a RecentViewModel, refreshes it on pull, loads more items when
 * the last one scrolls into view, and opens a carousel when an item is tapped. The constructor
 * creates the view model and calls Init. Init re-runs the view model's Init on every call but
 * wires the bindings and Rx subscriptions only once. The list's refresh spinner follows the view
 * model's loading flags, and a selection is cleared after it has been used for navigation.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using Akavache;
using ReactiveUI;
using Splat;
using Xamarin.Forms;
using ZenleTia.Mobile.Services;
using ZenleTia.Mobile.ViewModels;

namespace ZenleTia.Mobile.Pages
{
    public partial class RecentPage : ContentPage, IViewFor<RecentViewModel>, IActivatableView
    {
        /// <summary>
        /// Set after the first Init so that later Init calls don't add duplicate bindings and
        /// subscriptions.
        /// </summary>
        bool _isInitialized;

        /// <summary>
        /// TwoWay bindable property backing ViewModel, so Xamarin bindings and ReactiveUI work with
        /// the same instance.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty =
            BindableProperty.Create("ViewModel", typeof(RecentViewModel), typeof(RecentPage), null, BindingMode.TwoWay);

        public RecentViewModel ViewModel 
        {
            get { return (RecentViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (RecentViewModel)value; }
        }

        

        public RecentPage()
        {
            InitializeComponent();
            ViewModel = new RecentViewModel();            

            Init();
        }

        /// <summary>
        /// Can be called again: ViewModel.Init runs every time, while wiring happens only on the
        /// first call.
        /// </summary>
        public void Init()
        {
            ViewModel.Init();            

            if (!_isInitialized)
            {
                SetupBindings();
                SetupRxBindings();
                _isInitialized = true;
            }            
        }

        private void SetupBindings()
        {
            this.OneWayBind(
                ViewModel,
                vm => vm.SearchResults,
                v => v.Recent.ItemsSource);

            // Two-way, so a tap sets RecentSelected, and setting it to null in the view model
            // clears the list selection.
            this.Bind(
                ViewModel,
                vm => vm.RecentSelected,
                v => v.Recent.SelectedItem); 

            // Subscribe is what makes the command run; the empty error handler keeps a failed
            // refresh from surfacing as an unhandled exception.
            Recent.RefreshCommand = new Command(() => ViewModel.RefreshSearch.Execute().Subscribe(_ => { }, ex => { }));
        }

        private void SetupRxBindings()
        {
            // The spinner shows while either flag is true; for example, IsLoading false and
            // IsPullToRefresh true gives true. It is moved to the main thread because IsRefreshing
            // changes the UI.
            this
                .WhenAnyValue(x => x.ViewModel.IsLoading, x => x.ViewModel.IsPullToRefresh, (x, y) => x || y)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(busy =>
                {
                    Recent.IsRefreshing = busy;
                });

            // Infinite scroll: runs Search when the last loaded item appears, nothing is loading
            // and CanLoadMore holds. The 100 ms throttle collapses a burst of appearances into one
            // call, and the Select clears the selection first.
            Observable
                .FromEventPattern<ItemVisibilityEventArgs>(
                    x => Recent.ItemAppearing += x,
                    x => Recent.ItemAppearing -= x)
                .Where(x => !ViewModel.IsLoading && (x.EventArgs.Item as RecentCellViewModel).Id == ViewModel.SearchResults.Last().Id && ViewModel.CanLoadMore)
                .Throttle(TimeSpan.FromMilliseconds(100), RxApp.MainThreadScheduler)
                .Select(x => ViewModel.RecentSelected = null)
                .InvokeCommand(ViewModel.Search);

            this.WhenAnyValue(x => x.ViewModel.RecentSelected)
                .Where(x => x != null)
                .Subscribe(async x =>
                {
                    var index = ViewModel.SearchResults
                        .Select((z, i) => new { Model = z, Index = i })
                        .Where(y => y.Model.Id == ViewModel.RecentSelected.Id)
                        .FirstOrDefault();

                    // Starts at the tapped item and runs to the end of the list, so the viewer
                    // opens on the tapped item.
                    var after = ViewModel.SearchResults
                        .Select((z, i) => new { Model = z, Index = i })
                        .Where(y => y.Index >= index.Index);

                    // These items are appended after the tapped ones, which rotates the list; for
                    // example, A,B,C,D with C tapped becomes C,D,A,B.
                    var before = ViewModel.SearchResults
                        .Select((z, i) => new { Model = z, Index = i })
                        .Where(y => y.Index < index.Index);
                        
                    var reorderedItems = after.Concat(before)
                        .Select(y => y.Model)
                        .ToList();

                    await App.CurrentAsMasterDetailPage.Detail.Navigation
                        .PushAsync(new CarouselItemsPage(reorderedItems, x));

                    // WhenAnyValue fires only on change, so clearing the selection lets the same
                    // item be tapped again; the null filter skips this reset.
                    ViewModel.RecentSelected = null;
                });
        }
    }
}
