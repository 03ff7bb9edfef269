/*
 * Derives from TailoredItemView and adds only an empty public constructor.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class TailoredNewsView : TailoredItemView
    {
        #region Constructors

        public TailoredNewsView()
        {
        }

        #endregion
    }
}
