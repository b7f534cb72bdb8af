/*
 * Declares asynchronous video banner operations, each returning its result inside a Response
 * wrapper.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.VideoBanner;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IVideoBannerService
    {
        Task<Response<List<VideoBannerDto>>> GetAllAsync();
        /// <summary>
        /// Both list reads have an overload that takes a language string, while GetByIdAsync has
        /// none.
        /// </summary>
        Task<Response<List<VideoBannerDto>>> GetAllAsync(string lang);
        Task<Response<List<VideoBannerDto>>> GetAllNoneAsync();
        Task<Response<List<VideoBannerDto>>> GetAllNoneAsync(string lang);
        Task<Response<VideoBannerDto>> GetByIdAsync(Guid id);
        Task<Response<VideoBannerDto>> CreateAsync(VideoBannerAddDto addDto);
        /// <summary>
        /// Update and delete return only a Response of NoContent.
        /// </summary>
        Task<Response<NoContent>> UpdateAsync(VideoBannerUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
