/*
 * Notification payload for an expo deletion, with a Guid transaction id, the expo view, and
 * untyped impersonation and drawer values.
 */
using System;
using ZenleTia.To.Models.Response;

namespace ZenleTia.To.Models.Notifications
{
    public class ExpoDeletedNotification : BaseNotification
    {
        public Guid TransactionId { get; set; }
        public ExpoView Expo { get; set; }
        public object Impersonate { get; set; }
        public object Drawer { get; set; }
    }
}
