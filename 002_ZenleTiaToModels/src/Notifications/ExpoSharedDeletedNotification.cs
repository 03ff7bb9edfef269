/*
 * Notification payload whose expo and impersonation values are both untyped objects.
 */
namespace ZenleTia.To.Models.Notifications
{
    public class ExpoSharedDeletedNotification : BaseNotification
    {
        public object Expo { get; set; }
        public object Impersonate { get; set; }
    }
}
