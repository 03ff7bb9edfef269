// The API server stand-in: the product's server cannot be had, so this small replacement answers
// the routes that the app calls, written from the app's own calls. It keeps its data in memory
// and the uploaded files in a folder. Everything is under /v1.0; item ids are decimal integers;
// an item's Images are the URLs the app looks for ("{id}.png", "{id}_320x240.png",
// "{id}_768x1024.png"); a video has none until it is processed, a few seconds after its upload.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using ZenleTia.To.Models.Request;
using ZenleTia.To.Models.Response;

namespace ServerStandIn
{
    /// <summary>
    /// Build maps every route onto one WebApplication whose handlers share local state: users keyed
    /// by lowercased email or by provider:id, bearer tokens, owner-tagged drawers and items, one id
    /// counter for all three, and one lock that guards them. Logging in with an unseen email signs
    /// that user up with the given password, while a known email gets a token only when the
    /// password matches. Routes other than login and file download find the caller through the
    /// Bearer header, answer 401 when it names no known token, and see only drawers and items whose
    /// owner id is the caller's. An upload into one of the caller's drawers is written to the files
    /// folder as its id plus extension and may carry a JSON comment. Process then fills its Images,
    /// at once, or for a video after VideoProcessing on a background continuation that takes the
    /// lock; until then the thumbnail route gives processing.gif. A file download finds the item
    /// from the leading digits of the requested name.
    /// </summary>
    public static class Server
    {
        /// <summary>
        /// How long a video takes to be processed after its upload.
        /// </summary>
        public static TimeSpan VideoProcessing { get; set; } = TimeSpan.FromSeconds(3);

        class User
        {
            public UserIdentityView Identity;
            public string Password;
        }

        class Item
        {
            public DrawerItemView View;
            public DrawerView Drawer;
            public string OwnerId;
            public string File;
            public List<CommentView> Comments = new List<CommentView>();
        }

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var app = builder.Build();
            var files = Directory.CreateDirectory(app.Configuration["files"] ?? Path.Combine(Path.GetTempPath(), "server-files-" + Guid.NewGuid())).FullName;
            var gate = new object();
            var users = new Dictionary<string, User>();
            var tokens = new Dictionary<string, User>();
            var drawers = new List<(string OwnerId, DrawerView View)>();
            var items = new List<Item>();
            var nextId = 0;
            string NewId() { lock (gate) return (++nextId).ToString(); }

            string Token(User user)
            {
                var token = Guid.NewGuid().ToString("N");
                lock (gate) tokens[token] = user;
                return token;
            }

            User SignUp(string key, string email, string name, string password)
            {
                var id = NewId();
                var user = new User
                {
                    Password = password,
                    Identity = new UserIdentityView { Id = id, UserName = email, Email = email, Impersonate = new ImpersonateView { Id = id, Name = name, Images = new List<string>() } }
                };
                users[key] = user;
                return user;
            }

            User Caller(HttpContext context)
            {
                var header = context.Request.Headers.Authorization.ToString();
                lock (gate)
                    return header.StartsWith("Bearer ") && tokens.TryGetValue(header.Substring(7), out var user) ? user : null;
            }

            string FilesUrl(HttpContext context)
            {
                return $"{context.Request.Scheme}://{context.Request.Host}/v1.0/files/";
            }

            RecentUploadView Recent(Item item)
            {
                return new RecentUploadView { DrawerItem = item.View, DrawerView = item.Drawer, CreatedAt = item.View.CreatedAt, TotalComments = item.Comments.Count };
            }

            CommentView Comment(CommentReq comment)
            {
                return new CommentView { Username = comment.Username, Photo = comment.Photo, Date = comment.Date, Message = comment.Message };
            }

            void Process(Item item, string url)
            {
                var extension = item.View.Type.StartsWith("video") ? ".png" : Path.GetExtension(item.File);
                item.View.Images = new[] { "", "_320x240", "_768x1024" }.Select(size => $"{url}{item.View.Id}{size}{extension}").ToList();
                item.View.Processed = true;
            }

            var api = app.MapGroup("/v1.0");

            api.MapPost("/auth/login", (LoginReq login) =>
            {
                lock (gate)
                {
                    var key = login.Email?.Trim().ToLowerInvariant();
                    if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(login.Password))
                        return new TokenResponse();
                    var user = users.TryGetValue(key, out var known) ? known : SignUp(key, login.Email.Trim(), key.Split('@')[0], login.Password);
                    return new TokenResponse { Token = user.Password == login.Password ? Token(user) : null };
                }
            });

            api.MapPost("/auth/login/{provider}", (string provider, UserInformation information) =>
            {
                lock (gate)
                {
                    var key = $"{provider}:{information.Id}";
                    var user = users.TryGetValue(key, out var known) ? known : SignUp(key, information.Email, information.Name, null);
                    return new TokenResponse { Token = Token(user) };
                }
            });

            api.MapGet("/users/current", (HttpContext context) =>
            {
                var user = Caller(context);
                return user == null ? Results.Unauthorized() : Results.Json(user.Identity);
            });

            IResult Drawers(HttpContext context, Func<IEnumerable<DrawerView>, IEnumerable<DrawerView>> select)
            {
                var user = Caller(context);
                if (user == null)
                    return Results.Unauthorized();
                lock (gate)
                    return Results.Json(select(drawers.Where(d => d.OwnerId == user.Identity.Id).Select(d => d.View)).ToList());
            }

            api.MapGet("/drawers/my/search/{term?}", (HttpContext context, string term) =>
                Drawers(context, all => all.Where(d => string.IsNullOrEmpty(term) || d.Name.Contains(term, StringComparison.OrdinalIgnoreCase))));

            api.MapGet("/drawers/my/{skip:int}/{take:int}", (HttpContext context, int skip, int take) =>
                Drawers(context, all => all.Skip(skip).Take(take)));

            api.MapPost("/drawers", (HttpContext context, DrawerReq request) =>
            {
                var user = Caller(context);
                if (user == null)
                    return Results.Unauthorized();
                var drawer = new DrawerView { Id = NewId(), Name = request.Name };
                lock (gate)
                    drawers.Add((user.Identity.Id, drawer));
                return Results.Json(drawer);
            });

            api.MapPost("/drawers/{drawerId}/upload-file", async (HttpContext context, string drawerId) =>
            {
                var user = Caller(context);
                if (user == null)
                    return Results.Unauthorized();
                DrawerView drawer;
                lock (gate)
                    drawer = drawers.FirstOrDefault(d => d.OwnerId == user.Identity.Id && d.View.Id == drawerId).View;
                if (drawer == null)
                    return Results.NotFound();

                var form = await context.Request.ReadFormAsync();
                var upload = form.Files.First();
                var id = NewId();
                var contentType = (string)form["contentType"] ?? upload.ContentType;
                var extension = Path.GetExtension((string)form["fileName"] ?? upload.FileName);
                var item = new Item
                {
                    Drawer = drawer,
                    OwnerId = user.Identity.Id,
                    File = Path.Combine(files, id + extension),
                    View = new DrawerItemView { Id = id, Name = form["fileName"], Type = contentType, CreatedAt = DateTime.UtcNow, ModifiedAt = DateTime.UtcNow, Images = new List<string>(), Processed = false, OriginalUrl = FilesUrl(context) + id }
                };
                using (var file = File.Create(item.File))
                    await upload.CopyToAsync(file);

                var comment = (string)form["comment"];
                if (!string.IsNullOrEmpty(comment))
                {
                    item.Comments.Add(Comment(JsonSerializer.Deserialize<CommentReq>(comment)));
                }

                var url = FilesUrl(context);
                if (contentType.StartsWith("video"))
                    _ = Task.Delay(VideoProcessing).ContinueWith(_ => { lock (gate) Process(item, url); });
                else
                    Process(item, url);

                lock (gate)
                    items.Add(item);
                return Results.Json(item.View);
            });

            IResult Items(HttpContext context, Func<IEnumerable<Item>, object> select)
            {
                var user = Caller(context);
                if (user == null)
                    return Results.Unauthorized();
                lock (gate)
                    return Results.Json(select(items.Where(i => i.OwnerId == user.Identity.Id)));
            }

            api.MapGet("/drawers/recent-camera-uploads/{page:int}/{take:int}", (HttpContext context, int page, int take) =>
                Items(context, mine => mine.OrderByDescending(i => int.Parse(i.View.Id)).Skip((page - 1) * take).Take(take).Select(Recent).ToList()));

            api.MapGet("/drawers/item/{itemId}/comments", (HttpContext context, string itemId) =>
                Items(context, mine => mine.Where(i => i.View.Id == itemId).SelectMany(i => i.Comments).ToList()));

            api.MapPost("/drawers/{drawerId}/item/{itemId}/add-comment", (HttpContext context, string drawerId, string itemId, CommentReq comment) =>
                Items(context, mine =>
                {
                    var item = mine.Single(i => i.View.Id == itemId && i.Drawer.Id == drawerId);
                    item.Comments.Add(Comment(comment));
                    return item.View;
                }));

            api.MapGet("/images/{id}/thumbnail/{width:int}/{height:int}", (HttpContext context, string id, int width, int height) =>
                Items(context, mine =>
                {
                    var item = mine.Single(i => i.View.Id == id);
                    var url = FilesUrl(context);
                    return new ThumbnailView { Url = item.View.Processed ? item.View.Images.FirstOrDefault(i => i.Contains($"_{width}x{height}")) ?? item.View.Images[0] : url + "processing.gif" };
                }));

            // An uploaded file, whatever size its name asks for: the stand-in does not resize.
            api.MapGet("/files/{name}", (string name) =>
            {
                var id = new string(name.TakeWhile(char.IsDigit).ToArray());
                Item item;
                lock (gate)
                    item = items.FirstOrDefault(i => i.View.Id == id);
                return item == null ? Results.NotFound() : Results.File(item.File, item.View.Type);
            });

            return app;
        }
    }
}
