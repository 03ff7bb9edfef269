/*
 * Collects a text note for a pending upload, shows a preview of the file, and hands the upload off
 * by message. The constructor copies the upload task's stream and path, then builds both commands.
 * Done builds a comment from the impersonated user's identity, attaches it to the upload task,
 * caches the task, and sends the upload message with the serialized comment and the stream. Cancel
 * sends the same message with an empty comment and no stream. IsDone and IsCancelled mirror the
 * last result of each command.
 */
using System;
using ZenleTia.Mobile.Helpers;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using ReactiveUI;
using System.Reactive;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;

namespace ZenleTia.Mobile.ViewModels
{
	public class AddNoteViewModel :ReactiveObject
	{
        private string _noteText;        
        private UploadTaskView _uploadTaskView;
        private string _filePath;
        private Stream _stream;
        private ImageSource _image;

        private ObservableAsPropertyHelper<bool> _isCancelled;
        private ObservableAsPropertyHelper<bool> _isDone;

        public AddNoteViewModel(UploadTaskView uploadTaskView)
        {
            _uploadTaskView = uploadTaskView;
            // Stream is set before FilePath because the FilePath setter loads a file preview only
            // while Stream is null, so a stream-backed task keeps its stream preview and no file
            // is loaded.
            Stream = uploadTaskView.Stream;
            FilePath = uploadTaskView.FilePath;
            SetupDoneCommand();
            SetupCancelCommand();
        }

        public void SetupDoneCommand()
        {
            Done = ReactiveCommand.CreateFromTask(async _ =>
            {
                // A photo value starting with http (https included) is used as is. Any other value
                // is a key matched against the user's images, so a key abc picks the first image
                // containing abc_64x64, or null if none does. A null photo falls back to a fixed
                // default address.
                var tempImageUrl = Services.AccountService.Instance.UserIdentity.Impersonate.ProfilePhoto;
                if(tempImageUrl != null)
                {
                    if (!tempImageUrl.StartsWith("http"))
                        tempImageUrl = Services.AccountService.Instance.UserIdentity.Impersonate.Images.FirstOrDefault(x => x.Contains($"{tempImageUrl}_64x64"));
                }
                else
                    tempImageUrl =  "http://cdn.example/profile_default.png";

                var comment = new To.Models.Request.CommentReq
                {
                    Message = NoteText,
                    Date = DateTime.UtcNow,
                    UserId = Services.AccountService.Instance.UserIdentity.Impersonate.Id,
                    Username = Services.AccountService.Instance.UserIdentity.Impersonate.Name,
                    Photo = tempImageUrl
                };
                _uploadTaskView.Comment = comment;
                // The task is cached with its comment under R plus its id, for example R42 for id
                // 42, and the cache write is awaited before the message goes out.
                await Services.CacheService.InsertObject($"R{_uploadTaskView.Id}", _uploadTaskView);
                MessagingCenter.Send(new ZenleTiaMessagesKey.UploadFileTo()
                {
                    ContentType = _uploadTaskView.ContentType,
                    DrawerId = _uploadTaskView.DrawerId,
                    FileName = _uploadTaskView.Name,
                    UploadTaskId = _uploadTaskView.Id,
                    Comment = JsonConvert.SerializeObject(comment),
                    FilePath = _uploadTaskView.FilePath,
                    Stream = _uploadTaskView.Stream
                }, ZenleTiaMessagesKey.UploadFileKey);
                return true;
            });

            // Done always returns true, so IsDone starts false and turns true after the first
            // successful run.
            Done.ToProperty(this, vm => vm.IsDone, out _isDone).ThrownExceptions.Subscribe(ex =>
            {
            });

            Done.ThrownExceptions.Subscribe(ex =>
            {
            });
        }

        public void SetupCancelCommand()
        {
            Cancel = ReactiveCommand.CreateFromTask(_ =>
            {
                // Unlike Done, this message sets no Stream and carries an empty comment, and
                // nothing is cached.
                MessagingCenter.Send(new ZenleTiaMessagesKey.UploadFileTo()
                {
                    ContentType = _uploadTaskView.ContentType,
                    DrawerId = _uploadTaskView.DrawerId,
                    FileName = _uploadTaskView.Name,
                    UploadTaskId = _uploadTaskView.Id,
                    Comment = string.Empty,
                    FilePath = _uploadTaskView.FilePath
                }, ZenleTiaMessagesKey.UploadFileKey);
                return Task.FromResult(true);
            });

            Cancel.ToProperty(this, vm => vm.IsCancelled, out _isCancelled).ThrownExceptions.Subscribe(ex =>
            {
            });

            Cancel.ThrownExceptions.Subscribe(ex =>
            {
            });
        }

        public ReactiveCommand<Unit, Boolean> Done { get; protected set; }
        public ReactiveCommand<Unit, Boolean> Cancel { get; protected set; }

        public string FilePath
        {
            get { return _filePath; }
            set
            {
                this.RaiseAndSetIfChanged(ref _filePath, value);
                if (Stream == null)
                    Image = ImageSource.FromFile(_filePath);
            }
        }

        public Stream Stream
        {
            get { return _stream; }
            set
            {
                this.RaiseAndSetIfChanged(ref _stream, value);
                // FromStream calls the factory each time the image loads. The factory copies
                // _stream into a fresh MemoryStream and rewinds both, so every load and the later
                // upload message read the original from the start. This needs _stream to allow
                // setting Position.
                if (Stream != null)
                    Image = ImageSource.FromStream(() =>
                                                        {
                                                            MemoryStream s = new MemoryStream();
                                                           _stream.CopyTo(s);
                                                            _stream.Position = 0;
                                                            s.Position = 0;
                                                            return s;
                                                        });
            }
        }

        public ImageSource Image
        {
            get { return _image; }
            set { this.RaiseAndSetIfChanged(ref _image, value); }
        }
        public bool IsCancelled { get { return _isCancelled.Value; } }
        public bool IsDone { get { return _isDone.Value; } }
        public string NoteText
        {
            get { return _noteText; }
            set { this.RaiseAndSetIfChanged(ref _noteText, value); }
        }
    }
}
