/*
 * Declares the asynchronous contract for sub-menu records, with each result wrapped in a Response.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.MenusSub;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IMenuSubService
    {
        Task<Response<List<MenuSubDto>>> GetAllAsync();
        Task<Response<List<MenuSubDto>>> GetAllAsync(string lang);
        Task<Response<List<MenuSubDto>>> GetAllNoneAsync();
        Task<Response<List<MenuSubDto>>> GetAllNoneAsync(string lang);
        Task<Response<MenuSubDto>> GetByIdAsync(Guid id);
        /// <summary>
        /// Looks up a single record by a seo string instead of a Guid.
        /// </summary>
        Task<Response<MenuSubDto>> GetBySeoAsync(string seo);
        Task<Response<MenuSubDto>> CreateAsync(MenuSubAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(MenuSubUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
        /// <summary>
        /// Filters by a category Guid, and a second overload adds a language string.
        /// </summary>
        Task<Response<List<MenuSubDto>>> GetAllByCategoryIdAsync(Guid catId);
        Task<Response<List<MenuSubDto>>> GetAllByCategoryIdAsync(Guid catId, string lang);
    }
}
