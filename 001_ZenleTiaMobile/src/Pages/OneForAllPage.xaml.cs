/*
 * Page that shows a list of recent items from its view model and wires them up with ReactiveUI.
 * The constructor creates the view model, binds the page to it, runs Init, and then sets up
 * bindings once. Rx pipelines turn list events into view-model commands: reaching the last item
 * loads more, pull-to-refresh reruns the search, and a tap opens a carousel that starts at the
 * tapped item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reactive.Linq;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.ViewModels;
using ReactiveUI;
using FormsPlugin.Iconize;
using DLToolkit.Forms.Controls;

namespace ZenleTia.Mobile.Pages
{
    
    public partial class OneForAllPage : ContentPage, IViewFor<OneForAllViewModel>, IActivatableView
    {
        /// <summary>
        /// Lets Init be called again without subscribing to every binding a second time.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// The view model is stored as a bindable property, so ReactiveUI bindings and XAML both
        /// see the same instance.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create("ViewModel", typeof(OneForAllViewModel), typeof(OneForAllPage), null, BindingMode.OneWay);

        public OneForAllPage()
        {
            InitializeComponent();

            // The view model must exist before Init and the bindings, which all read it.
            ViewModel = new OneForAllViewModel();

            BindingContext = ViewModel;

            ViewModel.Init();

            if (!_isInitialized)
            {
                SetupBindings();
                SetupRxBindings();
                _isInitialized = true;
            }

            if (Device.OS == TargetPlatform.Android)
            {
                Icon = ZenleTiaResources.ZENLETIA_ICON_HOME;
            }
        }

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
            this.OneWayBind(ViewModel, vm => vm.Recents, v => v.FlowList.FlowItemsSource);

            this.Bind(ViewModel, vm => vm.RecentSelected, v => v.FlowList.FlowLastTappedItem);

            this.BindCommand(ViewModel, vm => vm.TakePhoto, v => v.TakePhoto);

            this.BindCommand(ViewModel, vm => vm.TakeVideo, v => v.TakeVideo);

            this.BindCommand(ViewModel, vm => vm.PickGallery, v => v.OpenGallery);

            this.BindCommand(ViewModel, vm => vm.PickVideoGallery, v => v.OpenVideoGallery);
        }

        private void SetupRxBindings()
        {

            // The refresh spinner stays on while either loading flag is true, and ObserveOn makes
            // the update on the main thread scheduler.
            this.WhenAnyValue(x => x.ViewModel.IsLoading, x => x.ViewModel.IsLoadingPullToRefresh, (x, y) => x || y)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(busy => FlowList.IsRefreshing = busy);

            Observable
                .FromEventPattern<EventHandler<ItemVisibilityEventArgs>, ItemVisibilityEventArgs>(
                    ev => FlowList.ItemAppearing += ev,
                    ev => FlowList.ItemAppearing -= ev)
                .Where(x =>
                {
                    // Each appearing item is enumerated as a row of cells. The event passes only
                    // when a cell is the last recent item, no load is running and more can be
                    // loaded. A 100 ms throttle collapses bursts into one Search, and the
                    // selection is cleared first.
                    foreach (var y in x.EventArgs.Item as System.Collections.IEnumerable)
                    {
                        if (!ViewModel.IsLoading && (y as RecentCellViewModel).Id == ViewModel.Recents.Last().Id && ViewModel.CanLoadMore) { return true; }
                    }
                    return false;
                }).Throttle(TimeSpan.FromMilliseconds(100), RxApp.MainThreadScheduler)
                .Select(x => ViewModel.RecentSelected = null)
                .InvokeCommand(ViewModel.Search);

            this.WhenAnyValue(x => x.ViewModel.RecentSelected)
                .Where(x => x != null)
                .Subscribe(async x => {
                    var index =
                        ViewModel.Recents
                            .Select((z, i) => new CV<int, RecentCellViewModel>(i, z))
                            .Where(y => y.Model.Id == ViewModel.RecentSelected.Id).FirstOrDefault();
                    var after =
                        ViewModel.Recents
                            .Select((z, i) => new CV<int, RecentCellViewModel>(i, z))
                            .Where(y => y.Index >= index.Index);
                    var before =
                        ViewModel.Recents
                            .Select((z, i) => new CV<int, RecentCellViewModel>(i, z))
                            .Where(y => y.Index < index.Index);
                    // Example: recents [A,B,C,D] with C selected give after [C,D] and before
                    // [A,B], so items are [C,D,A,B]. The carousel starts at the selection and
                    // wraps around.
                    var preProcessItems = after.Concat(before);
                    var items = preProcessItems.Select(y => y.Model).ToList();
                    await App.CurrentAsMasterDetailPage.Detail.Navigation.PushAsync(new CarouselItemsPage(items, x));
                    // Clearing the selection lets the same item be tapped again, and the null
                    // filter above ignores this reset.
                    ViewModel.RecentSelected = null;
                });

            Observable
                .FromEventPattern(
                    ev => FlowList.Refreshing += ev,
                    ev => FlowList.Refreshing -= ev)
                .Subscribe(obj => {
                    if (!ViewModel.IsLoading)
                    {
                        // No refresh starts while a load is running, and the empty error handler
                        // keeps a failed refresh from throwing here.
                        ViewModel.RefreshSearch.Execute().Subscribe(_ => { }, ex => { });
                    }
                });
        }

        public OneForAllViewModel ViewModel
        {
            get { return (OneForAllViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        /// <summary>
        /// ReactiveUI sets the view model through this untyped member, and the cast throws for any
        /// other type.
        /// </summary>
        object IViewFor.ViewModel {
            get { return ViewModel; }
            set { ViewModel = (OneForAllViewModel)value; }
        }
    }
}
