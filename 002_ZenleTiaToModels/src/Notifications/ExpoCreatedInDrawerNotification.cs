/*
 * Notification payload for an expo created in a drawer, with a Guid transaction id. Drawer and
 * Impersonate are typed as object, and a DrawerCreated flag travels alongside them.
 */
using System;
using ZenleTia.To.Models.Response;

namespace ZenleTia.To.Models.Notifications
{
    public class ExpoCreatedInDrawerNotification : BaseNotification
    {
        public Guid TransactionId { get; set; }
        public ExpoView Expo { get; set; }
        public object Impersonate { get; set; }
        public object Drawer { get; set; }
        public bool DrawerCreated { get; set; }
    }
}
