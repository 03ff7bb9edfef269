/*
 * Lets the user pick an existing drawer, or create one, as the destination for a file upload,
 * driving a ChooseDrawerViewModel through ReactiveUI bindings. Init hands the file to the view
 * model on every call, but wires bindings and Rx subscriptions only on the first call. When the
 * view model publishes an UploadTaskView, the page caches it as recent, pops itself, offers an
 * add-note toast, and six seconds later sends an upload message unless a note was chosen. Creating
 * a drawer from the toolbar selects it and queues a search for the next Init call.
 */
#region Using Directives

using System;
using System.Linq;
using Xamarin.Forms;
using ZenleTia.Mobile.ViewModels;
using ZenleTia.Mobile.Controls;
using ZenleTia.To.Models.Request;
using System.Reactive.Linq;
using System.IO;
using ZenleTia.Mobile.Services;
using ZenleTia.Mobile.Helpers;
using System.Collections.Generic;
using ZenleTia.To.Models.Response;

using ReactiveUI;
using System.Threading.Tasks;
using FormsPlugin.Iconize;

#endregion

namespace ZenleTia.Mobile.Pages
{
    public partial class ChooseDrawerPage : ContentPage, IViewFor<ChooseDrawerViewModel>
    {

        /// <summary>
        /// Guards the one-time setup in Init so bindings and subscriptions are not registered twice
        /// when the same page instance is reused.
        /// </summary>
        bool _isInitialized;
        /// <summary>
        /// Set after a drawer is created; the next Init runs the search once and clears it.
        /// </summary>
        bool _launchSearch = false;

        public static readonly BindableProperty ViewModelProperty =
            BindableProperty.Create(nameof(ViewModel), typeof(ChooseDrawerViewModel),
                typeof(ChooseDrawerPage), default(ChooseDrawerViewModel));

        public ChooseDrawerPage()
        {
            InitializeComponent();

            ViewModel = new ChooseDrawerViewModel();

            BindingContext = ViewModel;

            // Android gets a text item and iOS a font icon item, both calling the add handler with
            // null arguments, which it never reads; other platforms get no add item.
            if (Device.OS == TargetPlatform.Android)
            {
                var createFolder = new ToolbarItem("Add", String.Empty, () => 
                {
                    OnAddDrawerClick(null, null);
                });

                ToolbarItems.Add(createFolder);
            }
            else if (Device.OS == TargetPlatform.iOS)
            {
                var createFolder = new IconToolbarItem { Icon = "fa-plus", Command = new Command(() => 
                    {
                        OnAddDrawerClick(null, null);
                    })
                };

                ToolbarItems.Add(createFolder);
            }
        }

        public void Init(string filePath, string contentType, Stream stream = null, bool isVideo = false)
        {
            // Runs before the one-time setup, so the first bindings already see the new file data.
            ViewModel.Init(filePath, contentType, stream, isVideo);
            if (!_isInitialized)
            {
                SetupBindings();
                SetupRxSubscribers();
                _isInitialized = true;
            }
            if (_launchSearch)
            {
                // The empty error handler keeps a failed search from surfacing as an unhandled
                // observable error.
                ViewModel.Search.Execute().Subscribe(_ => { }, ex => { });
                _launchSearch = false;
            }
        }

        public void SetupBindings()
        {
            this.OneWayBind(ViewModel, vm => vm.SearchResults, v => v.Drawers.ItemsSource);
            this.Bind(ViewModel, vm => vm.SearchQuery, v => v.SearchText.Text);

            this.Bind(ViewModel, vm => vm.DrawerSelected, v => v.Drawers.SelectedItem);

            this.OneWayBind(ViewModel, vm => vm.LastUsedDrawer, v => v.LastUsedDrawer.ItemsSource);
            this.Bind(ViewModel, vm => vm.RecentDrawer, v => v.LastUsedDrawer.SelectedItem);

            // ShowRecentSelected controls the visibility of both the recent list and the Done
            // button.
            this.Bind(ViewModel, vm => vm.ShowRecentSelected, v => v.LastUsedDrawer.IsVisible);

            this.BindCommand(ViewModel, vm => vm.Done, v => v.DoneButton);
            this.Bind(ViewModel, vm => vm.ShowRecentSelected, v => v.DoneButton.IsVisible);

            // Pull-to-refresh only starts RefreshSearch; the spinner is turned off by the
            // IsLoading/IsRefreshing subscription, not here.
            Drawers.RefreshCommand = new Command(() => 
                ViewModel.RefreshSearch.Execute().Subscribe(_ => { }, ex => { })
            );

        }

        void SetupRxSubscribers()
        {
            // The spinner shows while either flag is set, e.g. IsLoading false and IsRefreshing
            // true gives busy true.
            this.WhenAnyValue(x => x.ViewModel.IsLoading, x => x.ViewModel.IsRefreshing, (x, y) => x || y)
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(busy => Drawers.IsRefreshing = busy);

            this.WhenAnyValue(x => x.ViewModel.UploadTaskView)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Where(x => x != null)
                .Subscribe(async uploadTaskView =>
            {
                Drawers.SelectedItem = null;

                //Messaging Center can't send this view, need to serialize for cache
                var recentIds = await CacheService.GetObject<List<string>>("RecentIds");
                // The task is cached and announced only when a RecentIds list already exists;
                // without it, navigation and the delayed upload still happen but no message is
                // sent.
                if (recentIds != null)
                {
                    recentIds.Add(uploadTaskView.Id);
                    // Each task is stored under its own key, "R" plus its Id, with RecentIds
                    // listing those Ids.
                    await CacheService.InsertObject($"R{uploadTaskView.Id}", uploadTaskView);
                    await CacheService.InsertObject("RecentIds", recentIds);

                    MessagingCenter.Send(new ZenleTiaMessagesKey.TempUploadTaskView { UploadTaskView = uploadTaskView }, ZenleTiaMessagesKey.TempUploadTaskViewKey);
                }


                await App.CurrentAsMasterDetailPage.Detail.Navigation.PopAsync();

                // Tapping the toast action sets AddNote before opening AddNotePage, which the
                // delayed check below reads.
                UserDialogHelper.ShowToast(ZenleTiaResources.Uploading, 4, ZenleTiaResources.AddNote, async () =>
					{
						uploadTaskView.AddNote = true;
						await App.CurrentAsMasterDetailPage.Detail.Navigation.PushAsync(new AddNotePage(uploadTaskView));
					});

				// The six second wait outlasts the toast's duration argument of 4; the upload
				// message is sent only if AddNote is still false afterwards.
				await Task.Run(async () =>
				{
					await Task.Delay(6000);
                        if (!uploadTaskView.AddNote)
                        {
                            MessagingCenter.Send(new ZenleTiaMessagesKey.UploadFileTo
                            {
                                ContentType = uploadTaskView.ContentType,
                                DrawerId = uploadTaskView.DrawerId,
                                FileName = uploadTaskView.Name,
                                UploadTaskId = uploadTaskView.Id,
                                FilePath = uploadTaskView.FilePath,
                                Stream = uploadTaskView.Stream
                            }, ZenleTiaMessagesKey.UploadFileKey);
                        }
                    });
            });

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        void OnAddDrawerClick(object sender, EventArgs e)
        {
            var popup = new EntryPopup("New Drawer", string.Empty, new[] { "OK", "Cancel" });
            popup.PopupClosed += async (o, closedArgs) =>
            {
                // Only OK acts; any other button closes the popup with no effect.
                if (closedArgs.Button == "OK")
                {
                    UserDialogHelper.ShowLoading(ZenleTiaResources.CreatingDrawer);

                    try
                    {
                        var newDrawerPost = await DrawerService.Instance.CreateDrawerAsync(new DrawerReq { Name = closedArgs.Text });
                        // Assigning the created drawer goes through the two-way SelectedItem binding.
                        ViewModel.DrawerSelected = newDrawerPost;
                        // The search is not run here but on the next Init call.
                        _launchSearch = true;
                    }
                    catch (Exception)
                    {
                        // The early return skips the later HideLoading, so loading is hidden
                        // exactly once on either path.
                        UserDialogHelper.HideLoading();
                        UserDialogHelper.ShowError("Potential Network Connectivity Error");
                        return;
                    }

                    UserDialogHelper.HideLoading();
                }
            };

            popup.Show();
        }


        public ChooseDrawerViewModel ViewModel
        {
            // Stored in ViewModelProperty, so the value lives in the bindable property system
            // rather than a field.
            get { return (ChooseDrawerViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            // The non-generic setter casts, so assigning any other type throws
            // InvalidCastException.
            set { ViewModel = (ChooseDrawerViewModel)value; }
        }

    }
}
