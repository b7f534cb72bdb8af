/*
 * Video banner fields: Banner's text fields with YoutubeCode in place of Link. A cover picture
 * arrives as Photo on add and is kept as ImgUrl. The update DTO carries both, together with the
 * Id, which MapProfile copies onto the loaded entity.
 */
using Microsoft.AspNetCore.Http;

namespace ECommerce.Entity.DTOs.VideoBanner
{
    public class VideoBannerDto
    {
        public Guid Id { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? WarningTitle { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? YoutubeCode { get; set; }
        public string? ImgUrl { get; set; }
    }

    public class VideoBannerAddDto
    {
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? WarningTitle { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? YoutubeCode { get; set; }
        public IFormFile? Photo { get; set; }
    }

    public class VideoBannerUpdateDto : VideoBannerAddDto
    {
        public Guid Id { get; set; }
        public string? ImgUrl { get; set; }
    }
}
