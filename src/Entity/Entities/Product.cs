/*
 * Holds one catalogue product: its category link, Rank, language, descriptive text, barcode,
 * billing title, price and discount values, display flags and meta text. The constructor copies
 * all twenty arguments unchecked, and nothing in the class derives one price field from another.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class Product : EntityBase
    {
        public Product()
        {
        }

        public Product(Guid productCategoryId, int rank, string? lang, string? title, string? description, string? weight, string? unit, string? barkod, string? billTitle, decimal? price, int? discountRate, decimal? discountPrice, bool productNew, bool shippingFree, string? metaTitle, string? metaDescription, string? imageUrl, bool homeVisible, string? miniDesc, bool discount)
        {
            ProductCategoryId = productCategoryId;
            Rank = rank;
            Lang = lang;
            Title = title;
            Description = description;
            Weight = weight;
            Unit = unit;
            Barkod = barkod;
            BillTitle = billTitle;
            Price = price;
            DiscountRate = discountRate;
            DiscountPrice = discountPrice;
            ProductNew = productNew;
            ShippingFree = shippingFree;
            MetaTitle = metaTitle;
            MetaDescription = metaDescription;
            ImageUrl = imageUrl;
            HomeVisible = homeVisible;
            MiniDesc = miniDesc;
            Discount = discount;
        }

        /// <summary>
        /// Foreign key for the ProductCategory property below. The constructor sets only this Guid,
        /// not the navigation property.
        /// </summary>
        public Guid ProductCategoryId { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Weight { get; set; }
        public string? Unit { get; set; }
        public string? Barkod { get; set; }
        public string? BillTitle { get; set; }
        /// <summary>
        /// Price, DiscountRate and DiscountPrice are independent nullables. With Price 100 and
        /// DiscountRate 20, DiscountPrice keeps whatever was passed in rather than 80, and null
        /// means no value.
        /// </summary>
        public decimal? Price { get; set; }
        public int? DiscountRate { get; set; }
        public decimal? DiscountPrice { get; set; }
        public bool ProductNew { get; set; }
        public bool ShippingFree { get; set; }
        public string? MetaTitle { get; set; }
        public string? MetaDescription { get; set; }
        public string? ImageUrl { get; set; }
        public bool HomeVisible { get; set; }
        public string? MiniDesc { get; set; }
        /// <summary>
        /// A separate flag beside the three discount numbers; the class keeps no rule linking it to
        /// them.
        /// </summary>
        public bool Discount { get; set; }
        /// <summary>
        /// The null! suppresses the nullable warning only, so the value stays null until it is
        /// loaded or assigned.
        /// </summary>
        public ProductCategory ProductCategory { get; set; } = null!;
    }
}
