/*
 * Holds one product category: language, a title and a second title, a description, a meta title
 * and description, a Rank and an int CatId. Products reference a category through
 * ProductCategoryId, a Guid, and not through CatId.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class ProductCategory : EntityBase
    {
        public ProductCategory()
        {
        }

        public ProductCategory(string? lang, string? title, string? description, string? metaTitle, string? metaDescription, int rank, string? title2, int catId)
        {
            Lang = lang;
            Title = title;
            Description = description;
            MetaTitle = metaTitle;
            MetaDescription = metaDescription;
            Rank = rank;
            Title2 = title2;
            CatId = catId;
        }

        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? MetaTitle { get; set; }
        public string? MetaDescription { get; set; }
        public int Rank { get; set; }
        public string? Title2 { get; set; }
        /// <summary>
        /// An int kept separately from the Guid key; the constructor copies it unchecked.
        /// </summary>
        public int CatId { get; set; }
    }
}
