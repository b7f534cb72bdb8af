/*
 * Contract for air-spring records. Unlike the other services, its list methods return plain
 * results rather than Response, and paging defaults to page 1, three per page, with isAscending
 * false.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.AirSprings;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IAirSpringService
    {
        Task<Response<AirSpringDto>> CreateAsync(AirSpringAddDto addDto);
        Task<List<AirSpringDto>> GetAllAsync();
        Task<List<AirSpringDto>> GetAllAsync2(int currentPage = 1, int pageSize = 3, bool isAscending = false);
        Task<AirSpringListDto> GetAllByPagingAsync(int currentPage = 1, int pageSize = 3, bool isAscending = false);
        Task<AirSpringListDto> SearchAsync(string keyword, int currentPage = 1, int pageSize = 3, bool isAscending = false);
    }
}
