/*
 * Names the app's message keys as string constants and pairs each with a nested payload class
 * whose name matches the key, such as UploadFileKey with UploadFileTo and VideoTranscodedKey with
 * VideoTranscoded.
 */
using ZenleTia.To;
using ZenleTia.To.Models.Request;
using ZenleTia.To.Models.Response;

namespace ZenleTia.Mobile.Helpers
{
    public class ZenleTiaMessagesKey
    {
        public const string UploadFileKey = "UploadFile";
        public const string FileUploadedKey = "FileUploaded";
        public const string NoteAddedKey = "NoteAdded";
        public const string NoteCancelledKey = "NoteCancelled";
        public const string UserIdentityUpdatedKey = "UserIdentityUpdated";
        public const string UpdateUserIdentityKey = "UpdateUserIdentity";
        public const string RefreshRecentListKey = "RefreshRecentList";
        public const string VideoTranscodedKey = "VideoTranscoded";

        /// <summary>
        /// Unlike the keys above, this is a static field, not a const, so it is read at runtime and
        /// can be reassigned.
        /// </summary>
        public static string TempUploadTaskViewKey = "TempUploadTaskView";

        public class UploadFileTo
        {
            public string DrawerId { get; set; }
            public string ContentType { get; set; }
            public string FileName { get; set; }
            public string UploadTaskId { get; set; }
            /// <summary>
            /// Comment and FilePath have internal setters, so only code in this assembly can fill
            /// them, while the other properties are public.
            /// </summary>
            public string Comment { get; internal set; }
            public string FilePath { get; internal set; }

            public System.IO.Stream Stream { get; set; }
        }

        public class FileUploadedTo
        {
            public string UploadTaskId { get; set; }
            public string DrawerItemId { get; set; }
        }

        public class NoteAddedTo
        {
            public CommentReq Comment { get; internal set; }
            public string UploadTaskId { get; internal set; }
        }

        public class NoteCancelledTo
        {
            public CommentReq Comment { get; internal set; }
            public string UploadTaskId { get; internal set; }
        }

        /// <summary>
        /// These payloads carry no data; the message key and type alone signal the event.
        /// </summary>
        public class UserIdentityUpdatedTo
        {
            
        }

        public class UpdateUserIdentityTo
        {

        }

        public class RefreshRecentList
        {

        }

        public class VideoTranscoded
        {
            public DrawerItemView DrawerItem { get; set; }
        }

        public class TempUploadTaskView
        {
            public UploadTaskView UploadTaskView { get; set; }
        }
    }
}
