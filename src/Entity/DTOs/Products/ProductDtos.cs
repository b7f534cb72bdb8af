/*
 * Product fields in read, add and update form, plus ProductListDto for one page of results. Price,
 * DiscountRate and DiscountPrice are all nullable. The add DTO takes an uploaded Photo where the
 * read and update DTOs hold ImageUrl.
 */
using ECommerce.Entity.DTOs.ProductCategories;
using ECommerce.Entity.Entities;
using Microsoft.AspNetCore.Http;

namespace ECommerce.Entity.DTOs.Products
{
    public class ProductDto
    {
        public Guid Id { get; set; }
        public Guid ProductCategoryId { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Weight { get; set; }
        public string? Unit { get; set; }
        public string? Barkod { get; set; }
        public string? BillTitle { get; set; }
        public decimal? Price { get; set; }
        public int? DiscountRate { get; set; }
        public decimal? DiscountPrice { get; set; }
        public bool ProductNew { get; set; }
        public bool ShippingFree { get; set; }
        public string? MetaTitle { get; set; }
        public string? MetaDescription { get; set; }
        /// <summary>
        /// Named ImageUrl, unlike the ImgUrl used elsewhere. AutoMapper matches by name, so this is
        /// copied only if the entity uses the same name.
        /// </summary>
        public string? ImageUrl { get; set; }
        public bool HomeVisible { get; set; }
        public string? MiniDesc { get; set; }
        public bool Discount { get; set; }
        public ProductCategoryDto? ProductCategory { get; set; }
    }

    public class ProductAddDto
    {
        public Guid ProductCategoryId { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Weight { get; set; }
        public string? Unit { get; set; }
        public string? Barkod { get; set; }
        public string? BillTitle { get; set; }
        public decimal? Price { get; set; }
        /// <summary>
        /// Nullable: the example's second product sets no rate, so it stays null. The first product
        /// sends Price 200 with DiscountRate 15 and no DiscountPrice.
        /// </summary>
        public int? DiscountRate { get; set; }
        public decimal? DiscountPrice { get; set; }
        public bool ProductNew { get; set; }
        public bool ShippingFree { get; set; }
        public string? MetaTitle { get; set; }
        public string? MetaDescription { get; set; }
        public bool HomeVisible { get; set; }
        public string? MiniDesc { get; set; }
        public bool Discount { get; set; }
        public IFormFile? Photo { get; set; }
    }

    public class ProductUpdateDto : ProductAddDto
    {
        public Guid Id { get; set; }
        public string? ImageUrl { get; set; }
    }

    public class ProductListDto
    {
        /// <summary>
        /// Holds entities rather than ProductDto and starts as an empty list. The example reads
        /// ProductCategory.Title from each hit without a null check.
        /// </summary>
        public List<Product> Products { get; set; } = new();
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        /// <summary>
        /// The example prints this as the number of search hits.
        /// </summary>
        public int TotalCount { get; set; }
        public bool IsAscending { get; set; }
    }
}
