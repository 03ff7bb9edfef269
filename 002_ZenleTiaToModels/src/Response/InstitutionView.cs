/*
 * Carries an institution's identity, slug, registering flag, Kvpair lists of Urls and Phones,
 * address, email, Latlng and tags.
 */
#region using...

using System.Collections.Generic;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class InstitutionView
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Slug { get; set; }

        public bool IsRegistering { get; set; }

        /// <summary>
        /// No constructor is defined, so Urls, Phones, Tags and Latlng are null until set.
        /// </summary>
        public List <Kvpair> Urls { get; set; }

        public string Description { get; set; }

        public string Address { get; set; }

        public List <Kvpair> Phones { get; set; }

        public string Email { get; set; }

        public LatLng Latlng { get; set; }

        public List <string> Tags { get; set; }
    }
}
