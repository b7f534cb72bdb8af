/*
 * Registers AutoMapper maps in two directions: from each entity to its read DTO, and from each
 * update DTO onto an entity, matching properties by name. A read DTO that nests another DTO, such
 * as AboutDto.AboutCategory, is filled through the entity map declared beside it. No map here
 * starts from an add DTO, and AirSpring has only its read map.
 */
using AutoMapper;
using ECommerce.Entity.DTOs.AboutCategories;
using ECommerce.Entity.DTOs.Abouts;
using ECommerce.Entity.DTOs.AirSprings;
using ECommerce.Entity.DTOs.Banner;
using ECommerce.Entity.DTOs.Banner2;
using ECommerce.Entity.DTOs.BottomBanner;
using ECommerce.Entity.DTOs.Contacts;
using ECommerce.Entity.DTOs.Documents;
using ECommerce.Entity.DTOs.Languages;
using ECommerce.Entity.DTOs.Menus;
using ECommerce.Entity.DTOs.MenusSub;
using ECommerce.Entity.DTOs.ProductCategories;
using ECommerce.Entity.DTOs.Products;
using ECommerce.Entity.DTOs.SiteSettings;
using ECommerce.Entity.DTOs.SocialSettings;
using ECommerce.Entity.DTOs.Timelines;
using ECommerce.Entity.DTOs.VideoBanner;
using ECommerce.Entity.Entities;

namespace ECommerce.Service.AutoMapper
{
    /// <summary>
    /// Entity to DTO for every read, and update DTO onto the loaded entity for every update.
    /// </summary>
    public class MapProfile : Profile
    {
        /// <summary>
        /// These maps take effect once the profile is added to the mapper configuration, and the
        /// order of the calls does not matter.
        /// </summary>
        public MapProfile()
        {
            CreateMap<About, AboutDto>();
            // Mapping onto a loaded About overwrites each matching property, nulls included. The
            // audit fields and AboutCategory stay as they are because the DTO has no such members,
            // and Photo is skipped because About has no property to receive it.
            CreateMap<AboutUpdateDto, About>();
            CreateMap<AboutCategory, AboutCategoryDto>();
            CreateMap<AboutCategoryUpdateDto, AboutCategory>();
            CreateMap<Banner, BannerDto>();
            CreateMap<BannerUpdateDto, Banner>();
            CreateMap<Banner2, Banner2Dto>();
            CreateMap<Banner2UpdateDto, Banner2>();
            CreateMap<BottomBanner, BottomBannerDto>();
            CreateMap<BottomBannerUpdateDto, BottomBanner>();
            CreateMap<Contact, ContactDto>();
            CreateMap<ContactUpdateDto, Contact>();
            CreateMap<Document, DocumentDto>();
            CreateMap<DocumentUpdateDto, Document>();
            CreateMap<Language, LanguageDto>();
            CreateMap<LanguageUpdateDto, Language>();
            CreateMap<Menu, MenuDto>();
            CreateMap<MenuUpdateDto, Menu>();
            CreateMap<MenuSub, MenuSubDto>();
            CreateMap<MenuSubUpdateDto, MenuSub>();
            CreateMap<Product, ProductDto>();
            CreateMap<ProductUpdateDto, Product>();
            CreateMap<ProductCategory, ProductCategoryDto>();
            CreateMap<ProductCategoryUpdateDto, ProductCategory>();
            CreateMap<SiteSetting, SiteSettingDto>();
            CreateMap<SiteSettingUpdateDto, SiteSetting>();
            CreateMap<SocialSetting, SocialSettingDto>();
            CreateMap<SocialSettingUpdateDto, SocialSetting>();
            CreateMap<Timeline, TimelineDto>();
            CreateMap<TimelineUpdateDto, Timeline>();
            CreateMap<VideoBanner, VideoBannerDto>();
            CreateMap<VideoBannerUpdateDto, VideoBanner>();
            CreateMap<AirSpring, AirSpringDto>();
        }
    }
}
