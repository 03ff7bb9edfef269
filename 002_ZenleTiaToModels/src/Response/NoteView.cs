/*
 * Carries a note's title, text, timestamps and an ExistsInAssets flag, with its creator and last
 * modifier held as full IndividualView objects.
 */
#region using...

using System;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class NoteView
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public bool ExistsInAssets { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime ModifiedAt { get; set; }
        public IndividualView CreatedBy { get; set; }
        public IndividualView ModifiedBy { get; set; }
    }
}
