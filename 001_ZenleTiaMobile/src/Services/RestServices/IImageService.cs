/*
 * Refit interface that fetches the thumbnail of an image at a given width and height, relative to
 * the client's base address.
 */
using System.Threading.Tasks;
using Refit;
using ZenleTia.To.Models.Response;

namespace ZenleTia.Mobile.Services.RestServices
{
    [Headers("User-Agent-: ZenleTiaApp", "Accept: application/json")]
    public interface IImageService
    {
        [Get("/{id}/thumbnail/{width}/{height}")]
        Task<ThumbnailView> GetImageThumbnail(string id, int width, int height);
    }
}
