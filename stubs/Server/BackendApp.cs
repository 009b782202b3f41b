// A small working replacement of the company's PHP backend (ASP.NET Core minimal API on 127.0.0.1).
// Each endpoint group is a class implementing IEndpointGroup under Endpoints/; all are found by reflection.
using System.Reflection;
using Microsoft.AspNetCore.Http.Features;

namespace Backend
{
    public interface IEndpointGroup
    {
        void Map(WebApplication app, Store store);
    }

    public static class BackendApp
    {
        /// <summary>The real hosts' base paths, kept the same here.</summary>
        public const string SP = "/Webservices/SyncMobile4/services/";
        public const string SPs = "/pim/WebService/SyncRO/";
        public const string UP = "/Webservices/SyncMobile/upload/";

        /// <summary>Builds the server on the given URL (port 0 picks a free one) with a fresh copy of the seed data.</summary>
        public static WebApplication Build(string url, string dataFile = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(url);
            builder.Logging.ClearProviders();
            builder.Services.Configure<FormOptions>(o => { o.ValueLengthLimit = int.MaxValue; o.MultipartBodyLengthLimit = int.MaxValue; });
            var store = Store.Load(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            // Posted forms are read ahead, so handlers can read Request.Form without blocking.
            app.Use(async (ctx, next) =>
            {
                if (ctx.Request.HasFormContentType) await ctx.Request.ReadFormAsync();
                await next();
            });
            foreach (Type t in typeof(BackendApp).Assembly.GetTypes())
            {
                if (typeof(IEndpointGroup).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract)
                {
                    ((IEndpointGroup)Activator.CreateInstance(t)).Map(app, store);
                }
            }
            return app;
        }

        /// <summary>Serves a path for GET and POST; the handler runs under the store's lock and a failure still answers 200.</summary>
        public static void Serve(this WebApplication app, Store store, string path, Func<HttpContext, IResult> handler)
        {
            app.MapMethods(path, new[] { "GET", "POST" }, (HttpContext ctx) =>
            {
                try
                {
                    lock (store.Sync) return handler(ctx);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(path + ": " + ex);
                    return Http.Text("error");
                }
            });
        }

        /// <summary>The address the started server listens on, e.g. http://127.0.0.1:41234.</summary>
        public static string Address(WebApplication app)
        {
            return app.Urls.First().TrimEnd('/');
        }
    }
}
