/*
 * Checks the about-page and about-category services end to end. Each test builds its own TestHost,
 * resolves the services from it, drives create, lookup, update and delete, and reads the results
 * back through the same services. Assertions go through the services' result wrapper (Data,
 * StatusCode, Errors, IsSuccessful) and through TestHost helpers that load a stored image and
 * check a soft-deleted row. Pages point at categories, so categories are created first and their
 * Ids are passed into the page DTOs.
 */
using ECommerce.Entity.DTOs.AboutCategories;
using ECommerce.Entity.DTOs.Abouts;
using ECommerce.Entity.Entities;
using ECommerce.Service.Services.Abtractions;

namespace ECommerce.Service.Tests
{
    public class AboutServiceTests
    {
        [Fact]
        public async Task About_page_is_created_found_by_seo_and_category_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var categories = host.Get<IAboutCategoryService>();
            var service = host.Get<IAboutService>();
            // One category per language and CatId, so that the category, CatId and language
            // filters below can each be told apart.
            var corporate = (await categories.CreateAsync(new AboutCategoryAddDto { Rank = 1, Lang = "tr", Title = "Kurumsal", CatId = 1 })).Data!;
            var quality = (await categories.CreateAsync(new AboutCategoryAddDto { Rank = 2, Lang = "en", Title = "Quality", CatId = 2 })).Data!;

            var about = (await service.CreateAsync(new AboutAddDto { AboutCategoryId = corporate.Id, Rank = 1, Lang = "tr", Title = "Hakkımızda Biz", Photo = TestHost.Photo() })).Data!;
            var other = (await service.CreateAsync(new AboutAddDto { AboutCategoryId = quality.Id, Rank = 1, Lang = "en", Title = "Quality Policy" })).Data!;
            // The Seo value is expected to be the title lower-cased with ı folded to i, spaces
            // turned into dashes and the language appended: "Hakkımızda Biz" in tr gives
            // "hakkimizda-biz-tr".
            Assert.Equal("hakkimizda-biz-tr", about.Seo);
            Assert.StartsWith("about/", about.ImgUrl);
            var firstImage = host.StoredImage(about.ImgUrl!);
            // A page created with a photo stores the image under about/ at 600×300, while a page
            // created without one gets the default image path.
            Assert.Equal((600, 300), (firstImage.Width, firstImage.Height));
            Assert.Equal("default-img/no_image.jpg", other.ImgUrl);

            var bySeo = (await service.GetBySeoAsync("hakkimizda-biz-tr")).Data!;
            Assert.Equal((about.Id, "Kurumsal"), (bySeo.Id, bySeo.AboutCategory!.Title));
            Assert.Equal("Hakkımızda Biz", (await service.GetByIdAsync(about.Id)).Data!.Title);
            Assert.Equal(about.Id, Assert.Single((await service.GetAllByCategoryIdAsync(corporate.Id)).Data!).Id);
            // GetAllByCategoryIdAsync filters by category Id and, when given, by language: the en
            // page is found with "en" but not with "tr".
            Assert.Equal(other.Id, Assert.Single((await service.GetAllByCategoryIdAsync(quality.Id, "en")).Data!).Id);
            Assert.Empty((await service.GetAllByCategoryIdAsync(quality.Id, "tr")).Data!);
            // GetAllByCategoryCatIdAsync filters on the category's CatId: CatId 2 in en finds the
            // Quality page, and CatId 1 in en finds nothing because that category and its page are
            // tr.
            Assert.Equal(other.Id, Assert.Single((await service.GetAllByCategoryCatIdAsync(2, "en")).Data!).Id);
            Assert.Empty((await service.GetAllByCategoryCatIdAsync(1, "en")).Data!);

            // A new title must give a new Seo, and a new photo must replace the stored file, with
            // the old one deleted from disk.
            var update = await service.UpdateAsync(new AboutUpdateDto { Id = about.Id, AboutCategoryId = corporate.Id, Rank = 3, Lang = "tr", Title = "Biz Kimiz", Photo = TestHost.Photo() });
            Assert.Equal(204, update.StatusCode);
            var updated = (await service.GetBySeoAsync("biz-kimiz-tr")).Data!;
            Assert.Equal(3, updated.Rank);
            Assert.False(File.Exists(firstImage.Path));
            Assert.StartsWith("about/", updated.ImgUrl);
            Assert.Equal(600, host.StoredImage(updated.ImgUrl!).Width);
            // An empty file is put at the default image path so that the update below can show
            // that replacing the photo of a page still on the default image leaves that shared
            // file on disk.
            var placeholder = Path.Combine(host.WebRoot, "images", "default-img", "no_image.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(placeholder)!);
            File.WriteAllText(placeholder, "");
            await service.UpdateAsync(new AboutUpdateDto { Id = other.Id, AboutCategoryId = quality.Id, Rank = 1, Lang = "en", Title = "Quality Policy", ImgUrl = other.ImgUrl, Photo = TestHost.Photo() });
            Assert.True(File.Exists(placeholder));

            Assert.Equal(204, (await service.DeleteAsync(about.Id)).StatusCode);
            host.AssertSoftDeleted<About>(about.Id);
            // GetAllNoneAsync leaves out soft-deleted pages (tr is now empty, unfiltered gives
            // only the en page), while GetAllAsync still counts both.
            Assert.Empty((await service.GetAllNoneAsync("tr")).Data!);
            Assert.Equal(2, (await service.GetAllAsync()).Data!.Count);
            Assert.Equal(other.Id, Assert.Single((await service.GetAllNoneAsync()).Data!).Id);
            Assert.Equal(404, (await service.GetBySeoAsync("biz-kimiz-tr")).StatusCode);
        }

        [Fact]
        public async Task About_category_is_created_found_by_seo_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<IAboutCategoryService>();

            // Two categories share CatId 1 in different languages, so the "en" filter must return
            // only the English one.
            var category = (await service.CreateAsync(new AboutCategoryAddDto { Rank = 1, Lang = "tr", Title = "Kurumsal Yapı", CatId = 1 })).Data!;
            await service.CreateAsync(new AboutCategoryAddDto { Rank = 1, Lang = "en", Title = "Corporate", CatId = 1 });
            Assert.Equal("kurumsal-yapi-tr", category.Seo);
            Assert.Equal(category.Id, (await service.GetBySeoAsync("kurumsal-yapi-tr")).Data!.Id);
            Assert.Equal("Kurumsal Yapı", (await service.GetByIdAsync(category.Id)).Data!.Title);
            Assert.Equal("Corporate", Assert.Single((await service.GetAllNoneAsync("en")).Data!).Title);

            // Changing the title to "Yönetim" must rebuild the Seo as "yonetim-tr" while Id stays
            // the same and Rank becomes 2.
            await service.UpdateAsync(new AboutCategoryUpdateDto { Id = category.Id, Rank = 2, Lang = "tr", Title = "Yönetim", CatId = 1 });
            var updated = (await service.GetBySeoAsync("yonetim-tr")).Data!;
            Assert.Equal((category.Id, 2), (updated.Id, updated.Rank));

            await service.DeleteAsync(category.Id);
            host.AssertSoftDeleted<AboutCategory>(category.Id);
            // A deleted category drops out of both non-deleted lists and answers 404 from
            // GetByIdAsync and GetBySeoAsync.
            Assert.Single((await service.GetAllNonDeletedAsync()).Data!);
            Assert.Empty((await service.GetAllNoneAsync("tr")).Data!);
            Assert.Equal("Corporate", Assert.Single((await service.GetAllNoneAsync()).Data!).Title);
            Assert.Equal(404, (await service.GetByIdAsync(category.Id)).StatusCode);
            Assert.Equal(404, (await service.GetBySeoAsync("yonetim-tr")).StatusCode);
        }

        [Fact]
        public async Task Unknown_id_answers_404_on_get_update_and_delete()
        {
            using var host = new TestHost();
            var service = host.Get<IAboutService>();
            var id = Guid.NewGuid();

            var get = await service.GetByIdAsync(id);
            // The update DTO carries only Id, Title and Lang, so the not-found answer has to come
            // before anything else in the DTO is used.
            var update = await service.UpdateAsync(new AboutUpdateDto { Id = id, Title = "Yok", Lang = "tr" });
            var delete = await service.DeleteAsync(id);

            // A get of an unknown Id and an update or delete of one report different Turkish
            // messages, each as the single error.
            Assert.Equal((404, "Veri bulunamadı"), (get.StatusCode, Assert.Single(get.Errors!)));
            Assert.Equal((404, "İlgili kayıt bulunamadı"), (update.StatusCode, Assert.Single(update.Errors!)));
            Assert.Equal((404, "İlgili kayıt bulunamadı"), (delete.StatusCode, Assert.Single(delete.Errors!)));
            Assert.False(get.IsSuccessful);
        }
    }
}
