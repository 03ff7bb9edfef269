/*
 * Declares ExpoUpdateReq as a class with no members, carrying no data.
 */
#region using...


#endregion

namespace ZenleTia.To.Models
{
    public class ExpoUpdateReq
    {
    }
}
