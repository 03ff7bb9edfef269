/*
 * Shows the recent items in a carousel and loads the comments of the selected one. The constructor
 * builds GetComments and runs it at once. Each result becomes CommentViewModel rows that refill
 * Comments, followed by the selected item's own comment when it has one. IsLoading tracks whether
 * a fetch is running, and a failed fetch shows a network error dialog.
 */
using System;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using ReactiveUI;
using System.Reactive;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZenleTia.Mobile.Services;
using Humanizer;
using ZenleTia.To.Models.Response;
using Xamarin.Forms;
using ZenleTia.Mobile.Helpers;
using System.Linq;
using Splat;

namespace ZenleTia.Mobile.ViewModels
{
	public class CarouselRecentViewModel : ReactiveObject
	{
       #region properties
        private ObservableAsPropertyHelper<bool> _isLoading;
       #endregion

        public CarouselRecentViewModel(IEnumerable<RecentCellViewModel> recentViewModels, RecentCellViewModel selected)
        {
            Recent = new ObservableCollection<RecentCellViewModel>(recentViewModels);
            Selected = selected;
            
            // The command must exist before the next line runs it.
            SetupGetCommentsCommand();
            // Subscribing starts the first fetch at once. The empty error callback keeps a failure
            // from surfacing here, and the ThrownExceptions handler below reports it.
            GetComments.Execute().Subscribe(_ => { }, ex => { });

        }

        public ObservableCollection<RecentCellViewModel> Recent { get; protected set; }
        public ReactiveCommand<Unit, List<CommentView>> GetComments { get; set; }
        public RecentCellViewModel Selected { get; set; }
        public bool IsLoading { get { return _isLoading.Value; } }
        public ObservableCollection<CommentViewModel> Comments { get; protected set; } = new ObservableCollection<CommentViewModel>();

        public void Init()
        {

        }

        void SetupGetCommentsCommand()
        {
            GetComments = ReactiveCommand.CreateFromObservable<Unit, List<CommentView>>(_ =>
            {
                return DrawerService.Instance.GetItemComments(Selected.Id, false);
                });

            // Runs for each fetch result and maps every comment to a row, with its date humanized
            // into relative text.
            GetComments.Subscribe(comments =>
            {
                var commentViewModel = comments.Select(x => new CommentViewModel()
                {
                    Date = x.Date.Humanize(),
                    Message = x.Message,
                    Photo = x.Photo,
                    Username = x.Username
                }).ToList();
                Comments.ClearAddRange(commentViewModel);
                // The selected item's own comment is added after the fetched rows, so it shows
                // last.
                if(Selected.Comment !=null)
                {
                    Comments.Add(new CommentViewModel()
                    {
                        Date = Selected.Comment.Date.Humanize(),
                        Message = Selected.Comment.Message,
                        Photo = Selected.Comment.Photo,
                        Username = Selected.Comment.Username
                    });
                }
            });

            // IsLoading starts false and is true only while a fetch is running.
            _isLoading = GetComments.IsExecuting.ToProperty(this, vm => vm.IsLoading);

            _isLoading.ThrownExceptions.Subscribe(ex =>
            {
            });

            GetComments.ThrownExceptions.Subscribe(ex =>
            {
                UserDialogHelper.ShowError("Potential Network Connectivity Error");
            });
        }
        /// <summary>
        /// One comment row. Setting Photo also sets PhotoSource, so the mapping code above only
        /// needs to assign Photo.
        /// </summary>
        public class CommentViewModel : ReactiveObject
        {
            public CommentViewModel()
            {

            }
            private string _username;

            public string Username
            {
                get { return _username; }
                set { this.RaiseAndSetIfChanged(ref _username, value); }
            }
            private string _date;

            public string Date
            {
                get { return _date; }
                set { this.RaiseAndSetIfChanged(ref _date, value); }
            }
            private ImageSource _photoSource;

            public ImageSource PhotoSource
            {
                get { return _photoSource; }
                set { this.RaiseAndSetIfChanged(ref _photoSource, value); }
            }
            private string _message;

            public string Message
            {
                get { return _message; }
                set { this.RaiseAndSetIfChanged(ref _message, value); }
            }
            private string _photo;

            public string Photo
            {
                get { return _photo; }
                set { 
                    this.RaiseAndSetIfChanged(ref _photo, value);
                    // A null or relative photo value gives no picture.
                    PhotoSource = Uri.TryCreate(_photo, UriKind.Absolute, out var uri) ? ImageSource.FromUri(uri) : null;
                }
            }
        }
    }
}
