/*
 * Declares one set for each entity type kept in this database. These properties put the types in
 * the model, which EnsureCreated turns into tables and which Repository reaches through Set<T>().
 */
using ECommerce.Entity.Entities;
using Microsoft.EntityFrameworkCore;

namespace ECommerce.Data.Context
{
    public class AppDbContext : DbContext
    {
        /// <summary>
        /// The provider and the connection string come only from the options passed in; the context
        /// configures neither itself.
        /// </summary>
        public AppDbContext(DbContextOptions<AppDbContext> options) : base(options)
        {
        }

        public DbSet<About> Abouts { get; set; }
        public DbSet<AboutCategory> AboutCategories { get; set; }
        public DbSet<AirSpring> AirSprings { get; set; }
        public DbSet<Banner> Banners { get; set; }
        public DbSet<Banner2> Banner2s { get; set; }
        public DbSet<BottomBanner> BottomBanners { get; set; }
        public DbSet<Contact> Contacts { get; set; }
        public DbSet<Document> Documents { get; set; }
        public DbSet<Image> Images { get; set; }
        public DbSet<Language> Languages { get; set; }
        public DbSet<Menu> Menus { get; set; }
        public DbSet<MenuSub> MenuSubs { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<ProductCategory> ProductCategories { get; set; }
        public DbSet<SiteSetting> SiteSettings { get; set; }
        public DbSet<SocialSetting> SocialSettings { get; set; }
        public DbSet<Timeline> Timelines { get; set; }
        public DbSet<VideoBanner> VideoBanners { get; set; }
    }
}
