/*
 * Notification payload for a shared drawer's deletion. It carries the drawer, the individual
 * involved, an untyped impersonation value, an owner-notification flag and a Guid transaction id.
 */
using System;
using ZenleTia.To.Models.Response;

namespace ZenleTia.To.Models.Notifications
{
    public class DrawerSharedDeletedNotification : BaseNotification
    {
        public Guid TransactionId { get; set; }
        public DrawerView Drawer { get; set; }
        public object Impersonate { get; set; }
        public bool NotifyOwner { get; set; }
        public IndividualView Individual { get; set; }
    }
}
