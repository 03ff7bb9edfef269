/*
 * Holds one pending upload: the target drawer and item, the file as a path or an open stream with
 * its name and content type, an optional note comment, and flags for upload and note progress.
 */
using System;
using System.IO;
using ZenleTia.To.Models.Request;

namespace ZenleTia.Mobile.Helpers
{
    public class UploadTaskView
    {
        public UploadTaskView()
        {
            // Set in UTC when the object is made; the setter allows it to be changed later.
            CreatedAt = DateTime.UtcNow;
        }

        public string Id { get; set; }
        public string DrawerId { get; set; }
        public string DrawerItemId { get; set; }
        public bool AddNote { get; set; }
        public bool NoteAdded { get; set; }
        public CommentReq Comment { get; set; }
        public bool Uploaded { get; set; }
        public string ContentType { get; set; }
        public string Name { get; set; }
        public string FilePath { get; set; }
        public DateTime CreatedAt { get; set; }
        public Stream Stream { get; set; }
        public string DrawerName { get; set; }
    }
}
