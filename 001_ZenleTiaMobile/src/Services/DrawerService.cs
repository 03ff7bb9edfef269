/*
 * Two Refit clients, both built over the base class's Client under the drawer segment, are held by
 * a singleton that is created on first use. The three reads go through ManagedCall with a key
 * built from the method name and its arguments, and forceRefresh is passed straight through.
 * Creating a drawer and uploading a file call the REST client directly and skip ManagedCall.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Refit;
using ZenleTia.Mobile.Helpers;
using ZenleTia.Mobile.Services.RestServices;
using ZenleTia.To.Models.Request;
using ZenleTia.To.Models.Response;

namespace ZenleTia.Mobile.Services
{
    /// <summary>
    /// The user's drawers, their items and comments, and the uploads into them; reads go through
    /// the cache.
    /// </summary>
    public class DrawerService : BaseService
    {
        static DrawerService _instance;

        readonly IDrawerService _drawerService;
        readonly IDrawerUploadFileService _uploadFileService;

        DrawerService()
            : base(ZenleTiaKeys.DrawerSegment)
        {
            // Both clients use the same Client from the base class, so they share its address and
            // handler.
            _drawerService = RestService.For<IDrawerService>(Client);
            _uploadFileService = RestService.For<IDrawerUploadFileService>(Client);
        }

        public static DrawerService Instance
        {
            get { return _instance ?? (_instance = new DrawerService()); }
        }

        public IObservable<List<DrawerView>> GetDrawersByTermAsync(string term, bool forceRefresh = false)
        {
            // The term is part of the key given to ManagedCall, so searches for different terms
            // are kept under different keys.
            return ManagedCall(BuildKey(nameof(GetDrawersByTermAsync), term), () => _drawerService.GetDrawersByTermAsync(term), forceRefresh: forceRefresh);
        }

        public IObservable<List<RecentUploadView>> GetRecentUploads(int page, int take, bool forceRefresh)
        {
            return ManagedCall(BuildKey(nameof(GetRecentUploads), page, take), () => _drawerService.GetRecentUploads(page, take), forceRefresh: forceRefresh);
        }

        public IObservable<List<CommentView>> GetItemComments(string itemId, bool forceRefresh)
        {
            return ManagedCall(BuildKey(nameof(GetItemComments), itemId), () => _drawerService.GetItemComments(itemId), forceRefresh: forceRefresh);
        }

        public Task<DrawerView> CreateDrawerAsync(DrawerReq drawerRequest)
        {
            return _drawerService.CreateDrawerAsync(drawerRequest);
        }

        public Task<DrawerItemView> UploadFileAsync(string drawerId, string fileName, string contentType, string comment, Stream file)
        {
            // A null comment is sent as an empty string, and the fourth argument is always "1".
            return _uploadFileService.UploadPhoto(drawerId, fileName, contentType, "1", comment ?? string.Empty, file);
        }
    }
}
