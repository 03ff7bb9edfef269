/*
 * Carries a shared card's ids, title, recipients, sharer, URL, modification time and an owner
 * flag.
 */
#region using...

using System;
using System.Collections.Generic;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class SharedCardView
    {
        #region Public Properties

        public string Id { get; set; }

        public string DocumentId { get; set; }

        public string Title { get; set; }

        public string ItemId { get; set; }

        /// <summary>
        /// Starts as an empty list through its initializer, so recipients can be added without a
        /// null check.
        /// </summary>
        public List<IndividualCardsNoZenleTiaUsersView> SharedWith { get; set; } = new List<IndividualCardsNoZenleTiaUsersView>();

        public string SharedBy { get; set; }

        public string CardUrl { get; set; }

        public DateTime ModifiedAt { get; set; }

        public bool IndividualIsOwner { get; set; }

        #endregion
    }
}
