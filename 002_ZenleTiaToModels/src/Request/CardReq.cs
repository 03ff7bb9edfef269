/*
 * Request body for a card with an id, a title and a list of property strings.
 */
using System.Collections.Generic;

namespace ZenleTia.To.Models.Request
{
    public class CardReq
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public List<string> Properties { get; set; }
    }
}
