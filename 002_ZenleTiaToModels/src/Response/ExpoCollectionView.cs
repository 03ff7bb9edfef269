/*
 * Wraps one slim ExpoDenormalized<ExpoView> as its only property.
 */
#region using...

using ZenleTia.Model.Denormalized;

#endregion

namespace ZenleTia.To.Models.Response
{
    public class ExpoCollectionView
    {
        public ExpoDenormalized <ExpoView> Expo { get; set; }
    }
}
