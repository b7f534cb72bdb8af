/*
 * Read, add and update shapes of an about page, tied to its category by AboutCategoryId. The add
 * DTO takes an uploaded Photo where the read DTO has ImgUrl, and the update DTO carries both.
 */
using ECommerce.Entity.DTOs.AboutCategories;
using Microsoft.AspNetCore.Http;

namespace ECommerce.Entity.DTOs.Abouts
{
    public class AboutDto
    {
        public Guid Id { get; set; }
        public Guid AboutCategoryId { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Seo { get; set; }
        public string? ImgUrl { get; set; }
        public AboutCategoryDto? AboutCategory { get; set; }
    }

    public class AboutAddDto
    {
        public Guid AboutCategoryId { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Seo { get; set; }
        public IFormFile? Photo { get; set; }
    }

    public class AboutUpdateDto : AboutAddDto
    {
        public Guid Id { get; set; }
        /// <summary>
        /// MapProfile copies this onto the loaded About, so a null here clears the stored URL.
        /// </summary>
        public string? ImgUrl { get; set; }
    }
}
