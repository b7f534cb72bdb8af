/*
 * Checks that documents are listed per language in rank order, updated, and soft-deleted, and that
 * an unknown Id answers 404.
 */
using ECommerce.Entity.DTOs.Documents;
using ECommerce.Entity.Entities;
using ECommerce.Service.Services.Abtractions;

namespace ECommerce.Service.Tests
{
    public class DocumentServiceTests
    {
        [Fact]
        public async Task Documents_are_listed_by_language_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<IDocumentService>();
            var catalogue = (await service.CreateAsync(new DocumentAddDto { Rank = 2, Lang = "tr", Title = "Katalog" })).Data!;
            await service.CreateAsync(new DocumentAddDto { Rank = 1, Lang = "tr", Title = "Sertifika" });
            await service.CreateAsync(new DocumentAddDto { Rank = 2, Lang = "tr", Title = "Broşür" });
            await service.CreateAsync(new DocumentAddDto { Rank = 1, Lang = "en", Title = "Catalogue" });

            // Rank 1 comes first; among the two rank-2 documents the later-created Broşür comes
            // ahead of Katalog.
            Assert.Equal(new[] { "Sertifika", "Broşür", "Katalog" }, (await service.GetAllNoneAsync("tr")).Data!.Select(x => x.Title));
            Assert.Equal("Catalogue", Assert.Single((await service.GetAllAsync("en")).Data!).Title);

            await service.UpdateAsync(new DocumentUpdateDto { Id = catalogue.Id, Rank = 0, Lang = "tr", Title = "Katalog 2026", Description = "PDF" });
            var updated = (await service.GetByIdAsync(catalogue.Id)).Data!;
            Assert.Equal(("Katalog 2026", 0, "PDF"), (updated.Title, updated.Rank, updated.Description));
            // Dropping Katalog's rank to 0 moves it to the head of the tr list.
            Assert.Equal("Katalog 2026", (await service.GetAllAsync("tr")).Data![0].Title);

            await service.DeleteAsync(catalogue.Id);
            host.AssertSoftDeleted<Document>(catalogue.Id);
            // Four documents with one deleted: non-deleted lists give 3 overall and 2 in tr, while
            // GetAllAsync still gives all 4.
            Assert.Equal(3, (await service.GetAllNoneAsync()).Data!.Count);
            Assert.Equal(2, (await service.GetAllNoneAsync("tr")).Data!.Count);
            Assert.Equal(4, (await service.GetAllAsync()).Data!.Count);

            var unknown = await service.GetByIdAsync(Guid.NewGuid());
            Assert.Equal((404, "Veri bulunamadı"), (unknown.StatusCode, unknown.Errors![0]));
            Assert.Equal(404, (await service.DeleteAsync(Guid.NewGuid())).StatusCode);
        }
    }
}
