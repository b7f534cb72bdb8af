/*
 * Declares the asynchronous data contract for bottom banners, and every operation returns its
 * result inside a Response rather than as a bare DTO.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.BottomBanner;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IBottomBannerService
    {
        Task<Response<List<BottomBannerDto>>> GetAllAsync();
        Task<Response<List<BottomBannerDto>>> GetAllAsync(string lang);
        Task<Response<List<BottomBannerDto>>> GetAllNoneAsync();
        Task<Response<List<BottomBannerDto>>> GetAllNoneAsync(string lang);
        Task<Response<BottomBannerDto>> GetByIdAsync(Guid id);
        Task<Response<BottomBannerDto>> CreateAsync(BottomBannerAddDto addDto);
        /// <summary>
        /// Update and delete send back no payload, only a Response around NoContent.
        /// </summary>
        Task<Response<NoContent>> UpdateAsync(BottomBannerUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
