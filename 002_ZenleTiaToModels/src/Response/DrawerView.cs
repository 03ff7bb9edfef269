namespace ZenleTia.To.Models.Response
{
    /// <summary>
    /// A drawer, the collection that items are uploaded into.
    /// </summary>
    public class DrawerView
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
