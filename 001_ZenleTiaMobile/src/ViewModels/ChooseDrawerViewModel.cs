/*
 * The view model lets the user choose the drawer that a file or stream will be uploaded to. Init
 * stores the file details and wires the commands and reactive subscriptions once. It then loads
 * the last-used drawer from the cache on the main thread and runs RefreshSearch. Search and
 * RefreshSearch fetch drawers for SearchQuery and refill SearchResults, leaving out the cached
 * recent drawer while it is shown on its own. Choosing a drawer through DrawerSelected, or through
 * Done via RecentDrawer, saves that drawer to the cache under the same key and then invokes
 * Upload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Humanizer;
using Plugin.Media.Abstractions;
using ReactiveUI;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Services;
using ZenleTia.To.Models.Response;
using Path = System.IO.Path;
using Unit = System.Reactive.Unit;

namespace ZenleTia.Mobile.ViewModels
{
    public partial class ChooseDrawerViewModel : ReactiveObject
    {
        /// <summary>
        /// Guards the one-time setup, so calling Init again for another file rewires nothing but
        /// still replaces the file fields and reloads the recent drawer.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// These four fields are overwritten on every Init call and are read when getRecentDrawer
        /// builds the UploadTaskView.
        /// </summary>
        private bool _isVideo;
        private string _filePath;
        private string _fileType;
        private System.IO.Stream _stream;

        /// <summary>
        /// Holds the drawer last read from the cache in Init. Done copies it into RecentDrawer, and
        /// both result handlers drop the search result with its Id.
        /// </summary>
        private DrawerView _recentDrawerCached;

        /// <summary>
        /// The getters below read .Value directly, so each helper has to be created before its
        /// property is read.
        /// </summary>
        private ObservableAsPropertyHelper<UploadTaskView> _uploadTaskView;
        private ObservableAsPropertyHelper<bool> _isLoading;
        private ObservableAsPropertyHelper<bool> _isRefreshing;

        private DrawerService _drawerService = DrawerService.Instance;

        /// <summary>
        /// The collection is refilled in place rather than replaced, so anything bound to it keeps
        /// the same instance.
        /// </summary>
        public ObservableCollection<DrawerView> SearchResults { get; set; } = new ObservableCollection<DrawerView>();

        /// <summary>
        /// Init clears this collection before adding the cached drawer, so repeated Init calls
        /// leave a single entry.
        /// </summary>
        public ObservableCollection<DrawerView> LastUsedDrawer { get; set; } =
            new ObservableCollection<DrawerView>();

        DrawerView _recentDrawer;

        public ChooseDrawerViewModel()
        {
        }

        public void Init(string filePath, string contentType, System.IO.Stream stream = null, bool isVideo = false)
        {
            _filePath = filePath;
            _fileType = contentType;
            _stream = stream;
            _isVideo = isVideo;

            if (!_isInitialized)
            {
                //commands 
                SetupSearchCommand();
                SetupUploadCommand();
                SetupRefreshSearchCommand();

                //when any properties
                SetupWhenAnyProperty();
                SetupDoneCommand();

                // The query starts as an empty string rather than null, because both searches pass
                // SearchQuery straight to the service.
                SearchQuery = string.Empty;

                _isInitialized = true;
            }

            // Runs on the main thread, after the caller, as the list and flag it sets are bound.
            // The cached recent drawer must be loaded before RefreshSearch runs, because the result
            // filter compares against its Id.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                // A null result means no drawer has been saved yet, and the recent-drawer section
                // is then hidden.
                _recentDrawerCached = await CacheService.GetObject<DrawerView>("recentUploadedDrawerView");
                
                if (_recentDrawerCached != null)
                {
                    LastUsedDrawer.Clear();
                    LastUsedDrawer.Add(_recentDrawerCached);

                    ShowRecentSelected = true;
                }
                else
                {
                    ShowRecentSelected = false;
                }

                // The empty error handler keeps a failed refresh from being rethrown from this
                // subscription.
                RefreshSearch.Execute().Subscribe(_ => { }, ex => { });
            });
        }

        private void SetupWhenAnyProperty()
        {
            // A null selection is filtered out, so clearing the selection uploads nothing. The
            // Task from the cache insert becomes Upload's parameter, so Upload is invoked as soon
            // as the insert starts, not after it finishes.
            this.WhenAnyValue(x => x.DrawerSelected)
                .Where(x => x != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(async x => await CacheService.InsertObject("recentUploadedDrawerView", x))
                .InvokeCommand(this, x => x.Upload);

            // This is the same pipeline as the one above, driven by Done assigning RecentDrawer.
            this.WhenAnyValue(x => x.RecentDrawer)
                .Where(x => x != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(async x => await CacheService.InsertObject("recentUploadedDrawerView", x))
                .InvokeCommand(this, x => x.Upload);
            
        }

        public ReactiveCommand<Unit, bool> Done { get; protected set; }

        private void SetupDoneCommand()
        {
            // Because RaiseAndSetIfChanged ignores an unchanged value, a second Done with the same
            // cached instance does not trigger another upload. If nothing was cached, RecentDrawer
            // becomes null, which the pipeline filters out.
            Done = ReactiveCommand.CreateFromTask(async x =>
            {
                RecentDrawer = _recentDrawerCached;
                return true;
            });

            Done.ThrownExceptions.Subscribe(ex =>
            {
            });
        }

        #region " Search and RefreshSearch "

        public ReactiveCommand<string, List<DrawerView>> Search { get; protected set; }

        private IObservable<List<DrawerView>> Search_OnExecuteAsync(object e)
        {
            return _drawerService.GetDrawersByTermAsync(SearchQuery);
        }

        /// <summary>
        /// Example: results with Ids 1, 2 and 3 and a cached drawer with Id 2 become 1 and 3 while
        /// ShowRecentSelected is true.
        /// </summary>
        private void Search_OnExecute(List<DrawerView> results)
        {
            if (ShowRecentSelected)
            {
                results = results.Where(x => x.Id != _recentDrawerCached.Id).ToList();
            }

            SearchResults.ClearAddRange(results);
        }

        private static void Search_ExceptionHandler(Exception ex)
        {
        }

        private static void Search_OnExecuteFailure(Exception ex)
        {
            UserDialogHelper.ShowError("Potential Network Connectivity Error");
        }

        public ReactiveCommand<object, List<DrawerView>> RefreshSearch { get; protected set; }

        /// <summary>
        /// Builds an upload task for the drawer read back from the cache. The file name is UTC
        /// ticks, then a new GUID, then the file's extension, lowercased. For example, a
        /// "Photo.JPG" path gives ticks, the GUID and ".jpg". A fresh GUID also becomes the task
        /// Id.
        /// </summary>
        private async Task<UploadTaskView> getRecentDrawer(object e)
        {
            ShowRecentSelected = true;

            var drawer = await CacheService.GetObject<DrawerView>("recentUploadedDrawerView");

            var randomFileName = String.Format("{0}{1}{2}", DateTime.UtcNow.Ticks,
                    Guid.NewGuid().ToString(),
                    Path.GetExtension(_filePath))
                .ToLower();

            return new UploadTaskView
            {
                Id = Guid.NewGuid().ToString(),
                DrawerId = drawer.Id,
                AddNote = false,
                FilePath = _filePath,
                ContentType = _fileType,
                Stream = _stream,
                Name = randomFileName,
                DrawerName = drawer.Name,
            };
        }

        private static void RefreshSearch_ExceptionHandler(Exception ex)
        {
        }

        /// <summary>
        /// This differs from Search only by the extra true argument it passes to the service.
        /// </summary>
        private IObservable<List<DrawerView>> RefreshSearch_OnExecuteAsync(object e)
        {
            return _drawerService.GetDrawersByTermAsync(SearchQuery, true);
        }

        private void RefreshSearch_OnExecute(List<DrawerView> results)
        {
            SearchResults.Clear();

            if (ShowRecentSelected)
            {
                results = results.Where(x => x.Id != _recentDrawerCached.Id).ToList();
            }

            SearchResults.ClearAddRange(results);
        }

        private static void RefreshSearch_OnExecuteFailure(Exception ex)
        {
            UserDialogHelper.ShowError("Potential Network Connectivity Error");
        }

        #endregion


        /// <summary>
        /// The Task parameter is the cache insert started by the selection pipelines.
        /// </summary>
        public ReactiveCommand<Task, UploadTaskView> Upload { get; protected set; }


        DrawerView _drawerSelected;

        bool _showRecentSelected;

        #region " Properties "

        /// <summary>
        /// Setting a new drawer here starts the cache-and-upload pipeline wired in
        /// SetupWhenAnyProperty.
        /// </summary>
        public DrawerView RecentDrawer
        {
            get { return _recentDrawer; }
            set { this.RaiseAndSetIfChanged(ref _recentDrawer, value); }
        }

        string searchQuery;

        public string SearchQuery
        {
            get { return searchQuery; }
            set { this.RaiseAndSetIfChanged(ref searchQuery, value); }
        }

        public DrawerView DrawerSelected
        {
            get { return _drawerSelected; }
            set { this.RaiseAndSetIfChanged(ref _drawerSelected, value); }
        }

        public bool ShowRecentSelected
        {
            get { return _showRecentSelected; }
            set { this.RaiseAndSetIfChanged(ref _showRecentSelected, value); }
        }

        public UploadTaskView UploadTaskView
        {
            get { return _uploadTaskView.Value; }
        }

        public bool IsLoading
        {
            get { return _isLoading.Value; }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing.Value; }
        }
        
        #endregion
    }
}
