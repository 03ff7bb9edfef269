/*
 * Backs a list of recent uploads. It fetches pages of uploads, maps them into RecentCellViewModel
 * cells and fills in missing thumbnails. It also drives camera and gallery commands that hand the
 * chosen file to one shared ChooseDrawerPage. The constructor subscribes to three MessagingCenter
 * messages: one runs RefreshSearch, one re-fetches thumbnails for a transcoded video, and one puts
 * a local upload at the top of Recents. Init must run before any command is used, because it
 * creates the commands and then runs Search; Page and Take hold the paging state that Search and
 * RefreshSearch share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive;
using Humanizer;
using ReactiveUI;
using ZenleTia.Mobile.Services;
using ZenleTia.Mobile.Helpers;
using Xamarin.Forms;
using ZenleTia.To.Models.Response;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Plugin.Media;
using ZenleTia.Mobile.Pages;
using Plugin.Media.Abstractions;
using System.IO;
using System.Threading.Tasks;

namespace ZenleTia.Mobile.ViewModels
{
	public class OneForAllViewModel : ReactiveObject
	{
		public ObservableCollection<RecentCellViewModel> Recents { get; set; } = new ObservableCollection<RecentCellViewModel>();
		/// <summary>
		/// Makes sure the Setup* calls, and the subscriptions they make, happen only on the first
		/// Init; later calls only reset paging, clear the list and rerun Search.
		/// </summary>
		private bool _isInitialized = false;
		/// <summary>
		/// Page size: a fetch that returns exactly this many items sets CanLoadMore.
		/// </summary>
		private const int TAKE_DEFAULT = 24;

		private ICommand _selectItemRecent;

		private int _page;
		private int _take;

		private ObservableAsPropertyHelper<bool> _isLoading;
		private ObservableAsPropertyHelper<bool> _isLoadingPullToRefresh;

		private RecentCellViewModel _recentSelected;
		/// <summary>
		/// All four capture and pick commands reuse this single page and call Init on it again
		/// before each push.
		/// </summary>
		private ChooseDrawerPage _chooseDrawerPage = new ChooseDrawerPage ();

		public OneForAllViewModel()
		{
			// RefreshSearch exists only after Init has run; the error callback here drops the
			// exception, and the error dialog comes from RefreshSearch.ThrownExceptions.
			MessagingCenter.Subscribe<ZenleTiaMessagesKey.RefreshRecentList> (this, ZenleTiaMessagesKey.RefreshRecentListKey, (obj) => 
			{
				RefreshSearch.Execute().Subscribe(_ => { }, ex => { });
			});

			// Passing force as true asks for both thumbnail sizes again, even when Image and
			// FullImage are already set; ids that are not in Recents are ignored.
			MessagingCenter.Subscribe<ZenleTiaMessagesKey.VideoTranscoded> (this, ZenleTiaMessagesKey.VideoTranscodedKey, async (obj) => 
			{
				var first = Recents.FirstOrDefault(x => x.Id == obj.DrawerItem.Id);
				if (first != null)
					await FixThumbnail (first, true);
			});

			// Shows an upload at the top of the list as soon as this message arrives, built from
			// local data only.
			MessagingCenter.Subscribe<ZenleTiaMessagesKey.TempUploadTaskView> (this, ZenleTiaMessagesKey.TempUploadTaskViewKey, (item) => 
			{
				string thumbnail = string.Empty;
				// ContentType is a MIME type, so for example "video/mp4" marks the item as a
				// video.
				var isVideo = item.UploadTaskView.ContentType.Contains ("video");

				var filePath = item.UploadTaskView.FilePath;
				if (isVideo)
				{
					// Without a stream the thumbnail is made from the file on disk; with a stream
					// the service also returns, through filePath, the path that later becomes
					// VideoUrl.
					if (item.UploadTaskView.Stream == null)
						thumbnail = DependencyService.Get<IGenerateThumbnailService> ().GetVideoThumbnail (filePath);
					else
						thumbnail = DependencyService.Get<IGenerateThumbnailService> ().GetVideoThumbnail (item.UploadTaskView.Stream, item.UploadTaskView.FilePath, out filePath);
				}

				// For a video, Image and FullImage both use the generated thumbnail and the stream
				// is dropped; for an image, the file path is the image and the stream is kept.
				// Stats starts at 0 notes.
				Recents.Insert(0, new RecentCellViewModel() {
					AssetType = item.UploadTaskView.ContentType,
					Stream = isVideo ? null : item.UploadTaskView.Stream,
					Description = item.UploadTaskView.CreatedAt.ToLocalTime().ToString("yyyy-MM-dd HH:mm"),
					Image = isVideo ? thumbnail : item.UploadTaskView.FilePath,
					Stats = $"{item.UploadTaskView.CreatedAt.Humanize(true)} | 0 note(s)",
					FullImage = isVideo ? thumbnail : item.UploadTaskView.FilePath,
					Id = item.UploadTaskView.Id,
					Comment = item.UploadTaskView.Comment,
					IsVideo = isVideo,
					VideoUrl = filePath,
					DrawerName = item.UploadTaskView.DrawerName
				});
			});
		}

		public void Init()
		{
			// Resets to page 1 with 24 items before the list is cleared and Search runs.
			Page = 1;
			Take = TAKE_DEFAULT;

			Recents.Clear();

			if (!_isInitialized)
			{
				SetupSearchCommand();
				SetupRefreshSearchCommand ();
				SetupTakePhotoCommand ();
				SetupTakeVideoCommand ();
				SetupPickGalleryCommand ();
				SetupPickVideoGalleryCommand ();

				_isInitialized = true;
			}

			// Search.ThrownExceptions reports failures, so the error callback here drops them.
			Search.Execute().Subscribe(_ => { }, ex => { });
		}

		void SetupPickGalleryCommand ()
		{
			// Observable.Return(true) keeps the command always executable; when picking is not
			// supported, or the picker returns null on cancel, the command ends without
			// navigating.
			PickGallery = ReactiveCommand.CreateFromTask (async arg => {

				if (CrossMedia.Current.IsPickPhotoSupported)
				{
					MediaFile photoMedia = await CrossMedia.Current.PickPhotoAsync();
					if (photoMedia == null)
						return;

					var path = photoMedia.Path;
					// The stream is taken before the MediaFile is disposed and goes to
					// ChooseDrawerPage, together with the path and a MIME type derived from the
					// path.
					var stream = photoMedia.GetStream ();
					photoMedia.Dispose ();

					_chooseDrawerPage.Init (path, MimeHelper.GetMimeType(path), stream, false);
					await App.CurrentAsMasterDetailPage.Detail.Navigation.PushAsync (_chooseDrawerPage);
				}
			}, Observable.Return(true));

			PickGallery.ThrownExceptions.Subscribe (ex => {
			});
		}

		void SetupPickVideoGalleryCommand ()
		{
			PickVideoGallery = ReactiveCommand.CreateFromTask (async arg => {

				if (CrossMedia.Current.IsPickVideoSupported)
				{
					MediaFile photoMedia = await CrossMedia.Current.PickVideoAsync();
					if (photoMedia == null)
						return;

					var path = photoMedia.Path;
					var stream = photoMedia.GetStream ();
					photoMedia.Dispose ();

					// The same flow as the photo picker, except that the last argument, true,
					// marks the content as video.
					_chooseDrawerPage.Init (path, MimeHelper.GetMimeType(path), stream, true);
					await App.CurrentAsMasterDetailPage.Detail.Navigation.PushAsync (_chooseDrawerPage);
				}
			}, Observable.Return(true));

			PickVideoGallery.ThrownExceptions.Subscribe (ex => {
			});
		}

		void SetupTakeVideoCommand ()
		{
			TakeVideo = ReactiveCommand.CreateFromTask(async arg =>
			{
				// On Android the command waits 100 ms before initializing the media plugin, and
				// again after capture before navigating.
				if (Device.OS == TargetPlatform.Android)
					await Task.Delay (100);

				await CrossMedia.Current.Initialize ();
				if (CrossMedia.Current.IsCameraAvailable && CrossMedia.Current.IsTakeVideoSupported)
				{
					// UTC ticks give each capture its own name, so a capture at tick
					// 637000000000000000 is saved as 637000000000000000.mp4.
					var ticks = DateTime.UtcNow.Ticks;
					var filename = $"{ticks}.mp4";
			
					var media = await CrossMedia.Current.TakeVideoAsync (new StoreVideoOptions {
						Directory = App.StorageFolder,
						Name = filename,
						SaveToAlbum = true,
						CompressionQuality = 92,
						Quality = VideoQuality.Medium,
						PhotoSize = PhotoSize.Large
					});

					if (media == null)
						return;

					var path = media.Path;
					media.Dispose ();

					if (Device.OS == TargetPlatform.Android)
						await Task.Delay (100);

					// Only the path is passed and the stream is null, because the media object has
					// been disposed and the file is read from disk.
					_chooseDrawerPage.Init (path, MimeHelper.GetMimeType(path), null, true);
					await App.CurrentAsMasterDetailPage.Detail.Navigation.PushAsync (_chooseDrawerPage);
				}
			}, Observable.Return(true));

			TakeVideo.ThrownExceptions.Subscribe (ex => {
			});
		}

		void SetupTakePhotoCommand ()
		{
			TakePhoto = ReactiveCommand.CreateFromTask(async arg =>
			{
				if (Device.OS == TargetPlatform.Android)
					await Task.Delay (100);

				await CrossMedia.Current.Initialize ();
				if (CrossMedia.Current.IsCameraAvailable && CrossMedia.Current.IsTakePhotoSupported)
				{
					var ticks = DateTime.UtcNow.Ticks;
					var filename = $"{ticks}.png";

					var media = await CrossMedia.Current.TakePhotoAsync (new StoreCameraMediaOptions {
						Directory = App.StorageFolder,
						Name = filename,
						SaveToAlbum = true,
						PhotoSize = PhotoSize.Large,
						CompressionQuality = 92
					});

					if (media == null)
						return;

					var path = media.Path;
					media.Dispose ();

					if (Device.OS == TargetPlatform.Android)
						await Task.Delay (100);

					// The MIME type is fixed to image/png, matching the .png name chosen above.
					_chooseDrawerPage.Init (path, "image/png", null, false);
					await App.CurrentAsMasterDetailPage.Detail.Navigation.PushAsync (_chooseDrawerPage);
				}
			}, Observable.Return(true));

			TakePhoto.ThrownExceptions.Subscribe (ex => {
			});
		}

		void SetupSearchCommand()
		{
			Search = ReactiveCommand.CreateFromTask(async _ =>
			{
				// This fetch passes false as the third argument, where RefreshSearch passes true.
				var uploadViews = await DrawerService.Instance.GetRecentUploads(Page, Take, false);

				var items = MapToRecentCellViewModel (uploadViews);
				await FixThumbnails (items);

				return items;
			});

			Search.Subscribe((uploadViews) =>
			{
				// A full page, such as 24 items when Take is 24, means more may follow; a short
				// page, such as 10 items, sets CanLoadMore to false.
				CanLoadMore = uploadViews.Count == Take;

				// Removes existing cells whose Id matches one in the fetched page, so the same
				// upload is not listed twice.
				Recents.RemoveAll(x => uploadViews.Any(y => x.Id == y.Id));
				Recents.Concat(uploadViews);

				// Page moves forward after each successful fetch, so the next Search asks for the
				// next page.
				Page ++;
			});

			// IsLoading follows IsExecuting and raises change notifications for the view.
			Search.IsExecuting.ToProperty(this, x => x.IsLoading, out _isLoading).ThrownExceptions.Subscribe(ex =>
			{
			});

			Search.ThrownExceptions.Subscribe(ex =>
			{				
				// Any failure in the command, including mapping and thumbnail errors, shows this
				// dialog.
				UserDialogHelper.ShowError("Potential Network Connectivity Error");
			});
		}

		void SetupRefreshSearchCommand()
		{
			RefreshSearch = ReactiveCommand.CreateFromTask(async _ =>
			{				
				// Paging is reset inside the command, so a refresh always fetches page 1 of 24,
				// however far Search has paged.
				Page = 1;
				Take = TAKE_DEFAULT;
				var uploadViews = await DrawerService.Instance.GetRecentUploads(Page, Take, true);

				var items = MapToRecentCellViewModel (uploadViews);
				await FixThumbnails (items);

				foreach (var item in items)
				{
					// Asset types that contain "artist" or "curator", in any letter case, get a
					// circular image and every other cell gets the plain image; only a refresh
					// sets these two flags.
					item.ShowCircleImage = item.AssetType.ToLower().Contains("artist") ||
					                          item.AssetType.ToLower().Contains("curator");
					item.ShowImage = !item.ShowCircleImage;
				}

				return items;
			}, Observable.Return(true));

			RefreshSearch.Subscribe(recentCellViewModel =>
			{
				// Uses the same full-page rule as Search, comparing against the Take that was
				// reset to 24.
				CanLoadMore = recentCellViewModel.Count == Take;

				Recents.RemoveAll(x => recentCellViewModel.Any(y => x.Id == y.Id));
				Recents.Concat(recentCellViewModel);

				// A refresh reloads only the first page, so paging goes on from page 2.
				Page = 2;
			});

			// Drives the pull-to-refresh indicator separately from IsLoading.
			RefreshSearch.IsExecuting.ToProperty(this, x => x.IsLoadingPullToRefresh, out _isLoadingPullToRefresh).ThrownExceptions.Subscribe(ex =>
			{
			});

			RefreshSearch.ThrownExceptions.Subscribe(ex =>
			{				
				UserDialogHelper.ShowError("Potential Network Connectivity Error");
			});
		}

		/// <summary>
		/// Only items that lack either image size are fixed, and they are fixed one at a time in
		/// sequence.
		/// </summary>
		static async Task FixThumbnails(List<RecentCellViewModel> results)
		{
			var fixes = results.Where(x => string.IsNullOrEmpty (x.Image) || string.IsNullOrEmpty (x.FullImage));
			foreach (var item in fixes)
				await FixThumbnail (item);
		}

		/// <summary>
		/// Each size is requested only while its field is empty, unless force is set; a null result
		/// leaves the field as it was. A URL that contains processing.gif is replaced by the local
		/// loading.png.
		/// </summary>
		static async Task FixThumbnail(RecentCellViewModel item, bool force = false)
		{
			if (string.IsNullOrEmpty (item.Image) || force) 
			{
				// 320x240 is the list thumbnail, the same size that mapping looks up for Image.
				var imageUrl = await ImageService.Instance.GetImageThumbnail (item.Id, 320, 240, false);
				if (imageUrl != null)
				{
					if (imageUrl.Url.Contains ("processing.gif"))
						item.Image = "loading.png";
					else 
						item.Image = imageUrl.Url;
				}
			}

			if (string.IsNullOrEmpty (item.FullImage) || force) 
			{
				// 768x1024 is the full-size image, the same size that mapping looks up for
				// FullImage.
				var imageUrl = await ImageService.Instance.GetImageThumbnail (item.Id, 768, 1024, false);
				if (imageUrl != null)
				{
					if (imageUrl.Url.Contains ("processing.gif"))
						item.FullImage = "loading.png";
					else
					{
						item.FullImage = imageUrl.Url;
					}
				}
			}
		}

		/// <summary>
		/// Description uses the upload's CreatedAt, while Stats humanizes the drawer item's
		/// CreatedAt; cells whose image lookups come back empty are filled in later by
		/// FixThumbnails.
		/// </summary>
		static List<RecentCellViewModel> MapToRecentCellViewModel(List<RecentUploadView> uploadViews)
		{
			return uploadViews.Select (x => 
			{
				var assetType = x.DrawerItem.Type;
				var description = x.CreatedAt.ToLocalTime().ToString("yyyy-MM-dd HH:mm");
				var image = StaticHelpers.FindImage(x.DrawerItem.Images, x.DrawerItem.Id, 320, 240);
				var fullImage = StaticHelpers.FindImage(x.DrawerItem.Images, x.DrawerItem.Id, 768, 1024);
				var stats = $"{x.DrawerItem.CreatedAt.Humanize(true)} | {x.TotalComments} note(s)";
				var drawerName = x.DrawerView.Name;

				var obj = new RecentCellViewModel() {
					Id = x.DrawerItem.Id,
					AssetType = assetType,
					Description = description,
					Image = image,
					Stats = stats,
					FullImage = fullImage,
					IsVideo = assetType.Contains("video"),
					OriginalUrl = x.DrawerItem.OriginalUrl,
					DrawerName = drawerName
				};

				// The video URL is OriginalUrl with ".mp4" appended, so ".../abc" becomes
				// ".../abc.mp4".
				if (obj.IsVideo)
					obj.VideoUrl = $"{obj.OriginalUrl}.mp4";

				return obj;
			}).ToList ();
		}

		public ICommand SelectItemRecent {
			get {
				// The command is created on first access and cached for later calls.
				return _selectItemRecent ?? (_selectItemRecent = new Command(async () => {
					await DoSelectItemRecent ();
				}));
			}
		}

		async Task DoSelectItemRecent ()
		{
			// Rotates the list so the selected cell comes first and the rest follow in order,
			// wrapping around: with A, B, C, D and C selected, the carousel gets C, D, A, B.
			var index = Recents.Select ((z, i) => new { Index = i, Model = z }).FirstOrDefault(y => y.Model.Id == RecentSelected.Id);
			var after = Recents.Select ((z, i) => new { Index = i, Model = z }).Where(y => y.Index >= index.Index);
			var before = Recents.Select ((z, i) => new { Index = i, Model = z }).Where(y => y.Index < index.Index);
			var rearranged = after.Concat(before);

			var items = rearranged.Select(y => y.Model).ToList();

			await App.CurrentAsMasterDetailPage.Detail.Navigation.PushAsync(new CarouselItemsPage(items, RecentSelected));
		}

		public ReactiveCommand<Unit, List<RecentCellViewModel>> Search { get; protected set; }
		public ReactiveCommand<Unit, List<RecentCellViewModel>> RefreshSearch { get; protected set; }
		public ReactiveCommand<Unit, Unit> TakePhoto { get; protected set; }
		public ReactiveCommand<Unit, Unit> TakeVideo { get; protected set; }
		public ReactiveCommand<Unit, Unit> PickGallery { get; protected set; }
		public ReactiveCommand<Unit, Unit> PickVideoGallery { get; protected set; }

		public int Page {
			get { return _page; }
			set { this.RaiseAndSetIfChanged(ref _page, value); }
		}

		public int Take {
			get { return _take; }
			set { this.RaiseAndSetIfChanged(ref _take, value); }
		}

		/// <summary>
		/// Readable only after Init, because _isLoading is assigned when the Search command is set
		/// up.
		/// </summary>
		public bool IsLoading { 
			get { return _isLoading.Value; }
		}

		public bool IsLoadingPullToRefresh { 
			get { return _isLoadingPullToRefresh.Value; }
		}

		/// <summary>
		/// A plain property: changing it raises no change notification.
		/// </summary>
		public bool CanLoadMore { get; set; }

		public RecentCellViewModel RecentSelected {
			get { return _recentSelected; }
			set { this.RaiseAndSetIfChanged(ref _recentSelected, value); }
		}
	}
}
