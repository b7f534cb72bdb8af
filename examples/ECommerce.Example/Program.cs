// Does the web host's part: settings, the service layer, the schema and a signed-in user on the
// request, then uses the product services as the site's pages do and prints what comes back.
using ECommerce.Data.Context;
using ECommerce.Entity.DTOs.ProductCategories;
using ECommerce.Entity.DTOs.Products;
using ECommerce.Service.Extensions;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Security.Claims;

// Each run gets a fresh temporary folder, so the default database file and the web root start
// empty, and earlier runs leave nothing behind in the output.
var root = Directory.CreateTempSubdirectory("ecommerce-example").FullName;
var webRoot = Directory.CreateDirectory(Path.Combine(root, "wwwroot")).FullName;
// The web root points into the temporary folder, not into a project folder.
var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, WebRootPath = webRoot });
builder.Logging.SetMinimumLevel(LogLevel.Warning);
// A DefaultConnection given in settings or arguments takes precedence. Only when none is given
// does the example fall back to a database file in the temporary folder.
if (builder.Configuration.GetConnectionString("DefaultConnection") is null)
    builder.Configuration["ConnectionStrings:DefaultConnection"] = $"Data Source={Path.Combine(root, "ecommerce.db")}";
builder.Services.LoadServiceLayerExtension(builder.Configuration);
var app = builder.Build();

// All services below come from this one scope, so scoped registrations are shared between them.
using var scope = app.Services.CreateScope();
// EnsureCreated builds the tables from the model when the database does not yet exist; it does not
// apply migrations.
scope.ServiceProvider.GetRequiredService<AppDbContext>().Database.EnsureCreated();
// Gives the scope a current request whose user holds only an email claim. Outside a real request,
// the accessor's HttpContext would otherwise be null.
scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext
{
    User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Email, "admin@example.com") }, "example"))
};

var categoryService = scope.ServiceProvider.GetRequiredService<IProductCategoryService>();
var productService = scope.ServiceProvider.GetRequiredService<IProductService>();

// Data! assumes success. On a failed Response, Data is left at its default, so reading
// category.Title next would throw.
var category = (await categoryService.CreateAsync(new ProductCategoryAddDto { Lang = "en", Title = "Air Suspension", Rank = 1, CatId = 1 })).Data!;
Console.WriteLine($"Category: {category.Title} ({category.Id})");

await productService.CreateAsync(new ProductAddDto { ProductCategoryId = category.Id, Lang = "en", Title = "Air Spring Bellows", Rank = 1, Price = 200, DiscountRate = 15 });
await productService.CreateAsync(new ProductAddDto { ProductCategoryId = category.Id, Lang = "en", Title = "Air Spring Fitting Kit", Rank = 2, Price = 80 });

// Lists the category's products for "en". The DiscountPrice printed is whatever the service
// returns, since the add DTOs set none.
foreach (var product in (await productService.GetAllByCategoryIdAsync(category.Id, "en")).Data!)
    Console.WriteLine($"Product: {product.Title}, Price {product.Price}, DiscountRate {product.DiscountRate}, DiscountPrice {product.DiscountPrice}");

foreach (var product in (await productService.GetAllByBoxAsync("en")).Data!)
    Console.WriteLine($"Box product: {product.Title}, DiscountPrice {product.DiscountPrice}");

// found! assumes SearchAsync returns a result, and each hit's ProductCategory is then read without
// a null check.
var found = await productService.SearchAsync("Bellows");
Console.WriteLine($"Search \"Bellows\": {found!.TotalCount} found");
foreach (var product in found.Products)
    Console.WriteLine($"Found: {product.Title} in {product.ProductCategory.Title}");
