/*
 * Carries one drawer item's identity, type, timestamps, pin state, descriptive and URL fields,
 * image references and an optional NoteView.
 */
#region using...

using System;
using System.Collections.Generic;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class DrawerItemView
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsPinned { get; set; }
        public string RelationId { get; set; }
        /// <summary>
        /// No constructor sets this list, so it is null until a caller assigns it.
        /// </summary>
        public List <string> Images { get; set; }
        public string Site { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public string SiteUrl { get; set; }
        public string Metatype { get; set; }
        public bool Processed { get; set; }
        public NoteView Note { get; set; }
        public string FullTextIndex { get; set; }
        public string OriginalUrl { get; set; }
        public string InternalName { get; set; }
        public string ImageId { get; set; }
        public string VideoUrl { get; set; }

        /// <summary>
        /// Processed starts true, so an item counts as processed unless a caller sets it to false;
        /// Note also stays null until set.
        /// </summary>
        public DrawerItemView ()
        {
            Processed = true;
        }
    }
}
