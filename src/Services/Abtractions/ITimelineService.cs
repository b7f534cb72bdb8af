/*
 * Declares the asynchronous timeline contract, with every result wrapped in a Response.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.Timelines;

namespace ECommerce.Service.Services.Abtractions
{
    public interface ITimelineService
    {
        Task<Response<List<TimelineDto>>> GetAllAsync();
        /// <summary>
        /// Both list reads pair a plain overload with one that takes a language string.
        /// </summary>
        Task<Response<List<TimelineDto>>> GetAllAsync(string lang);
        Task<Response<List<TimelineDto>>> GetAllNoneAsync();
        Task<Response<List<TimelineDto>>> GetAllNoneAsync(string lang);
        Task<Response<TimelineDto>> GetByIdAsync(Guid id);
        Task<Response<TimelineDto>> CreateAsync(TimelineAddDto addDto);
        /// <summary>
        /// Update and delete return only a Response around NoContent.
        /// </summary>
        Task<Response<NoContent>> UpdateAsync(TimelineUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
