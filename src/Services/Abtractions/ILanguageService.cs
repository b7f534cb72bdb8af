/*
 * Declares asynchronous operations on language records, each returning a result wrapped in a
 * Response.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.Languages;

namespace ECommerce.Service.Services.Abtractions
{
    public interface ILanguageService
    {
        Task<Response<List<LanguageDto>>> GetAllAsync();
        /// <summary>
        /// Its name points to non-deleted records and it sits beside the unfiltered GetAllAsync,
        /// but neither of them takes a language string.
        /// </summary>
        Task<Response<List<LanguageDto>>> GetAllNonDeletedAsync();
        Task<Response<LanguageDto>> GetByIdAsync(Guid id);
        Task<Response<LanguageDto>> CreateAsync(LanguageAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(LanguageUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
