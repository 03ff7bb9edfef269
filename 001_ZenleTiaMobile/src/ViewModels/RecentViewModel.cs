/*
 * Loads recent camera uploads a page at a time and picks their image URLs. Init resets paging,
 * builds the two commands once, and fires Search. Search appends the page given by Page and Take,
 * while RefreshSearch resets to page 1 and replaces the list. Each command maps the uploads into
 * cells, sets the circle or plain image flags, sets CanLoadMore and advances Page. IsLoading and
 * IsPullToRefresh mirror each command's executing state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Humanizer;
using ReactiveUI;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Services;
using ZenleTia.To.Models.Response;
using Xamarin.Forms;

namespace ZenleTia.Mobile.ViewModels
{
    public static class StaticHelpers
    {
        /// <summary>
        /// A key that starts with http is returned unchanged; otherwise the first entry containing
        /// key_WxH is returned, so key abc with 320 and 240 matches a URL containing abc_320x240,
        /// or null if none matches. The key must not be null.
        /// </summary>
        public static string FindImage(this List<string> source, string key, int w, int h)
        {
            var tempImageUrl = key;
            if (!tempImageUrl.StartsWith("http"))
            {
                tempImageUrl = source.FirstOrDefault(x => x.Contains(string.Format("{0}_{1}x{2}", tempImageUrl, w, h)));
            }
            return tempImageUrl;
        }

        public static string FindImage(this List<string> source, string key)
        {
            var tempImageUrl = key;
            if (!tempImageUrl.StartsWith("http"))
            {
                // A .png match is tried before .jpg, so for key abc a list that holds only an
                // abc.jpg URL returns that URL.
                tempImageUrl = source.FirstOrDefault(x => x.Contains(string.Format("{0}.png", tempImageUrl)));
                if (tempImageUrl == null)
                {
                    tempImageUrl = source.FirstOrDefault(x => x.Contains(string.Format("{0}.jpg", key)));
                }
            }
            return tempImageUrl;
        }
    }

    public class RecentViewModel : ReactiveObject
    {
        /// <summary>
        /// Keeps later Init calls from creating the commands and their subscriptions a second time.
        /// </summary>
        bool _isInitialized;
        int _page;
        int _take;
        ObservableAsPropertyHelper<bool> _isLoading;
        ObservableAsPropertyHelper<bool> _isLoadingPullToRefresh;
        RecentCellViewModel _recentSelected;

        public ObservableCollection<RecentCellViewModel> SearchResults { get; set; } =
            new ObservableCollection<RecentCellViewModel>();

        public RecentViewModel()
        {
        }

        /// <summary>
        /// Must run before IsLoading or IsPullToRefresh is read, because the first call creates
        /// their helpers.
        /// </summary>
        public void Init()
        {
            Page = 1;
            Take = 10;
            SearchResults.Clear();
            if (!_isInitialized)
            {
                SetupSearchCommand();
                SetupRefreshSearchCommand();
                _isInitialized = true;
            }
            // Execute is lazy, so this Subscribe starts the fetch, and the empty error handler
            // keeps a failure from escaping Init.
            Search.Execute().Subscribe(_ => { }, ex => { });
        }

        void SetupSearchCommand()
        {
            // DrawerService.Instance takes the page number and size plus a flag, which is false
            // here and true for a refresh.
            Search = ReactiveCommand.CreateFromObservable<Unit, List<RecentUploadView>>(
                _ => DrawerService.Instance.GetRecentUploads(Page, Take, false));
            Search.Subscribe(
                uploadViews =>
                {
                    // A short page marks the end: with Take at 10, ten items keep CanLoadMore true
                    // and seven set it false.
                    CanLoadMore = uploadViews.Count == Take;
                    var results = MapToRecentCellViewModel(uploadViews);
                    // Concat is the Helpers' in-place append, so the page is added to SearchResults.
                    SearchResults.Concat(results);
                    // The flags are recomputed over every cell, not just the new page, so each
                    // AssetType must be non-null.
                    foreach (var searchResult in SearchResults)
                    {
                        // The match ignores case, so Artist or Curator Profile gets the circle
                        // image and any other type gets the plain one.
                        searchResult.ShowCircleImage = searchResult.AssetType.ToLower().Contains("artist") ||
                                                       searchResult.AssetType.ToLower().Contains("curator");
                        searchResult.ShowImage = !searchResult.ShowCircleImage;
                    }
                    // Page advances only after a page has arrived, so the next Search asks for the
                    // following one.
                    Page++;
                });
            Search.IsExecuting.ToProperty(this, x => x.IsLoading, out _isLoading);
        }

        void SetupRefreshSearchCommand()
        {
            RefreshSearch = ReactiveCommand.CreateFromObservable<Unit, List<RecentUploadView>>(
                _ =>
                {
                    // Paging is reset inside the command so that every refresh fetches page 1 with
                    // 10 items.
                    Page = 1;
                    Take = 10;
                    return DrawerService.Instance.GetRecentUploads(Page, Take, true);
                });
            RefreshSearch.Subscribe(
                uploadViews =>
                {
                    CanLoadMore = uploadViews.Count == Take;
                    var results = MapToRecentCellViewModel(uploadViews);
                    SearchResults.ClearAddRange(results);
                    foreach (var searchResult in SearchResults)
                    {
                        searchResult.ShowCircleImage = searchResult.AssetType.ToLower().Contains("artist") ||
                                                       searchResult.AssetType.ToLower().Contains("curator");
                        searchResult.ShowImage = !searchResult.ShowCircleImage;
                    }
                    // This leaves Page at 2, so a following Search continues after the refreshed
                    // page.
                    Page++;
                });
            RefreshSearch.IsExecuting.ToProperty(this, x => x.IsPullToRefresh, out _isLoadingPullToRefresh);
        }

        /// <summary>
        /// Builds one cell per upload, in the same order. Description is the upload time in local
        /// time, and Stats reads like 3 days ago | 5 note(s), taken from the item's own creation
        /// time and its comment count. No Stream is set, so both image strings become sources, and
        /// a null FindImage result leaves that source empty.
        /// </summary>
        static List<RecentCellViewModel> MapToRecentCellViewModel(List<RecentUploadView> uploadViews)
        {
            return uploadViews.Select(x =>
            {
                var type = x.DrawerItem.Type;
                var description = x.CreatedAt.ToLocalTime().ToString("yyyy-MM-dd HH:mm");
                var coverImage = x.DrawerItem.Images.FindImage(x.DrawerItem.Id, 320, 240);
                var fullSizeImage = x.DrawerItem.Images.FindImage(x.DrawerItem.Id);
                var createdAtText = string.Format("{0} | {1} note(s)", x.DrawerItem.CreatedAt.Humanize(), x.TotalComments);
                return new RecentCellViewModel()
                {
                    Id = x.DrawerItem.Id,
                    AssetType = type,
                    Description = description,
                    Image = coverImage,
                    Stats = createdAtText,
                    FullImage = fullSizeImage
                };
            }).ToList();
        }

        public ReactiveCommand<Unit, List<RecentUploadView>> Search { get; protected set; }
        public ReactiveCommand<Unit, List<RecentUploadView>> RefreshSearch { get; protected set; }

        public int Page
        {
            get { return _page; }
            set { this.RaiseAndSetIfChanged(ref _page, value); }
        }

        public int Take
        {
            get { return _take; }
            set { this.RaiseAndSetIfChanged(ref _take, value); }
        }

        public bool IsLoading { get { return _isLoading.Value; } }
        public bool IsPullToRefresh { get { return _isLoadingPullToRefresh.Value; } }
        /// <summary>
        /// This raises no change notification, so bound views only see a new value when they read
        /// it again.
        /// </summary>
        public bool CanLoadMore { get; set; }

        public RecentCellViewModel RecentSelected
        {
            get { return _recentSelected; }
            set { this.RaiseAndSetIfChanged(ref _recentSelected, value); }
        }
    }
}
