/*
 * Notification payload that pairs a drawer view with an individual and an expo view, tagged with a
 * Guid transaction id.
 */
using System;
using ZenleTia.To.Models.Response;

namespace ZenleTia.To.Models.Notifications
{
    public class DrawerPrimeSharedNotification : BaseNotification
    {
        public Guid TransactionId { get; set; }
        public DrawerView Drawer { get; set; }
        public IndividualView Individual { get; set; }
        public ExpoView Expo { get; set; }
    }
}
