/*
 * Carries one news item with its metadata, read and pinned flags, source RssSubscriptionView,
 * drawers and short URL.
 */
#region using...

using System;
using System.Collections.Generic;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class NewView
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string CreatedBy { get; set; }
        public DateTime PublishedDate { get; set; }
        public string Link { get; set; }
        public string Image { get; set; }
        public string Description { get; set; }
        public string NewGuid { get; set; }
        public bool IsRead { get; set; }
        public bool IsPinned { get; set; }
        public RssSubscriptionView RssSubscription { get; set; }
        /// <summary>
        /// No constructor initializes this list, so it is null until a caller sets it.
        /// </summary>
        public List<DrawerView> Drawers { get; set; }
        public string ShortUrl { get; set; }
    }
}
