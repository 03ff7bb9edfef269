/*
 * Request body for the first step of institution registration. It carries a slug, a description
 * and an address, phones and URLs as key-value lists, an email, coordinates, a city and a country,
 * all tied to the institution through the _Id string.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Request
{
    public class UpdateInstitutionRegisterFirstStepReq
    {

        public string _Id { get; set; }

        public string Slug { get; set; }

        public string Description { get; set; }

        public string Address { get; set; }

        public List<Kvpair> Phones { get; set; }

        public string Email { get; set; }

        public List<Kvpair> Urls { get; set; }

        public LatLng Latlng { get; set; }

        public string City { get; set; }

        public string Country { get; set; }
    }
}
