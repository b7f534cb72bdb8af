/*
 * Declares the asynchronous contract for documents, with every result wrapped in a Response.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.Documents;
using ECommerce.Entity.DTOs.Menus;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IDocumentService
    {
        Task<Response<List<DocumentDto>>> GetAllAsync();
        /// <summary>
        /// Each list read has a second overload that also takes a language string, while the
        /// single-item read by Guid has none.
        /// </summary>
        Task<Response<List<DocumentDto>>> GetAllAsync(string lang);
        Task<Response<List<DocumentDto>>> GetAllNoneAsync();
        Task<Response<List<DocumentDto>>> GetAllNoneAsync(string lang);
        Task<Response<DocumentDto>> GetByIdAsync(Guid id);
        Task<Response<DocumentDto>> CreateAsync(DocumentAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(DocumentUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
