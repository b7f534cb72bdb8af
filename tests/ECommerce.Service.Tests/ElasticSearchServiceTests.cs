/*
 * Runs the air-spring index through IElasticSearchService against the in-memory stub server. The
 * stub is started in-process and its address is handed to TestHost as the ElasticSearch:Url
 * setting, so the service talks to it over HTTP. The index is created, filled in bulk, read,
 * searched, changed by one document and finally deleted.
 */
using ECommerce.Entity.DTOs.AirSprings;
using ECommerce.Service.Services.Abtractions;
using ElasticSearchStub;

namespace ECommerce.Service.Tests
{
    public class ElasticSearchServiceTests
    {
        [Fact]
        public async Task Air_spring_index_is_created_filled_searched_and_emptied()
        {
            // Port 0 lets the system pick a free port, and server.Urls is read after StartAsync to
            // get the address actually bound.
            await using var server = StubServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await server.StartAsync();
            using var host = new TestHost(new() { ["ElasticSearch:Url"] = server.Urls.First() });
            var service = host.Get<IElasticSearchService>();
            var conti = new AirSpringDto { Id = Guid.NewGuid(), Brand = "Contitech", OemNo = "4881NP02", OrderNo = "1" };
            var fire = new AirSpringDto { Id = Guid.NewGuid(), Brand = "Firestone", OemNo = "W01-358", OrderNo = "2" };
            var vibra = new AirSpringDto { Id = Guid.NewGuid(), Brand = "Vibracoustic", OemNo = "V1", OemTitle = "Firestone equivalent", Description = "Contitech" };

            await service.CheckIndex("airsprings");
            Assert.Empty((await service.GetDocuments("airsprings"))!);
            await service.InsertBulkDocuments("airsprings", new List<AirSpringDto> { conti, fire, vibra });
            // A second CheckIndex on an existing index must keep its documents, as the count of 3
            // afterwards shows.
            await service.CheckIndex("airsprings");
            Assert.Equal(3, await service.DocumentsCount("airsprings"));
            Assert.Equal(3, (await service.GetAllDocuments("airsprings"))!.Count);
            Assert.Equal("4881NP02", (await service.GetDocument("airsprings", conti.Id.ToString()))!.OemNo);
            Assert.Null(await service.GetDocument("airsprings", Guid.NewGuid().ToString()));

            // vibra's Description also says Contitech, yet a single hit is expected, so the search
            // must not cover Description.
            Assert.Equal(conti.Id, Assert.Single((await service.SearchName(10, "contitech", "airsprings"))!).Id);
            Assert.Equal(fire.Id, Assert.Single((await service.SearchName(10, "W01", "airsprings"))!).Id);
            // "firestone" matches fire by Brand and vibra by OemTitle; a size of 1 cuts this to
            // one hit.
            Assert.Equal(2, (await service.SearchName(10, "firestone", "airsprings"))!.Count);
            Assert.Single((await service.SearchName(1, "firestone", "airsprings"))!);

            await service.DeleteByDocument("airsprings", fire);
            Assert.Equal(2, await service.DocumentsCount("airsprings"));
            await service.InsertDocument("airsprings", fire);
            Assert.Equal(3, (await service.GetDocuments("airsprings"))!.Count);

            await service.DeleteIndex("airsprings");
            // Once the index is gone GetDocuments gives null, unlike the empty list it gave for an
            // existing but empty index.
            Assert.Null(await service.GetDocuments("airsprings"));
        }
    }
}
