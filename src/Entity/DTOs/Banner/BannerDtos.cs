/*
 * Read, add and update shapes of a banner. The add DTO takes an uploaded Photo in place of ImgUrl.
 * The update DTO inherits the add fields and adds Id and ImgUrl, and MapProfile copies it onto the
 * loaded Banner.
 */
using Microsoft.AspNetCore.Http;

namespace ECommerce.Entity.DTOs.Banner
{
    public class BannerDto
    {
        public Guid Id { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? WarningTitle { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Link { get; set; }
        public string? ImgUrl { get; set; }
    }

    public class BannerAddDto
    {
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? WarningTitle { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Link { get; set; }
        public IFormFile? Photo { get; set; }
    }

    public class BannerUpdateDto : BannerAddDto
    {
        public Guid Id { get; set; }
        public string? ImgUrl { get; set; }
    }
}
