/*
 * Product category fields in read, add and update form; the update DTO adds the Id.
 */
namespace ECommerce.Entity.DTOs.ProductCategories
{
    public class ProductCategoryDto
    {
        public Guid Id { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? MetaTitle { get; set; }
        public string? MetaDescription { get; set; }
        public int Rank { get; set; }
        public string? Title2 { get; set; }
        /// <summary>
        /// An int kept beside the Guid Id: the example creates a category with CatId 1, then uses
        /// the returned Guid Id for its products.
        /// </summary>
        public int CatId { get; set; }
    }

    public class ProductCategoryAddDto
    {
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? MetaTitle { get; set; }
        public string? MetaDescription { get; set; }
        public int Rank { get; set; }
        public string? Title2 { get; set; }
        public int CatId { get; set; }
    }

    public class ProductCategoryUpdateDto : ProductCategoryAddDto
    {
        public Guid Id { get; set; }
    }
}
