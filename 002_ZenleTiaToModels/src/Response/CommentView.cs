using System;

namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// One comment on a drawer item, with its author's name and photo.
    /// </summary>
    public class CommentView
    {
        public string Username { get; set; }
        public string Photo { get; set; }
        public DateTime Date { get; set; }
        public string Message { get; set; }
    }
}
