/*
 * Minimal contract for flat piece fields: a document id, an id, a title, a thumbnail and an image
 * list.
 */
using System.Collections.Generic;

namespace ZenleTia.Model.Denormalized
{
    public interface IPieceDenormalized
    {
        string DocumentId { get; set; }
        string Id { get; set; }
        string Title { get; set; }
        string Thumbnail { get; set; }
        List<string> Images { get; set; }
    }
}
