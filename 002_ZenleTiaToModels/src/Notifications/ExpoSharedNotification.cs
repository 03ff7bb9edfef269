/*
 * Notification payload for sharing an expo. It carries the expo, a single drawer view, an
 * individual and a Guid transaction id, plus a separate list of drawer id strings that has no
 * default and may be null.
 */
using System;
using System.Collections.Generic;
using ZenleTia.To.Models.Response;

namespace ZenleTia.To.Models.Notifications
{
    public class ExpoSharedNotification: BaseNotification
    {
        public Guid TransactionId { get; set; }
        public ExpoView Expo { get; set; }
        public List<string> DrawersIds { get; set; }
        public DrawerView Drawer { get; set; }
        public IndividualView Individual { get; set; }
    }
}
