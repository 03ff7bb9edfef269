/*
 * Request model for an expo. It carries an id, text fields, the owning drawer id, nullable
 * creation and modification times, an image list, a deleted flag and property strings. Two
 * read-only properties expose those times in local time.
 */
using System;
using System.Collections.Generic;

namespace ZenleTia.To.Models.Request
{
    public class ExpoReq
    {
        /// <summary>
        /// Images starts as an empty list so callers can add to it without a null check. Properties
        /// gets no default and stays null until it is set.
        /// </summary>
        public ExpoReq()
        {
            Images = new List<string>();
        }

        public string Id { get; set; }
        public string Title { get; set; }
        public string ShortDescription { get; set; }
        public string Description { get; set; }
        public string DrawerId { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? ModifiedAt { get; set; }
        /// <summary>
        /// Returns DateTime.MinValue when CreatedAt is unset, and otherwise converts it with
        /// ToLocalTime, which treats a value of Unspecified kind as UTC and leaves a Local value
        /// unchanged.
        /// </summary>
        public DateTime CreatedAtLocalTime { get {
                if (!CreatedAt.HasValue)
                    return DateTime.MinValue;
                else
                    return CreatedAt.Value.ToLocalTime();
            } }
        /// <summary>
        /// Applies the same rule to ModifiedAt: null gives DateTime.MinValue, and any other value
        /// comes back in the machine's local time zone.
        /// </summary>
        public DateTime ModifiedAtLocalTime { get {
                if (!ModifiedAt.HasValue)
                    return DateTime.MinValue;
                else
                    return ModifiedAt.Value.ToLocalTime();
            }
        }
        public List<string> Images { get; set; }
        public bool IsDeleted { get; set; }
        public List<string> Properties { get; set; }
    }
}
