/*
 * Registers the service layer for dependency injection: a SQLite-backed AppDbContext, the unit of
 * work, the image helper, AutoMapper profiles, FluentValidation validators, one shared
 * Elasticsearch client and each entity service. It runs once at startup with the app configuration
 * and returns the same collection so further registrations can chain.
 */
using ECommerce.Data.Context;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using ECommerce.Service.Services.Concrete;
using FluentValidation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Nest;
using System.Reflection;

namespace ECommerce.Service.Extensions
{
    public static class ServiceLayerExtensions
    {
        public static IServiceCollection LoadServiceLayerExtension(this IServiceCollection services, IConfiguration configuration)
        {
            // The service assembly itself, which is scanned below for AutoMapper profiles and
            // validators.
            var assembly = Assembly.GetExecutingAssembly();

            // Reads the "DefaultConnection" connection string. AddDbContext scopes the context per
            // request by default, which matches the scoped unit of work below.
            services.AddDbContext<AppDbContext>(opt => opt.UseSqlite(configuration.GetConnectionString("DefaultConnection")));
            services.AddScoped<IUnitOfWork, UnitOfWork>();
            // Needed because services such as DocumentService read the current user from
            // HttpContext in their constructors.
            services.AddHttpContextAccessor();
            services.AddScoped<IImageHelper, ImageHelper>();
            services.AddAutoMapper(assembly);
            services.AddValidatorsFromAssembly(assembly);
            // Created once, on first resolution. If "ElasticSearch:Url" is missing, new Uri
            // receives null and throws at that point rather than at startup.
            services.AddSingleton<IElasticClient>(_ => new ElasticClient(new ConnectionSettings(new Uri(configuration["ElasticSearch:Url"]!))));

            // Scoped, so each request gets its own service instances, and they share that
            // request's unit of work.
            services.AddScoped<IAboutService, AboutService>();
            services.AddScoped<IAboutCategoryService, AboutCategoryService>();
            services.AddScoped<IAirSpringService, AirSpringService>();
            services.AddScoped<IBannerService, BannerService>();
            services.AddScoped<IBanner2Service, Banner2Service>();
            services.AddScoped<IBottomBannerService, BottomBannerService>();
            services.AddScoped<IContactService, ContactService>();
            services.AddScoped<IDocumentService, DocumentService>();
            services.AddScoped<IElasticSearchService, ElasticSearchService>();
            services.AddScoped<ILanguageService, LanguageService>();
            services.AddScoped<IMenuService, MenuService>();
            services.AddScoped<IMenuSubService, MenuSubService>();
            services.AddScoped<IProductCategoryService, ProductCategoryService>();
            services.AddScoped<IProductService, ProductService>();
            services.AddScoped<ISiteSettingService, SiteSettingService>();
            services.AddScoped<ISocialSettingService, SocialSettingService>();
            services.AddScoped<ITimelineService, TimelineService>();
            services.AddScoped<IVideoBannerService, VideoBannerService>();

            return services;
        }
    }
}
