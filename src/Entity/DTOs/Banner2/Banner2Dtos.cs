/*
 * Banner2 has the same fields as Banner except WarningTitle. Rank and Lang place it, and Link is a
 * plain string. The picture arrives as Photo on add and is held as ImgUrl on read and update.
 */
using Microsoft.AspNetCore.Http;

namespace ECommerce.Entity.DTOs.Banner2
{
    public class Banner2Dto
    {
        public Guid Id { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Link { get; set; }
        public string? ImgUrl { get; set; }
    }

    public class Banner2AddDto
    {
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Link { get; set; }
        public IFormFile? Photo { get; set; }
    }

    public class Banner2UpdateDto : Banner2AddDto
    {
        public Guid Id { get; set; }
        public string? ImgUrl { get; set; }
    }
}
