/*
 * Refit interfaces for the drawer endpoints: IDrawerService carries the JSON queries and posts,
 * and IDrawerUploadFileService carries the multipart file upload. Refit builds the implementations
 * from the attributes and fills each route placeholder from the parameter of the same name.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ZenleTia.To.Models.Request;
using ZenleTia.To.Models.Response;
using Refit;
using System;

namespace ZenleTia.Mobile.Services.RestServices
{
    [Headers("User-Agent-: ZenleTiaApp", "Accept: application/json", "Content-Type: application/json")]
    public interface IDrawerService
    {
        /// <summary>
        /// Skip and take go into the path, and the observable yields the deserialized list.
        /// </summary>
        [Get("/my/{skip}/{take}")]
        IObservable<List<DrawerView>> GetDrawersAsync(int skip, int take);

        [Get("/my/search/{term}")]
        IObservable<List<DrawerView>> GetDrawersByTermAsync(string term);

        [Post("/{drawerId}/item/{drawerItemId}/add-comment")]
        Task PostCommentToDrawerItem(string drawerId, string drawerItemId, [Body] CommentReq commentReq);

        [Get("/recent-camera-uploads/{skip}/{take}")]
        IObservable<List<RecentUploadView>> GetRecentUploads(int skip, int take);

        [Get("/item/{itemId}/comments")]
        IObservable<List<CommentView>> GetItemComments(string itemId);

        [Post("/")]
        Task<DrawerView> CreateDrawerAsync([Body] DrawerReq drawerRequest);
    }

    /// <summary>
    /// No JSON Content-Type here, since a multipart body sets its own.
    /// </summary>
    [Headers("User-Agent-: ZenleTiaApp", "Accept: application/json")]
    public interface IDrawerUploadFileService
    {
        /// <summary>
        /// Apart from drawerId, which goes into the route, the string parameters and the stream are
        /// sent as multipart parts.
        /// </summary>
        [Post("/{drawerId}/upload-file")]
        [Multipart]
        Task<DrawerItemView> UploadPhoto(string drawerId, string fileName, string contentType, string uploadFromCamera, string comment, [AttachmentName("camera-upload-{0}.png")] Stream file);
    }
}
