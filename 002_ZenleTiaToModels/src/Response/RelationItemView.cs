namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// One side of a relation between two items; nothing in this library reads its fields.
    /// </summary>
    public class RelationItemView
    {
    }
}
