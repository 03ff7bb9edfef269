/*
 * Request body that assigns a venue to an expo for the span from FromDate to ToDate, both plain
 * DateTime values.
 */
using System;

namespace ZenleTia.To.Models.Request
{
    public class AddVenueToExpoReq
    {
        public VenueReq VenueReq { get; set; }

        public string ExpoId { get; set; }

        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }
    }
}
