/*
 * Carries one chat message with its sender's name, id and image, and its date.
 */
#region using...

using System;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class ChatMessageView
    {
        public string Message { get; set; }
        public string Username { get; set; }
        public string UserId { get; set; }
        public string ImageUrl { get; set; }
        public DateTime Date { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// Type defaults to "message" until a caller sets another value.
        /// </summary>
        public ChatMessageView()
        {
            Type = "message";
        }
    }
}
