using System.Collections.Generic;
using System.IO;

namespace ZenleTia.Mobile.Helpers
{
    public static class MimeHelper
    {
        static readonly Dictionary<string, string> Types = new Dictionary<string, string>
        {
            { ".png", "image/png" },
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".gif", "image/gif" },
            { ".mp4", "video/mp4" },
            { ".mov", "video/quicktime" },
            { ".3gp", "video/3gpp" },
        };

        /// <summary>
        /// The MIME type of the path's extension, in any case; application/octet-stream for one it
        /// does not know.
        /// </summary>
        public static string GetMimeType(string path)
        {
            return Types.TryGetValue(Path.GetExtension(path ?? string.Empty).ToLowerInvariant(), out var type) ? type : "application/octet-stream";
        }
    }
}
