/*
 * Contract for about entries. It has the same list, lookup, create, update and delete methods as
 * the other content services, plus three category queries: two by Guid category id and one by the
 * int CatId with a language.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.Abouts;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IAboutService
    {
        Task<Response<List<AboutDto>>> GetAllAsync();
        Task<Response<List<AboutDto>>> GetAllAsync(string lang);
        Task<Response<List<AboutDto>>> GetAllNoneAsync();
        Task<Response<List<AboutDto>>> GetAllNoneAsync(string lang);
        Task<Response<AboutDto>> GetByIdAsync(Guid id);
        Task<Response<AboutDto>> GetBySeoAsync(string seo);
        Task<Response<AboutDto>> CreateAsync(AboutAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(AboutUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
        Task<Response<List<AboutDto>>> GetAllByCategoryIdAsync(Guid catId);
        Task<Response<List<AboutDto>>> GetAllByCategoryIdAsync(Guid catId, string lang);
        Task<Response<List<AboutDto>>> GetAllByCategoryCatIdAsync(int id, string lang);
    }
}
