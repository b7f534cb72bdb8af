/*
 * Three shapes of an about-page category: the read DTO with its Id, the add DTO without one, and
 * the update DTO, which inherits every add field and adds the Id. CatId is an int kept beside the
 * Guid Id.
 */
namespace ECommerce.Entity.DTOs.AboutCategories
{
    public class AboutCategoryDto
    {
        public Guid Id { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Seo { get; set; }
        public int CatId { get; set; }
    }

    public class AboutCategoryAddDto
    {
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Seo { get; set; }
        public int CatId { get; set; }
    }

    public class AboutCategoryUpdateDto : AboutCategoryAddDto
    {
        public Guid Id { get; set; }
    }
}
