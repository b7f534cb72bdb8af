/*
 * Declares asynchronous contact operations, each wrapping its result in a Response, and none of
 * them takes a language string.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.Contacts;
using ECommerce.Entity.DTOs.Menus;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IContactService
    {
        Task<Response<List<ContactDto>>> GetAllAsync();
        Task<Response<List<ContactDto>>> GetAllNoneAsync();
        Task<Response<ContactDto>> GetByIdAsync(Guid id);
        /// <summary>
        /// Takes no id, yet returns a single contact, unlike GetByIdAsync above it.
        /// </summary>
        Task<Response<ContactDto>> GetByNoneIdAsync();
        Task<Response<ContactDto>> CreateAsync(ContactAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(ContactUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
