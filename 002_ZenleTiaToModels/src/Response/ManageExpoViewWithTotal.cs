/*
 * Pairs a list of ExpoView with a Total count stored apart from the list.
 */
#region using...

using System.Collections.Generic;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class ManageExpoViewWithTotal
    {
        public List<ExpoView> Expos { get; set; }

        public int Total { get; set; }
    }
}
