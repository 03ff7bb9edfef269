/*
 * Request model for a drawer with an id, a name, prime and deleted flags, and a list of property
 * strings that has no default and may be null.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Request
{
    public class DrawerReq
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsPrime { get; set; }
        public bool IsDeleted { get; set; }
        public List<string> Properties { get; set; }
    }
}
