// Stands in for the Xam.Plugin.Media package, which no registry here serves: the phone's camera
// and gallery. Taking a photo or a video writes a new placeholder picture or video at
// Directory/Name in the phone's storage (the folder that PHONE_STORAGE names), and into the
// gallery (the folder Gallery there) when SaveToAlbum is set; picking returns the newest picture
// or video of the gallery, or null when there is none, as when the user cancels.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
        Full
    }

    public enum VideoQuality
    {
        Low,
        Medium,
        High
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public bool SaveToAlbum { get; set; }
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; } = 100;
    }

    public class StoreVideoOptions : StoreCameraMediaOptions
    {
        public VideoQuality Quality { get; set; } = VideoQuality.High;
    }

    public class MediaFile : IDisposable
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }

        public void Dispose()
        {
        }
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static Media Current { get; } = new Media();
    }

    public class Media
    {
        /// <summary>
        /// A 1x1 PNG picture, and the header of an MP4 video: what the stand-in camera captures.
        /// </summary>
        static readonly byte[] Picture = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
        static readonly byte[] Video = Convert.FromBase64String("AAAAGGZ0eXBtcDQyAAAAAG1wNDJpc29t");
        static readonly string[] PictureTypes = { ".png", ".jpg", ".jpeg" };
        static readonly string[] VideoTypes = { ".mp4", ".mov" };

        static readonly string Storage = Path.GetFullPath(Environment.GetEnvironmentVariable("PHONE_STORAGE") ?? "phone-storage");

        public static string GalleryFolder
        {
            get { return Path.Combine(Storage, "Gallery"); }
        }

        public bool IsCameraAvailable { get { return true; } }
        public bool IsTakePhotoSupported { get { return true; } }
        public bool IsTakeVideoSupported { get { return true; } }
        public bool IsPickPhotoSupported { get { return true; } }
        public bool IsPickVideoSupported { get { return true; } }

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            return Task.FromResult(Capture(options, Picture));
        }

        public Task<MediaFile> TakeVideoAsync(StoreVideoOptions options)
        {
            return Task.FromResult(Capture(options, Video));
        }

        public Task<MediaFile> PickPhotoAsync()
        {
            return Task.FromResult(Newest(PictureTypes));
        }

        public Task<MediaFile> PickVideoAsync()
        {
            return Task.FromResult(Newest(VideoTypes));
        }

        static MediaFile Capture(StoreCameraMediaOptions options, byte[] content)
        {
            var path = Path.Combine(Storage, options.Directory ?? string.Empty, options.Name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, content);
            if (options.SaveToAlbum)
            {
                Directory.CreateDirectory(GalleryFolder);
                File.WriteAllBytes(Path.Combine(GalleryFolder, options.Name), content);
            }
            return new MediaFile(path);
        }

        static MediaFile Newest(string[] types)
        {
            if (!Directory.Exists(GalleryFolder))
                return null;
            var newest = new DirectoryInfo(GalleryFolder).GetFiles()
                .Where(file => types.Contains(file.Extension.ToLowerInvariant()))
                .OrderByDescending(file => file.LastWriteTimeUtc)
                .FirstOrDefault();
            return newest == null ? null : new MediaFile(newest.FullName);
        }
    }
}
