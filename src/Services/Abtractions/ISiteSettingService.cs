/*
 * Declares asynchronous site setting operations, each returning its result inside a Response.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.SiteSettings;

namespace ECommerce.Service.Services.Abtractions
{
    public interface ISiteSettingService
    {
        Task<Response<List<SiteSettingDto>>> GetAllAsync();
        Task<Response<List<SiteSettingDto>>> GetAllNoneAsync();
        /// <summary>
        /// Returns a single setting without taking an id, next to GetByIdAsync, which needs a Guid.
        /// </summary>
        Task<Response<SiteSettingDto>> GetByNoneIdAsync();
        Task<Response<SiteSettingDto>> GetByIdAsync(Guid id);
        Task<Response<SiteSettingDto>> CreateAsync(SiteSettingAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(SiteSettingUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
