/*
 * Checks four banner services (slider, small, bottom and video) in the same pattern. Each test
 * creates one banner with a photo and one without, then checks the stored image's folder and size.
 * It updates the first banner with a new photo and expects the old file to be gone, then
 * soft-deletes it and compares the listing calls. The four differ in image folder and size, and in
 * whether lookups still return a deleted banner.
 */
using ECommerce.Entity.DTOs.Banner;
using ECommerce.Entity.DTOs.Banner2;
using ECommerce.Entity.DTOs.BottomBanner;
using ECommerce.Entity.DTOs.VideoBanner;
using ECommerce.Entity.Entities;
using ECommerce.Service.Services.Abtractions;

namespace ECommerce.Service.Tests
{
    public class BannerServiceTests
    {
        /// <summary>
        /// Path that every banner created without a photo is expected to get.
        /// </summary>
        private const string DefaultImage = "default-img/no_image.jpg";

        [Fact]
        public async Task Slider_banner_is_created_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<IBannerService>();

            var banner = (await service.CreateAsync(new BannerAddDto { Rank = 1, Lang = "tr", WarningTitle = "Yeni", Title = "Kampanya", Link = "/kampanya", Photo = TestHost.Photo() })).Data!;
            var other = (await service.CreateAsync(new BannerAddDto { Rank = 1, Lang = "en", Title = "Campaign" })).Data!;
            var firstImage = host.StoredImage(banner.ImgUrl!);
            Assert.StartsWith("slider/", banner.ImgUrl);
            // Slider images are stored under slider/ at 1660×625.
            Assert.Equal((1660, 625), (firstImage.Width, firstImage.Height));
            Assert.Equal(DefaultImage, other.ImgUrl);
            Assert.Equal("Yeni", (await service.GetByIdAsync(banner.Id)).Data!.WarningTitle);
            Assert.Equal(other.Id, Assert.Single((await service.GetAllAsync("en")).Data!).Id);

            await service.UpdateAsync(new BannerUpdateDto { Id = banner.Id, Rank = 2, Lang = "tr", Title = "Fırsat", Photo = TestHost.Photo() });
            var updated = (await service.GetByIdAsync(banner.Id)).Data!;
            Assert.Equal("Fırsat", updated.Title);
            // Updating with a new photo must delete the previous file from disk.
            Assert.False(File.Exists(firstImage.Path));
            Assert.Equal(625, host.StoredImage(updated.ImgUrl!).Height);

            await service.DeleteAsync(banner.Id);
            host.AssertSoftDeleted<Banner>(banner.Id);
            // After deletion GetAllNoneAsync drops the banner and GetAllAsync still counts it. For
            // the slider banner GetByIdAsync still succeeds, unlike the small and video banners,
            // which answer 404.
            Assert.Equal(other.Id, Assert.Single((await service.GetAllNoneAsync()).Data!).Id);
            Assert.Empty((await service.GetAllNoneAsync("tr")).Data!);
            Assert.Equal(2, (await service.GetAllAsync()).Data!.Count);
            Assert.True((await service.GetByIdAsync(banner.Id)).IsSuccessful);
        }

        [Fact]
        public async Task Small_banner_is_created_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<IBanner2Service>();

            var banner = (await service.CreateAsync(new Banner2AddDto { Rank = 1, Lang = "tr", Title = "Vitrin", Link = "/vitrin", Photo = TestHost.Photo() })).Data!;
            var other = (await service.CreateAsync(new Banner2AddDto { Rank = 1, Lang = "en", Title = "Showcase" })).Data!;
            var firstImage = host.StoredImage(banner.ImgUrl!);
            Assert.StartsWith("banner/", banner.ImgUrl);
            // Small banner images go under banner/ at 787×300.
            Assert.Equal((787, 300), (firstImage.Width, firstImage.Height));
            Assert.Equal(DefaultImage, other.ImgUrl);
            Assert.Equal("/vitrin", (await service.GetByIdAsync(banner.Id)).Data!.Link);

            await service.UpdateAsync(new Banner2UpdateDto { Id = banner.Id, Rank = 2, Lang = "tr", Title = "Vitrin 2", Photo = TestHost.Photo() });
            var updated = (await service.GetByIdAsync(banner.Id)).Data!;
            Assert.Equal("Vitrin 2", updated.Title);
            Assert.False(File.Exists(firstImage.Path));
            Assert.Equal(787, host.StoredImage(updated.ImgUrl!).Width);

            await service.DeleteAsync(banner.Id);
            host.AssertSoftDeleted<Banner2>(banner.Id);
            Assert.Empty((await service.GetAllNoneAsync("tr")).Data!);
            Assert.Equal(other.Id, Assert.Single((await service.GetAllNoneAsync()).Data!).Id);
            // GetAllAsync("tr") still returns the deleted tr banner, even though GetByIdAsync
            // answers 404 for it.
            Assert.Single((await service.GetAllAsync("tr")).Data!);
            Assert.Equal(404, (await service.GetByIdAsync(banner.Id)).StatusCode);
        }

        [Fact]
        public async Task Bottom_banner_is_created_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<IBottomBannerService>();

            var banner = (await service.CreateAsync(new BottomBannerAddDto { Rank = 1, Lang = "tr", Title = "Alt", Photo = TestHost.Photo() })).Data!;
            var other = (await service.CreateAsync(new BottomBannerAddDto { Rank = 1, Lang = "en", Title = "Bottom" })).Data!;
            var firstImage = host.StoredImage(banner.ImgUrl!);
            Assert.StartsWith("bottom-banner/", banner.ImgUrl);
            // Bottom banners share the slider's 1660×625 size but are stored under bottom-banner/.
            Assert.Equal((1660, 625), (firstImage.Width, firstImage.Height));
            Assert.Equal(DefaultImage, other.ImgUrl);
            Assert.Equal(other.Id, Assert.Single((await service.GetAllNoneAsync("en")).Data!).Id);

            await service.UpdateAsync(new BottomBannerUpdateDto { Id = banner.Id, Rank = 2, Lang = "tr", Title = "Alt 2", Photo = TestHost.Photo() });
            var updated = (await service.GetByIdAsync(banner.Id)).Data!;
            Assert.Equal("Alt 2", updated.Title);
            Assert.False(File.Exists(firstImage.Path));
            // Only the new file's existence is checked here, not its size.
            Assert.True(File.Exists(host.StoredImage(updated.ImgUrl!).Path));

            await service.DeleteAsync(banner.Id);
            host.AssertSoftDeleted<BottomBanner>(banner.Id);
            Assert.Single((await service.GetAllNoneAsync()).Data!);
            Assert.Empty((await service.GetAllNoneAsync("tr")).Data!);
            Assert.Equal(2, (await service.GetAllAsync()).Data!.Count);
        }

        [Fact]
        public async Task Video_banner_is_created_updated_and_soft_deleted()
        {
            using var host = new TestHost();
            var service = host.Get<IVideoBannerService>();

            var banner = (await service.CreateAsync(new VideoBannerAddDto { Rank = 1, Lang = "tr", Title = "Tanıtım", YoutubeCode = "abc123", Photo = TestHost.Photo() })).Data!;
            var other = (await service.CreateAsync(new VideoBannerAddDto { Rank = 1, Lang = "en", Title = "Promo" })).Data!;
            var firstImage = host.StoredImage(banner.ImgUrl!);
            Assert.StartsWith("video/", banner.ImgUrl);
            // Video banner images are stored square, at 1024×1024 under video/.
            Assert.Equal((1024, 1024), (firstImage.Width, firstImage.Height));
            Assert.Equal(DefaultImage, other.ImgUrl);
            Assert.Equal("abc123", (await service.GetByIdAsync(banner.Id)).Data!.YoutubeCode);

            await service.UpdateAsync(new VideoBannerUpdateDto { Id = banner.Id, Rank = 2, Lang = "tr", Title = "Tanıtım 2", YoutubeCode = "xyz", Photo = TestHost.Photo() });
            var updated = (await service.GetByIdAsync(banner.Id)).Data!;
            Assert.Equal("xyz", updated.YoutubeCode);
            Assert.False(File.Exists(firstImage.Path));
            Assert.Equal(1024, host.StoredImage(updated.ImgUrl!).Width);

            await service.DeleteAsync(banner.Id);
            host.AssertSoftDeleted<VideoBanner>(banner.Id);
            Assert.Single((await service.GetAllNoneAsync()).Data!);
            Assert.Empty((await service.GetAllNoneAsync("tr")).Data!);
            Assert.Single((await service.GetAllAsync("tr")).Data!);
            Assert.Equal(404, (await service.GetByIdAsync(banner.Id)).StatusCode);
        }
    }
}
