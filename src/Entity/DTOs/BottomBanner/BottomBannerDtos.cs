/*
 * Same field set as Banner2, for the bottom banner. The read DTO holds ImgUrl, the add DTO an
 * uploaded Photo, and the update DTO both plus the Id, which MapProfile copies onto the loaded
 * entity.
 */
using Microsoft.AspNetCore.Http;

namespace ECommerce.Entity.DTOs.BottomBanner
{
    public class BottomBannerDto
    {
        public Guid Id { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Link { get; set; }
        public string? ImgUrl { get; set; }
    }

    public class BottomBannerAddDto
    {
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Link { get; set; }
        public IFormFile? Photo { get; set; }
    }

    public class BottomBannerUpdateDto : BottomBannerAddDto
    {
        public Guid Id { get; set; }
        public string? ImgUrl { get; set; }
    }
}
