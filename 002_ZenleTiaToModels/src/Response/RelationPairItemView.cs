/*
 * Pairs two RelationItemView values as a From end and a To end.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class RelationPairItemView
    {
        public RelationItemView From { get; set; }

        public RelationItemView To { get; set; }
    }
}
