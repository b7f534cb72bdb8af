/*
 * Declares asynchronous read, create, update and delete operations for social settings, each
 * wrapped in a Response, and none of them takes a language string.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.SocialSettings;

namespace ECommerce.Service.Services.Abtractions
{
    public interface ISocialSettingService
    {
        Task<Response<List<SocialSettingDto>>> GetAllAsync();
        Task<Response<List<SocialSettingDto>>> GetAllNoneAsync();
        Task<Response<SocialSettingDto>> GetByIdAsync(Guid id);
        /// <summary>
        /// CreateAsync returns a SocialSettingDto inside its Response.
        /// </summary>
        Task<Response<SocialSettingDto>> CreateAsync(SocialSettingAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(SocialSettingUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
