/*
 * Contract for banners that matches IBanner2Service method for method: lists with or without a
 * language, GetAllNone variants, lookup by Guid, and create, update and delete.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.Banner;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IBannerService
    {
        Task<Response<List<BannerDto>>> GetAllAsync();
        Task<Response<List<BannerDto>>> GetAllAsync(string lang);
        Task<Response<List<BannerDto>>> GetAllNoneAsync();
        Task<Response<List<BannerDto>>> GetAllNoneAsync(string lang);
        Task<Response<BannerDto>> GetByIdAsync(Guid id);
        Task<Response<BannerDto>> CreateAsync(BannerAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(BannerUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
