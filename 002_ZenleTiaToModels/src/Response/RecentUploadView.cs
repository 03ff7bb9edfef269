/*
 * Pairs a drawer item with its drawer, a creation time and a comment count.
 */
#region using...

using System;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class RecentUploadView
    {
        public DrawerItemView DrawerItem { get; set; }
        public DrawerView DrawerView { get; set; }
        public DateTime CreatedAt { get; set; }
        public int TotalComments { get; set; }
    }
}
