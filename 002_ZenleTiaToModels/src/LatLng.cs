/*
 * Holds two doubles, Lat and Lng; InstitutionView carries one as its Latlng property.
 */
#region using...


#endregion

namespace ZenleTia.To.Models
{
    public class LatLng
    {
        public double Lat { get; set; }
        public double Lng { get; set; }
    }
}
