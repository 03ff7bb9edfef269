/*
 * Contract for producing video thumbnails from a path, or from a stream with an out temp-file
 * path.
 */
using System.IO;

namespace ZenleTia.Mobile.Services
{
    public interface IGenerateThumbnailService
    {
        string GetVideoThumbnail(string path);
        string GetVideoThumbnail(Stream stream, string filePath, out string videoTempOutFile);
    }
}
