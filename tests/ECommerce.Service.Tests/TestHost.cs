using ECommerce.Core.Entities;
using ECommerce.Data.Context;
using ECommerce.Service.Extensions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SkiaSharp;
using System.Security.Claims;

namespace ECommerce.Service.Tests
{
    /// <summary>
    /// Does the web host's part for a test: a web root and a SQLite database in a temp folder, the
    /// service layer through LoadServiceLayerExtension, and a signed-in user on the request.
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        public const string Email = "admin@test.local";

        private readonly string _root;
        private readonly WebApplication _app;
        private readonly IServiceScope _scope;
        private readonly DefaultHttpContext _httpContext = new()
        {
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Email, Email) }, "test"))
        };

        public TestHost(Dictionary<string, string?>? settings = null)
        {
            _root = Directory.CreateTempSubdirectory("ecommerce-tests").FullName;
            WebRoot = Directory.CreateDirectory(Path.Combine(_root, "wwwroot")).FullName;
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { WebRootPath = WebRoot, ContentRootPath = _root });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Configuration["ConnectionStrings:DefaultConnection"] = $"Data Source={Path.Combine(_root, "test.db")}";
            if (settings != null)
                builder.Configuration.AddInMemoryCollection(settings);
            builder.Services.LoadServiceLayerExtension(builder.Configuration);
            _app = builder.Build();
            _scope = _app.Services.CreateScope();
            _scope.ServiceProvider.GetRequiredService<AppDbContext>().Database.EnsureCreated();
        }

        public string WebRoot { get; }

        /// <summary>
        /// Resolves a service inside the signed-in request, as a controller of the site gets it.
        /// </summary>
        public T Get<T>() where T : notnull
        {
            _scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = _httpContext;
            return _scope.ServiceProvider.GetRequiredService<T>();
        }

        /// <summary>
        /// The stored picture at images/&lt;path&gt; under the web root, and its size.
        /// </summary>
        public (string Path, int Width, int Height) StoredImage(string path)
        {
            var full = System.IO.Path.Combine(WebRoot, "images", path);
            using var codec = SKCodec.Create(full);
            return (full, codec.Info.Width, codec.Info.Height);
        }

        /// <summary>
        /// The row is still stored, flagged deleted by the signed-in user.
        /// </summary>
        public void AssertSoftDeleted<T>(Guid id) where T : EntityBase
        {
            var row = Get<AppDbContext>().Set<T>().AsNoTracking().Single(x => x.Id == id);
            Assert.True(row.IsDeleted);
            Assert.Equal(Email, row.DeletedBy);
        }

        public static IFormFile Photo(string fileName = "photo.png")
        {
            using var bitmap = new SKBitmap(40, 30);
            bitmap.Erase(SKColors.SteelBlue);
            using var data = SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Png, 100);
            var stream = new MemoryStream(data.ToArray());
            return new FormFile(stream, 0, stream.Length, "Photo", fileName) { Headers = new HeaderDictionary(), ContentType = "image/png" };
        }

        public void Dispose()
        {
            _scope.Dispose();
            ((IDisposable)_app).Dispose();
            SqliteConnection.ClearAllPools();
            Directory.Delete(_root, true);
        }
    }
}
