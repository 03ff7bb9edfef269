using System.Threading.Tasks;
using Refit;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Services.RestServices;
using ZenleTia.To.Models.Response;

namespace ZenleTia.Mobile.Services
{
    public class ImageService : BaseService
    {
        static ImageService _instance;

        readonly IImageService _imageService;

        ImageService()
            : base(ZenleTiaKeys.ImageSegment)
        {
            _imageService = RestService.For<IImageService>(Client);
        }

        public static ImageService Instance
        {
            get { return _instance ?? (_instance = new ImageService()); }
        }

        /// <summary>
        /// Asks the server each time, as a video's thumbnail changes once it is processed; null
        /// when the call fails.
        /// </summary>
        public Task<ThumbnailView> GetImageThumbnail(string id, int width, int height, bool forceRefresh)
        {
            return ManagedCall(BuildKey(nameof(GetImageThumbnail), id, width, height), () => _imageService.GetImageThumbnail(id, width, height));
        }
    }
}
