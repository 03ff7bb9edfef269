/*
 * Notification payload for an item removed from a drawer. It carries the item, its drawer, an
 * individual, a note view and a flag for notifying the owner.
 */
using ZenleTia.To.Models.Response;

namespace ZenleTia.To.Models.Notifications
{
    public class DrawerItemDeletedFromDrawerNotification : BaseNotification
    {
        public DrawerItemView DrawerItem { get; set; }
        public DrawerView Drawer { get; set; }
        public IndividualView Individual { get; set; }
        public bool NotifyOwner { get; set; }
        public NoteView Note { get; set; }
    }
}
