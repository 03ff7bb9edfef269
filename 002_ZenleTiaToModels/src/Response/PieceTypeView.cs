/*
 * Holds a piece type's id and name as strings, with no logic.
 */
#region using...


#endregion

namespace ZenleTia.To.Models.Response
{
    public class PieceTypeView
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
