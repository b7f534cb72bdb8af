/*
 * Checks that the air-spring service stores records and lists, pages and searches them. One
 * TestHost holds 24 records: AS-9, one Firestone numbered 10, and 22 Vibracoustic records numbered
 * 11 to 32 with OemTitle "Körük".
 */
using ECommerce.Data.Context;
using ECommerce.Entity.DTOs.AirSprings;
using ECommerce.Service.Services.Abtractions;

namespace ECommerce.Service.Tests
{
    public class AirSpringServiceTests
    {
        [Fact]
        public async Task Air_springs_are_stored_listed_paged_and_searched()
        {
            using var host = new TestHost();
            var service = host.Get<IAirSpringService>();
            var created = (await service.CreateAsync(new AirSpringAddDto { OrderCode = "AS-9", OrderNo = "9", Brand = "Contitech", OemNo = "4881NP02", PModel = "Actros", ImgUrl4 = "4.jpg" })).Data!;
            Assert.Equal(("AS-9", "Contitech", "4.jpg"), (created.OrderCode, created.Brand, created.ImgUrl4));
            await service.CreateAsync(new AirSpringAddDto { OrderNo = "10", Brand = "Firestone", OemNo = "1R12-095" });
            for (var i = 11; i <= 32; i++)
                await service.CreateAsync(new AirSpringAddDto { OrderNo = i.ToString(), Brand = "Vibracoustic", OemNo = "V" + i, OemTitle = "Körük" });

            Assert.Equal(new[] { "9", "32", "31" }, (await service.GetAllAsync()).Take(3).Select(x => x.OrderNo));

            var pageOne = await service.GetAllAsync2(1, 5);
            var pageTwo = await service.GetAllAsync2(2, 5);
            Assert.Equal(5, pageOne.Count);
            // The expected paging order is the Ids sorted descending by their upper-case text with
            // ordinal comparison; page two is items 6 to 10 of that list, and passing true
            // reverses it, so its first page is the last five Ids.
            var byId = (await service.GetAllAsync()).Select(x => x.Id).OrderByDescending(x => x.ToString().ToUpperInvariant(), StringComparer.Ordinal).ToList();
            Assert.Equal(byId.Skip(5).Take(5), pageTwo.Select(x => x.Id));
            Assert.Equal(byId.AsEnumerable().Reverse().Take(5), (await service.GetAllAsync2(1, 5, true)).Select(x => x.Id));

            var paging = await service.GetAllByPagingAsync(1, 50);
            // Asking for 50 per page gives 20, so the page size is expected to be capped at 20,
            // while TotalCount still counts all 24.
            Assert.Equal((24, 20, 20), (paging.TotalCount, paging.PageSize, paging.AirSprings.Count));
            // Passing true pages by OrderNo ascending, which puts 9, 10 and 11 first.
            Assert.Equal(new[] { "9", "10", "11" }, (await service.GetAllByPagingAsync(1, 3, true)).AirSprings.Select(x => x.OrderNo));

            Assert.Equal(created.Id, Assert.Single((await service.SearchAsync("Conti")).AirSprings).Id);
            Assert.Equal("10", Assert.Single((await service.SearchAsync("1R12")).AirSprings).OrderNo);
            var db = host.Get<AppDbContext>();
            // V11 is soft-deleted straight through the DbContext, so the searches below must skip
            // it: 22 "Körük" records minus V11 leaves a total of 21, and page 2 of size 4 is full.
            db.AirSprings.Single(x => x.OemNo == "V11").IsDeleted = true;
            await db.SaveChangesAsync();
            var search = await service.SearchAsync("Körük", 2, 4);
            Assert.Equal((21, 4), (search.TotalCount, search.AirSprings.Count));
            Assert.DoesNotContain("V11", (await service.SearchAsync("V1", 1, 20)).AirSprings.Select(x => x.OemNo));
        }
    }
}
