/*
 * Notification payload carrying the deleted drawer, an untyped impersonation value and a flag
 * saying whether the owner is notified.
 */
using ZenleTia.To.Models.Response;

namespace ZenleTia.To.Models.Notifications
{
    public class DrawerDeletedNotification : BaseNotification
    {
        public DrawerView Drawer { get; set; }
        public object Impersonate { get; set; }
        public bool NotifyOwner { get; set; }
    }
}
