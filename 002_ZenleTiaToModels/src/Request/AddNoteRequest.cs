/*
 * Request body holding a note's title and text, plus a flag for also adding the note as a drawer
 * item.
 */
namespace ZenleTia.To.Models.Request
{
    public class AddNoteRequest
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public bool AddNoteAsDrawerItem { get; set; }
    }
}
