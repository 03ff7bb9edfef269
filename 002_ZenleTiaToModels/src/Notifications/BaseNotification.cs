/*
 * Gives every notification a creation timestamp, which the constructor sets to the current UTC
 * time and which stays writable afterwards.
 */
using System;

namespace ZenleTia.To.Models.Notifications
{
    public abstract class BaseNotification
    {
        protected BaseNotification()
        {
            CreatedAt = DateTime.UtcNow;    
        }

        public DateTime CreatedAt { get; set; }
    }
}
