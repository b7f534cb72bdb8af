/*
 * Runs a timeline entry through create, read, update and delete on a fresh TestHost. It checks the
 * status codes, that the uploaded photo is stored under Timeline/ and replaced on update, and that
 * a deleted entry leaves the None lists but stays in GetAllAsync.
 */
using ECommerce.Entity.DTOs.Timelines;
using ECommerce.Service.Services.Abtractions;

namespace ECommerce.Service.Tests
{
    public class TimelineServiceTests
    {
        [Fact]
        public async Task Timeline_is_created_with_photo_read_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<ITimelineService>();

            var created = await service.CreateAsync(new TimelineAddDto { Rank = 1, Lang = "tr", Title = "Kuruluş", Description = "1990", Photo = TestHost.Photo() });
            Assert.Equal(200, created.StatusCode);
            Assert.StartsWith("Timeline/", created.Data!.ImgUrl);
            var firstImage = host.StoredImage(created.Data.ImgUrl!);
            // The 40×30 test photo is resized to 1660×625.
            Assert.Equal((1660, 625), (firstImage.Width, firstImage.Height));

            var read = await service.GetByIdAsync(created.Data.Id);
            Assert.Equal("Kuruluş", read.Data!.Title);

            var update = await service.UpdateAsync(new TimelineUpdateDto { Id = created.Data.Id, Rank = 2, Lang = "tr", Title = "Büyüme", Description = "2000", Photo = TestHost.Photo() });
            // Update answers 204, not the 200 of create, and the first stored photo is deleted.
            Assert.Equal(204, update.StatusCode);
            read = await service.GetByIdAsync(created.Data.Id);
            Assert.Equal(("Büyüme", 2), (read.Data!.Title, read.Data.Rank));
            Assert.False(File.Exists(firstImage.Path));
            Assert.Equal(1660, host.StoredImage(read.Data.ImgUrl!).Width);

            Assert.True((await service.DeleteAsync(created.Data.Id)).IsSuccessful);
            Assert.Empty((await service.GetAllNoneAsync()).Data!);
            Assert.Empty((await service.GetAllNoneAsync("tr")).Data!);
            Assert.Single((await service.GetAllAsync()).Data!);
        }
    }
}
