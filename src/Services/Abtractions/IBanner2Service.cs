/*
 * Contract for the second banner set: Response-wrapped lists with an optional language filter,
 * lookup by Guid, and create, update and delete. Updates and deletes return NoContent.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.Banner2;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IBanner2Service
    {
        Task<Response<List<Banner2Dto>>> GetAllAsync();
        Task<Response<List<Banner2Dto>>> GetAllAsync(string lang);
        Task<Response<List<Banner2Dto>>> GetAllNoneAsync();
        Task<Response<List<Banner2Dto>>> GetAllNoneAsync(string lang);
        Task<Response<Banner2Dto>> GetByIdAsync(Guid id);
        Task<Response<Banner2Dto>> CreateAsync(Banner2AddDto addDto);
        Task<Response<NoContent>> UpdateAsync(Banner2UpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
