/*
 * Wraps one slim IndividualDenormalized<IndividualView> as its only property.
 */
#region using...

using ZenleTia.Model.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class ArtistCollectionView
    {
        public IndividualDenormalized <IndividualView> Individual { get; set; }
    }
}
