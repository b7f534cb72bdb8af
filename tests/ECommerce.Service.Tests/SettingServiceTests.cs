/*
 * Tests the services for contact details, site settings, social links, languages and product
 * categories, each on its own fresh TestHost. Every test follows the same path: create, read back,
 * update, then delete and check with AssertSoftDeleted that the row is kept and marked deleted by
 * the signed-in user. The contact and site setting services also expose GetByNoneIdAsync, which
 * reads the single live row without an id and answers 404 when there is none. The lists ending in
 * None leave out deleted rows, while GetAllAsync still returns them.
 */
using ECommerce.Entity.DTOs.Contacts;
using ECommerce.Entity.DTOs.Languages;
using ECommerce.Entity.DTOs.ProductCategories;
using ECommerce.Entity.DTOs.SiteSettings;
using ECommerce.Entity.DTOs.SocialSettings;
using ECommerce.Entity.Entities;
using ECommerce.Service.Services.Abtractions;

namespace ECommerce.Service.Tests
{
    public class SettingServiceTests
    {
        [Fact]
        public async Task Contact_is_read_without_id_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<IContactService>();
            // With an empty database GetByNoneIdAsync answers 404 rather than an empty success.
            Assert.Equal(404, (await service.GetByNoneIdAsync()).StatusCode);

            var contact = (await service.CreateAsync(new ContactAddDto { Address = "İstanbul", Phone1 = "0212", Email1 = "info@test.local" })).Data!;
            Assert.Equal(contact.Id, (await service.GetByNoneIdAsync()).Data!.Id);
            Assert.Null((await service.GetByIdAsync(contact.Id)).Data!.Phone2);

            // Fields left out of the update DTO are written as null, so the Email1 set at creation
            // is gone afterwards.
            await service.UpdateAsync(new ContactUpdateDto { Id = contact.Id, Address = "Ankara", Phone1 = "0312" });
            var updated = (await service.GetByIdAsync(contact.Id)).Data!;
            Assert.Equal(("Ankara", null), (updated.Address, updated.Email1));

            await service.DeleteAsync(contact.Id);
            host.AssertSoftDeleted<Contact>(contact.Id);
            Assert.Empty((await service.GetAllNoneAsync()).Data!);
            Assert.Single((await service.GetAllAsync()).Data!);
            // A contact created after the delete becomes the one GetByNoneIdAsync returns, as the
            // deleted row is skipped.
            var live = (await service.CreateAsync(new ContactAddDto { Address = "İzmir" })).Data!;
            Assert.Equal(live.Id, (await service.GetByNoneIdAsync()).Data!.Id);
        }

        [Fact]
        public async Task Site_setting_is_read_without_id_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<ISiteSettingService>();
            Assert.Equal(404, (await service.GetByNoneIdAsync()).StatusCode);

            var setting = (await service.CreateAsync(new SiteSettingAddDto { Title = "Site", MailHost = "mail.test.local", MailUser = "info", MailPasword = "secret", MailPort = 587 })).Data!;
            var single = (await service.GetByNoneIdAsync()).Data!;
            Assert.Equal((setting.Id, 587), (single.Id, single.MailPort));

            // The update carries a new MailPasword and MailPort, and the read back expects both
            // stored as given.
            await service.UpdateAsync(new SiteSettingUpdateDto { Id = setting.Id, Title = "Site 2", MailPasword = "changed", MailPort = 465 });
            var updated = (await service.GetByIdAsync(setting.Id)).Data!;
            Assert.Equal(("Site 2", "changed", 465), (updated.Title, updated.MailPasword, updated.MailPort));

            await service.DeleteAsync(setting.Id);
            host.AssertSoftDeleted<SiteSetting>(setting.Id);
            Assert.Empty((await service.GetAllNoneAsync()).Data!);
            Assert.Single((await service.GetAllAsync()).Data!);
            var live = (await service.CreateAsync(new SiteSettingAddDto { Title = "Site 3" })).Data!;
            Assert.Equal(live.Id, (await service.GetByNoneIdAsync()).Data!.Id);
        }

        [Fact]
        public async Task Social_setting_is_created_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<ISocialSettingService>();

            var social = (await service.CreateAsync(new SocialSettingAddDto { Rank = 2, Title = "Instagram", Url = "https://instagram.example", Icon = "fa-instagram" })).Data!;
            await service.CreateAsync(new SocialSettingAddDto { Rank = 1, Title = "X" });
            // GetAllNoneAsync orders by Rank ascending: X with rank 1 comes before Instagram with
            // rank 2.
            Assert.Equal(new[] { "X", "Instagram" }, (await service.GetAllNoneAsync()).Data!.Select(x => x.Title));

            // Rank 0 moves the edited link ahead of X, so GetAllAsync lists Facebook first.
            await service.UpdateAsync(new SocialSettingUpdateDto { Id = social.Id, Rank = 0, Title = "Facebook", Icon = "fa-facebook" });
            Assert.Equal("Facebook", (await service.GetAllAsync()).Data![0].Title);

            await service.DeleteAsync(social.Id);
            host.AssertSoftDeleted<SocialSetting>(social.Id);
            Assert.Equal("X", Assert.Single((await service.GetAllNoneAsync()).Data!).Title);
            Assert.Equal(2, (await service.GetAllAsync()).Data!.Count);
            // Unlike the menu service, GetByIdAsync still returns the deleted social link.
            Assert.Equal("fa-facebook", (await service.GetByIdAsync(social.Id)).Data!.Icon);
        }

        [Fact]
        public async Task Language_is_created_with_flag_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<ILanguageService>();

            // Only turkish gets a photo: the 40×30 image is stored under page-managment/ at 25×14,
            // while english, with no photo, gets the default-img/no_image.jpg path.
            var turkish = (await service.CreateAsync(new LanguageAddDto { Firstly = true, Title = "Türkçe", LangCode = "tr", GlobalLangCode = "tr-TR", Photo = TestHost.Photo() })).Data!;
            var english = (await service.CreateAsync(new LanguageAddDto { Title = "English", LangCode = "en" })).Data!;
            var flag = host.StoredImage(turkish.IconUrl!);
            Assert.StartsWith("page-managment/", turkish.IconUrl);
            Assert.Equal((25, 14), (flag.Width, flag.Height));
            Assert.Equal("default-img/no_image.jpg", english.IconUrl);

            await service.UpdateAsync(new LanguageUpdateDto { Id = turkish.Id, Firstly = true, Title = "Turkish", LangCode = "tr", Photo = TestHost.Photo() });
            var updated = (await service.GetByIdAsync(turkish.Id)).Data!;
            Assert.Equal("Turkish", updated.Title);
            // Replacing the flag on update deletes the previous file.
            Assert.False(File.Exists(flag.Path));
            Assert.Equal(14, host.StoredImage(updated.IconUrl!).Height);

            await service.DeleteAsync(turkish.Id);
            host.AssertSoftDeleted<Language>(turkish.Id);
            // GetAllNonDeletedAsync leaves out the deleted language; GetAllAsync still counts
            // both.
            Assert.Equal(english.Id, Assert.Single((await service.GetAllNonDeletedAsync()).Data!).Id);
            Assert.Equal(2, (await service.GetAllAsync()).Data!.Count);
        }

        [Fact]
        public async Task Product_category_is_created_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<IProductCategoryService>();

            var category = (await service.CreateAsync(new ProductCategoryAddDto { Lang = "tr", Title = "Körükler", Title2 = "Hava", Rank = 1, CatId = 5 })).Data!;
            await service.CreateAsync(new ProductCategoryAddDto { Lang = "en", Title = "Bellows", Rank = 1, CatId = 5 });
            // GetAllNoneAsync with a language returns only that language's categories.
            Assert.Equal("Bellows", Assert.Single((await service.GetAllNoneAsync("en")).Data!).Title);
            Assert.Equal(5, (await service.GetByIdAsync(category.Id)).Data!.CatId);

            await service.UpdateAsync(new ProductCategoryUpdateDto { Id = category.Id, Lang = "tr", Title = "Amortisörler", Rank = 2, CatId = 6 });
            var updated = (await service.GetByIdAsync(category.Id)).Data!;
            Assert.Equal(("Amortisörler", 6), (updated.Title, updated.CatId));

            await service.DeleteAsync(category.Id);
            host.AssertSoftDeleted<ProductCategory>(category.Id);
            // After the delete only the English category is live: it is the one row without a
            // filter and the Turkish list is empty, while GetAllAsync("tr") still holds the
            // deleted row.
            Assert.Single((await service.GetAllNoneAsync()).Data!);
            Assert.Empty((await service.GetAllNoneAsync("tr")).Data!);
            Assert.Single((await service.GetAllAsync("tr")).Data!);
            // GetByIdAsync still succeeds for the deleted category.
            Assert.True((await service.GetByIdAsync(category.Id)).IsSuccessful);
        }
    }
}
