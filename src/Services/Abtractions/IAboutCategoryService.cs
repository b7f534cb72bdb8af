/*
 * Contract for about-category reads and writes, with results wrapped in Response. It mirrors
 * DocumentService's set of methods, where GetAllNone adds an IsDeleted filter and GetAll does not.
 * It also adds GetAllNonDeletedAsync and a lookup by seo text.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.AboutCategories;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IAboutCategoryService
    {
        Task<Response<List<AboutCategoryDto>>> GetAllAsync();
        Task<Response<List<AboutCategoryDto>>> GetAllAsync(string lang);
        Task<Response<List<AboutCategoryDto>>> GetAllNoneAsync();
        Task<Response<List<AboutCategoryDto>>> GetAllNoneAsync(string lang);
        Task<Response<List<AboutCategoryDto>>> GetAllNonDeletedAsync();
        Task<Response<AboutCategoryDto>> GetByIdAsync(Guid id);
        Task<Response<AboutCategoryDto>> GetBySeoAsync(string seo);
        Task<Response<AboutCategoryDto>> CreateAsync(AboutCategoryAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(AboutCategoryUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
