/*
 * Covers the product service: how a discount rate and a discount price fill each other in, where
 * uploaded photos are stored and at what size, the language, category and home-page filters, and
 * the paged search. The static Setup helper creates a product category through the category
 * service on the same TestHost and returns it with the product service, so products can point at a
 * real category. Each test uses a fresh host, so counts and ranks start from an empty database.
 */
using ECommerce.Entity.DTOs.ProductCategories;
using ECommerce.Entity.DTOs.Products;
using ECommerce.Service.Services.Abtractions;

namespace ECommerce.Service.Tests
{
    public class ProductServiceTests
    {
        /// <summary>
        /// Calling Setup twice on one host adds a second category, and its title carries the
        /// language, as in "Körükler tr".
        /// </summary>
        private static async Task<(IProductService Service, ProductCategoryDto Category)> Setup(TestHost host, string lang = "tr", int catId = 1)
        {
            var category = (await host.Get<IProductCategoryService>().CreateAsync(new ProductCategoryAddDto { Lang = lang, Title = "Körükler " + lang, CatId = catId })).Data!;
            return (host.Get<IProductService>(), category);
        }

        [Fact]
        public async Task Discount_rate_or_price_gives_the_other_on_create_and_update()
        {
            using var host = new TestHost();
            var (service, category) = await Setup(host);

            var byRate = (await service.CreateAsync(new ProductAddDto { ProductCategoryId = category.Id, Lang = "tr", Title = "Oranlı", Price = 200, DiscountRate = 15, Photo = TestHost.Photo() })).Data!;
            var byPrice = (await service.CreateAsync(new ProductAddDto { ProductCategoryId = category.Id, Lang = "tr", Title = "Fiyatlı", Price = 200, DiscountPrice = 170 })).Data!;
            var plain = (await service.CreateAsync(new ProductAddDto { ProductCategoryId = category.Id, Lang = "tr", Title = "İndirimsiz", Price = 200 })).Data!;
            // From Price 200 and DiscountRate 15 the service is expected to derive DiscountPrice
            // 200 × (1 − 15/100) = 170, and from DiscountPrice 170 the rate (200 − 170) / 200 ×
            // 100 = 15; with neither, both stay null and Discount is false.
            Assert.Equal((170m, 15, true), (byRate.DiscountPrice, byRate.DiscountRate, byRate.Discount));
            Assert.Equal((170m, 15, true), (byPrice.DiscountPrice, byPrice.DiscountRate, byPrice.Discount));
            Assert.Equal((null, null, false), (plain.DiscountPrice, plain.DiscountRate, plain.Discount));
            // GetAllByBoxAsync is expected to return only the two discounted products, in this
            // order; plain has no discount and is left out.
            Assert.Equal(new[] { byPrice.Id, byRate.Id }, (await service.GetAllByBoxAsync()).Data!.Select(x => x.Id));
            Assert.StartsWith("product/", byRate.ImageUrl);
            var image = host.StoredImage(byRate.ImageUrl!);
            // The 40×30 test photo is stored under product/ resized to 600×300.
            Assert.Equal((600, 300), (image.Width, image.Height));

            // Given both a rate and a price, the rate wins: 15 percent off 200 gives 170, and the
            // price of 1 is ignored.
            await service.UpdateAsync(new ProductUpdateDto { Id = plain.Id, ProductCategoryId = category.Id, Lang = "tr", Title = "İndirimsiz", Price = 200, DiscountRate = 15, DiscountPrice = 1 });
            var updated = (await service.GetByIdAsync(plain.Id)).Data!;
            Assert.Equal((170m, 15, true), (updated.DiscountPrice, updated.DiscountRate, updated.Discount));

            await service.UpdateAsync(new ProductUpdateDto { Id = byRate.Id, ProductCategoryId = category.Id, Lang = "tr", Title = "Oranlı", Price = 200, DiscountPrice = 170, Photo = TestHost.Photo() });
            updated = (await service.GetByIdAsync(byRate.Id)).Data!;
            Assert.Equal((170m, 15, true), (updated.DiscountPrice, updated.DiscountRate, updated.Discount));
            // Uploading a new photo on update removes the previous file from disk.
            Assert.False(File.Exists(image.Path));
            Assert.StartsWith("product/", updated.ImageUrl);
            Assert.Equal(600, host.StoredImage(updated.ImageUrl!).Width);

            await service.UpdateAsync(new ProductUpdateDto { Id = byPrice.Id, ProductCategoryId = category.Id, Lang = "tr", Title = "Fiyatlı", Price = 200 });
            Assert.False((await service.GetByIdAsync(byPrice.Id)).Data!.Discount);
            // byPrice lost its discount, but plain gained one in the first update, so two
            // discounted Turkish products remain.
            Assert.Equal(2, (await service.GetAllByBoxAsync("tr")).Data!.Count);
        }

        [Fact]
        public async Task Lists_by_home_category_and_language_return_only_their_rows()
        {
            using var host = new TestHost();
            var (service, turkish) = await Setup(host, "tr", 1);
            var (_, english) = await Setup(host, "en", 2);
            var tr = (await service.CreateAsync(new ProductAddDto { ProductCategoryId = turkish.Id, Lang = "tr", Title = "Körük", HomeVisible = true })).Data!;
            var en = (await service.CreateAsync(new ProductAddDto { ProductCategoryId = english.Id, Lang = "en", Title = "Bellows" })).Data!;
            // gone is soft deleted at once, so it must not appear in any list below.
            var gone = (await service.CreateAsync(new ProductAddDto { ProductCategoryId = turkish.Id, Lang = "tr", Title = "Silinen" })).Data!;
            await service.DeleteAsync(gone.Id);

            Assert.Equal(tr.Id, Assert.Single((await service.GetAllHomeAsync("tr")).Data!).Id);
            Assert.Equal(en.Id, Assert.Single((await service.GetAllByCategoryIdAsync(english.Id, "en")).Data!).Id);
            Assert.Empty((await service.GetAllByCategoryIdAsync(english.Id, "tr")).Data!);
            Assert.Equal(en.Id, Assert.Single((await service.GetAllByCategoryCatIdAsync(2, "en")).Data!).Id);
            Assert.Equal("Körükler tr", (await service.GetByIdAsync(tr.Id, "tr")).Data!.ProductCategory!.Title);
            Assert.Equal(404, (await service.GetByIdAsync(tr.Id, "en")).StatusCode);
            Assert.Equal(2, (await service.GetAllNoneAsync()).Data!.Count);
            Assert.Equal(tr.Id, Assert.Single((await service.GetAllNoneAsync("tr")).Data!).Id);
            host.AssertSoftDeleted<Entity.Entities.Product>(gone.Id);
        }

        [Fact]
        public async Task Search_pages_matches_by_rank_and_counts_them_all()
        {
            using var host = new TestHost();
            var (service, category) = await Setup(host);
            for (var rank = 1; rank <= 23; rank++)
                await service.CreateAsync(new ProductAddDto { ProductCategoryId = category.Id, Lang = rank == 23 ? "en" : "tr", Title = $"Hava Körüğü {rank}", Rank = rank });
            await service.CreateAsync(new ProductAddDto { ProductCategoryId = category.Id, Lang = "tr", Title = "Amortisör" });
            // The ascending search for "Körüğü 1" also matches ranks 10 to 19 but puts rank 1
            // first, so this deletes rank 1 and leaves 22 matching products, ranks 2 to 23.
            await service.DeleteAsync((await service.SearchAsync("Körüğü 1", 1, 20, true))!.Products[0].Id);

            var firstPage = (await service.SearchAsync("Körüğü", 1, 50))!;
            // The requested page size of 50 is cut to 20, and the default order is by descending
            // Rank, so rank 23, the English one, comes first; SearchAsync does not filter by
            // language.
            Assert.Equal((22, 20, 20), (firstPage.TotalCount, firstPage.PageSize, firstPage.Products.Count));
            Assert.Equal(23, firstPage.Products[0].Rank);
            var secondPage = (await service.SearchAsync("Körüğü", 2, 5))!;
            // Page 2 with size 5 skips ranks 23 to 19 and returns 18 down to 14.
            Assert.Equal(new[] { 18, 17, 16, 15, 14 }, secondPage.Products.Select(x => x.Rank));
            var ascending = (await service.SearchAsync("Körüğü", 1, 3, true))!;
            Assert.Equal(new[] { 2, 3, 4 }, ascending.Products.Select(x => x.Rank));

            var english = (await service.SearchLangAsync("en", "Körüğü"))!;
            Assert.Equal(23, Assert.Single(english.Products).Rank);
            // SearchLangAsync keeps one language: English matches rank 23 alone, Turkish ranks 2
            // to 22, which is 21.
            Assert.Equal(21, (await service.SearchLangAsync("tr", "Körüğü"))!.TotalCount);
        }
    }
}
