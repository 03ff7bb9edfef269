/*
 * Request body for a comment. It holds the author's username, id and photo, the message text, and
 * a Date whose DateTime kind is not fixed here.
 */
using System;

namespace ZenleTia.To.Models.Request
{
    public class CommentReq
    {
        public string Username { get; set; }
        public string UserId { get; set; }
        public string Photo { get; set; }
        public DateTime Date { get; set; }
        public string Message { get; set; }
    }
}
