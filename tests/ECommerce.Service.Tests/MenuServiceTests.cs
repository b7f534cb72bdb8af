/*
 * Exercises the menu and sub-menu services end to end against a fresh TestHost, which gives each
 * test its own SQLite database and a signed-in user. Each test creates rows through CreateAsync,
 * checks the language- and flag-filtered lists, updates a row and reads it back, then deletes it.
 * After the delete it checks that the row stays stored but drops out of the non-deleted lists.
 * Both services come from the same scope, so every call sees the rows written by the earlier ones.
 */
using ECommerce.Entity.DTOs.Menus;
using ECommerce.Entity.DTOs.MenusSub;
using ECommerce.Entity.Entities;
using ECommerce.Service.Services.Abtractions;

namespace ECommerce.Service.Tests
{
    public class MenuServiceTests
    {
        [Fact]
        public async Task Menu_is_created_listed_by_kind_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<IMenuService>();

            // sub is Turkish with IsSubMenu set and products is English with IsProductMenu set, so
            // each flag-filtered list below should hold exactly one of them, and a language
            // argument can empty it.
            var sub = (await service.CreateAsync(new MenuAddDto { Rank = 1, Lang = "tr", Title = "Kurumsal", Controller = "About", Actions = "Index", IsSubMenu = true })).Data!;
            var products = (await service.CreateAsync(new MenuAddDto { Rank = 2, Lang = "en", Title = "Products", Controller = "Product", Actions = "Index", IsProductMenu = true })).Data!;
            Assert.Equal(sub.Id, Assert.Single((await service.GetAllNoneIsSubMenuAsync()).Data!).Id);
            Assert.Empty((await service.GetAllNoneIsSubMenuAsync("en")).Data!);
            Assert.Equal(products.Id, Assert.Single((await service.GetAllNoneIsProductMenuAsync()).Data!).Id);
            Assert.Equal(products.Id, Assert.Single((await service.GetAllNoneIsProductMenuAsync("en")).Data!).Id);
            Assert.Empty((await service.GetAllNoneIsProductMenuAsync("tr")).Data!);
            Assert.Equal("About", (await service.GetByIdAsync(sub.Id)).Data!.Controller);

            // The read that follows expects Title and Actions changed while the Id stays the same.
            await service.UpdateAsync(new MenuUpdateDto { Id = sub.Id, Rank = 3, Lang = "tr", Title = "Hakkımızda", Controller = "About", Actions = "Detail", IsSubMenu = true });
            var updated = (await service.GetByIdAsync(sub.Id)).Data!;
            Assert.Equal(("Hakkımızda", "Detail"), (updated.Title, updated.Actions));

            await service.DeleteAsync(sub.Id);
            host.AssertSoftDeleted<Menu>(sub.Id);
            // After the soft delete, sub stays in GetAllAsync("tr") but leaves
            // GetAllNonDeletedAsync, GetAllNoneAsync and the IsSubMenu list, and GetByIdAsync
            // answers 404 for it.
            Assert.Empty((await service.GetAllNoneIsSubMenuAsync()).Data!);
            Assert.Single((await service.GetAllNonDeletedAsync()).Data!);
            Assert.Empty((await service.GetAllNoneAsync("tr")).Data!);
            Assert.Single((await service.GetAllAsync("tr")).Data!);
            Assert.Equal(products.Id, Assert.Single((await service.GetAllNoneAsync()).Data!).Id);
            Assert.Equal(404, (await service.GetByIdAsync(sub.Id)).StatusCode);
        }

        [Fact]
        public async Task Sub_menu_is_created_found_by_seo_and_menu_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var menus = host.Get<IMenuService>();
            var service = host.Get<IMenuSubService>();
            var corporate = (await menus.CreateAsync(new MenuAddDto { Rank = 1, Lang = "tr", Title = "Kurumsal", IsSubMenu = true })).Data!;
            var services = (await menus.CreateAsync(new MenuAddDto { Rank = 2, Lang = "en", Title = "Services", IsSubMenu = true })).Data!;

            var item = (await service.CreateAsync(new MenuSubAddDto { MenuId = corporate.Id, Rank = 1, Lang = "tr", Title = "Tarihçe", Controller = "About", Actions = "History" })).Data!;
            var other = (await service.CreateAsync(new MenuSubAddDto { MenuId = services.Id, Rank = 1, Lang = "en", Title = "Repair" })).Data!;
            // The expected Seo comes from title and language: "Tarihçe" with "tr" gives
            // "tarihce-tr", and after the update "Değerlerimiz" gives "degerlerimiz-tr", so
            // renaming a row changes the key GetBySeoAsync finds it by.
            Assert.Equal("tarihce-tr", item.Seo);
            var bySeo = (await service.GetBySeoAsync("tarihce-tr")).Data!;
            // GetBySeoAsync is expected to load the parent Menu, since its Title is read through
            // bySeo.Menu.
            Assert.Equal((item.Id, "Kurumsal"), (bySeo.Id, bySeo.Menu!.Title));
            Assert.Equal("History", (await service.GetByIdAsync(item.Id)).Data!.Actions);
            Assert.Equal(item.Id, Assert.Single((await service.GetAllByCategoryIdAsync(corporate.Id)).Data!).Id);
            Assert.Equal(other.Id, Assert.Single((await service.GetAllByCategoryIdAsync(services.Id, "en")).Data!).Id);
            // other is English, so asking for its menu with "tr" gives nothing.
            Assert.Empty((await service.GetAllByCategoryIdAsync(services.Id, "tr")).Data!);

            await service.UpdateAsync(new MenuSubUpdateDto { Id = item.Id, MenuId = corporate.Id, Rank = 2, Lang = "tr", Title = "Değerlerimiz", Controller = "About", Actions = "Values" });
            var updated = (await service.GetBySeoAsync("degerlerimiz-tr")).Data!;
            Assert.Equal((item.Id, "Values"), (updated.Id, updated.Actions));

            await service.DeleteAsync(item.Id);
            host.AssertSoftDeleted<MenuSub>(item.Id);
            Assert.Empty((await service.GetAllByCategoryIdAsync(corporate.Id)).Data!);
            Assert.Empty((await service.GetAllNoneAsync("tr")).Data!);
            Assert.Equal(other.Id, Assert.Single((await service.GetAllNoneAsync()).Data!).Id);
            // GetAllAsync still counts the deleted item, giving 2, while the SEO lookup of the
            // deleted item answers 404.
            Assert.Equal(2, (await service.GetAllAsync()).Data!.Count);
            Assert.Equal(404, (await service.GetBySeoAsync("degerlerimiz-tr")).StatusCode);
        }
    }
}
