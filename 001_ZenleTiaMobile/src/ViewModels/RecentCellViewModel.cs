/*
 * Holds the bindable state of one recent-upload cell; every settable property except Id raises
 * change notifications through ReactiveUI. The Image and FullImage strings are turned into
 * ImageSource values: a URI source when the text starts with http, a file source otherwise. Once a
 * Stream is set, both sources are built from an in-memory copy of its bytes instead, and the
 * string setters stop converting. Equality and hashing rest on Id alone.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using ZenleTia.To.Models.Request;

namespace ZenleTia.Mobile.ViewModels
{
    public class RecentCellViewModel : ReactiveObject
    {
        string _description;
        string _stats;
        string _assetType;
        string _image;
        Xamarin.Forms.ImageSource _imageSource;
        string _fullImage;
        Xamarin.Forms.ImageSource _fullImageSource;
        /// <summary>
        /// While this is non-null, the Image and FullImage setters store their text but create no
        /// source, so the stream's picture stays in place.
        /// </summary>
        System.IO.Stream _stream;
        /// <summary>
        /// Byte copy of the last stream set; the source factories read it when the image loads.
        /// </summary>
        byte[] _tempByteArray;

        bool _showCircleImage;
        bool _showImage;
        bool _isVideo;
        string _originalUrl;
        string _videoUrl;
        CommentReq _comment;
        List<FFImageLoading.Work.ITransformation> _transformations;
        string _drawerName;

        /// <summary>
        /// Gives a new cell an empty transformation list rather than null.
        /// </summary>
        public RecentCellViewModel()
        {
            Transformations = new List<FFImageLoading.Work.ITransformation>();
        }

        /// <summary>
        /// This raises no change notification, and it is the only value that Equals and GetHashCode
        /// compare.
        /// </summary>
        public string Id { get; set; }

        public string Description
        {
            get { return _description; }
            set
            {
                this.RaiseAndSetIfChanged(ref _description, value);
            }
        }
        public string Stats
        {
            get { return _stats; }
            set
            {
                this.RaiseAndSetIfChanged(ref _stats, value);
            }
        }

        public string AssetType
        {
            get { return _assetType; }
            set
            {
                this.RaiseAndSetIfChanged(ref _assetType, value);
            }
        }
        /// <summary>
        /// The text is stored and notified first, then converted: a value starting with http
        /// becomes a URI source and anything else a file source. An http value must be an absolute
        /// URI, otherwise the Uri constructor throws.
        /// </summary>
        public string Image
        {
            get { return _image; }
            set
            {
                this.RaiseAndSetIfChanged(ref _image, value);
                // Null leaves the current ImageSource untouched.
                if (_image == null || _stream != null)
                    return;

                if (_image.StartsWith("http"))
                {
                    ImageSource = Xamarin.Forms.ImageSource.FromUri(new Uri(_image));
                }
                else
                {
                    ImageSource = Xamarin.Forms.ImageSource.FromFile(_image);
                }
            }
        }
        public Xamarin.Forms.ImageSource ImageSource
        {
            get { return _imageSource; }
            set
            {
                this.RaiseAndSetIfChanged(ref _imageSource, value);
            }
        }
        /// <summary>
        /// Same conversion as Image, but it feeds FullImageSource.
        /// </summary>
        public string FullImage
        {
            get { return _fullImage; }
            set
            {
                this.RaiseAndSetIfChanged(ref _fullImage, value);
                if (_fullImage == null || _stream != null)
                    return;

                if (_fullImage.StartsWith("http"))
                {
                    FullImageSource = Xamarin.Forms.ImageSource.FromUri(new Uri(_fullImage));
                }
                else
                {
                    FullImageSource = Xamarin.Forms.ImageSource.FromFile(_fullImage);
                }
            }
        }
        public Xamarin.Forms.ImageSource FullImageSource
        {
            get { return _fullImageSource; }
            set
            {
                this.RaiseAndSetIfChanged(ref _fullImageSource, value);
            }
        }

        /// <summary>
        /// Setting this reads the stream to its end, so the stream must be readable and seekable;
        /// both image sources then switch to the copied bytes.
        /// </summary>
        public System.IO.Stream Stream
        {
            get { return _stream; }
            set
            {
                this.RaiseAndSetIfChanged(ref _stream, value);
                // Assigning null leaves the previous sources in place.
                if (Stream != null)
                {
                    // The bytes are read from each stream set, so a later stream shows its own.
                    using (var ms = new System.IO.MemoryStream())
                    {
                        _stream.CopyTo(ms);
                        _tempByteArray = ms.ToArray();
                        // Rewinding lets other holders of the same stream read it again from the
                        // start.
                        _stream.Position = 0;
                    }
                    // Each call of the factory wraps the buffer in a new MemoryStream, so the
                    // loader can consume one and still load the image again.
                    ImageSource = Xamarin.Forms.ImageSource.FromStream(() => new System.IO.MemoryStream(_tempByteArray));
                    FullImageSource = Xamarin.Forms.ImageSource.FromStream(() => new System.IO.MemoryStream(_tempByteArray));
                }
            }
        }

        public bool ShowCircleImage
        {
            get { return _showCircleImage; }
            set
            {
                this.RaiseAndSetIfChanged(ref _showCircleImage, value);
            }
        }

        /// <summary>
        /// RecentViewModel sets this to the opposite of ShowCircleImage.
        /// </summary>
        public bool ShowImage
        {
            get { return _showImage; }
            set
            {
                this.RaiseAndSetIfChanged(ref _showImage, value);
            }
        }

        public bool IsVideo
        {
            get { return _isVideo; }
            set
            {
                this.RaiseAndSetIfChanged(ref _isVideo, value);
            }
        }

        public string OriginalUrl
        {
            get { return _originalUrl; }
            set
            {
                this.RaiseAndSetIfChanged(ref _originalUrl, value);
            }
        }

        public string VideoUrl
        {
            get { return _videoUrl; }
            set
            {
                this.RaiseAndSetIfChanged(ref _videoUrl, value);
            }
        }

        public CommentReq Comment
        {
            get { return _comment; }
            set
            {
                this.RaiseAndSetIfChanged(ref _comment, value);
            }
        }

        /// <summary>
        /// Replacing the list raises a notification; adding to or removing from the current list
        /// does not.
        /// </summary>
        public List<FFImageLoading.Work.ITransformation> Transformations
        {
            get { return _transformations; }
            set
            {
                this.RaiseAndSetIfChanged(ref _transformations, value);
            }
        }

        public string DrawerName
        {
            get { return _drawerName; }
            set
            {
                this.RaiseAndSetIfChanged(ref _drawerName, value);
            }
        }

        /// <summary>
        /// Null or any other type is unequal, and two cells whose Ids are both null compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var cellViewModel = obj as RecentCellViewModel;
            if (cellViewModel == null)
                return false;
            return Id == cellViewModel.Id;
        }

        /// <summary>
        /// Typed overload that does the same Id comparison without the cast.
        /// </summary>
        public bool Equals(RecentCellViewModel p)
        {
            if (p == null)
            {
                return false;
            }
            return Id == p.Id;
        }

        /// <summary>
        /// Id is settable, so changing it while the cell sits in a hash-based collection would
        /// leave the cell under the wrong hash.
        /// </summary>
        public override int GetHashCode()
        {
            // Any Id hashes, a local upload's GUID or a null one too, as Equals compares Ids.
            return Id == null ? 0 : Id.GetHashCode();
        }
    }
}
