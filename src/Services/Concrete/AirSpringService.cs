/*
 * Stores and lists AirSpring records through a unit of work, mapping entities to AirSpringDto.
 * Create builds the entity from the add DTO and saves it at once. The reads return either a capped
 * plain list or an AirSpringListDto that carries one page plus the total count and sort direction
 * a pager needs. Paging and search clamp pageSize to 20, while GetAllAsync2 passes it through
 * unchanged.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.AirSprings;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;

namespace ECommerce.Service.Services.Concrete
{
    public class AirSpringService : IAirSpringService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// Read from the request context in the constructor, so the service must be built inside a
        /// request.
        /// </summary>
        private readonly ClaimsPrincipal _user;

        public async Task<Response<AirSpringDto>> CreateAsync(AirSpringAddDto addDto)
        {

            // Arguments are passed by position, so their order must match the AirSpring
            // constructor's parameter list.
            var item = new Entity.Entities.AirSpring(addDto.OrderCode, addDto.OrderNo, addDto.ReferenceNo, addDto.Description, addDto.Weight, addDto.InsidePallet, addDto.PalletSize, addDto.OemTitle,
                addDto.OemNo, addDto.ManufacturerName, addDto.ManufacturerNo, addDto.Brand, addDto.PModel, addDto.VehicleType,
                addDto.VehicleClass, addDto.ProductionDate, addDto.ImgUrl1, addDto.ImgUrl2, addDto.ImgUrl3, addDto.ImgUrl4);

            await _unitOfWork.GetRepository<Entity.Entities.AirSpring>().AddAsync(item);
            await _unitOfWork.SaveAsync();

            return Response<AirSpringDto>.Success(_mapper.Map<AirSpringDto>(item), 200);
        }

        public AirSpringService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _user = _httpContextAccessor.HttpContext.User;
        }

        public async Task<List<AirSpringDto>> GetAllAsync()
        {
            var items = await _unitOfWork.GetRepository<Entity.Entities.AirSpring>().GetAllAsync();
            // Loads every row, then keeps the 1000 with the highest OrderNo; no IsDeleted filter
            // is applied.
            items = items.OrderByDescending(r => r.OrderNo).Take(1000).ToList();

            return _mapper.Map<List<AirSpringDto>>(items);
        }

        public async Task<List<AirSpringDto>> GetAllAsync2(int currentPage = 1, int pageSize = 3, bool isAscending = false)
        {
            // The sort field is fixed to "Id"; the direction follows isAscending.
            var items = await _unitOfWork.GetRepository<Entity.Entities.AirSpring>().GetAllPaginationAsync("Id", currentPage, pageSize, isAscending);

            return _mapper.Map<List<AirSpringDto>>(items);
        }

        public async Task<AirSpringListDto> GetAllByPagingAsync(int currentPage = 1, int pageSize = 3, bool isAscending = false)
        {

            // Example: a request for 50 per page becomes 20; values of 20 or less pass through.
            pageSize = pageSize > 20 ? 20 : pageSize;

            // Counts the whole table, not just the returned page, so the pager can work out the
            // page count.
            var itemCount = await _unitOfWork.GetRepository<Entity.Entities.AirSpring>().CountAsync();
            // The sort is by CreatedDate, in the direction the caller asks for.
            var items = await _unitOfWork.GetRepository<Entity.Entities.AirSpring>().GetAllPaginationAsync("CreatedDate", currentPage, pageSize, isAscending);

            return new AirSpringListDto()
            {
                AirSprings = items,
                CurrentPage = currentPage,
                PageSize = pageSize,
                TotalCount = itemCount,
                IsAscending = isAscending
            };
        }

        public async Task<AirSpringListDto> SearchAsync(string keyword, int currentPage = 1, int pageSize = 3, bool isAscending = false)
        {
            pageSize = pageSize > 20 ? 20 : pageSize;

            // Matching runs in the repository query across seven text fields; paging then happens
            // in memory on the full match list.
            var items = await _unitOfWork.GetRepository<Entity.Entities.AirSpring>().GetAllAsync(a => !a.IsDeleted && (a.OemTitle.Contains(keyword) || a.OemNo.Contains(keyword) || a.OrderCode.Contains(keyword) || a.OrderNo.Contains(keyword) || a.Brand.Contains(keyword) || a.PModel.Contains(keyword) || a.ReferenceNo.Contains(keyword)));

            // Example: with 45 matches, pageSize 20 and currentPage 3, this skips 40 and takes the
            // last 5, newest first unless isAscending is set.
            var pagedItems = isAscending ? items.OrderBy(a => a.CreatedDate).Skip((currentPage - 1) * pageSize).Take(pageSize).ToList() : items.OrderByDescending(a => a.CreatedDate).Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();

            // TotalCount here is the match count before paging, 45 in the example above.
            return new AirSpringListDto()
            {
                AirSprings = pagedItems,
                CurrentPage = currentPage,
                PageSize = pageSize,
                TotalCount = items.Count,
                IsAscending = isAscending
            };
        }
    }
}
