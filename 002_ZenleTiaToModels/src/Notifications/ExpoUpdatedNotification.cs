/*
 * Notification payload that pairs a Guid transaction id with an untyped result object.
 */
using System;

namespace ZenleTia.To.Models.Notifications
{
    public class ExpoUpdatedNotification : BaseNotification
    {
        public Guid TransactionId { get; set; }

        public object Result { get; set; }
    }
}
