/*
 * Manages navigation menu records: creating, soft-deleting, updating, fetching one and returning
 * many filtered lists. Each list method loads matching rows through the unit of work's repository,
 * then orders them by Rank and Title in memory before mapping them to MenuDto, so every list comes
 * back in the same order. The filters combine up to three conditions: not soft-deleted, a given
 * language code, and the sub-menu or product-menu flag. Write methods stamp the current user's
 * email, taken from the principal captured in the constructor, and commit with SaveAsync.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.Menus;
using ECommerce.Entity.Entities;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace ECommerce.Service.Services.Concrete
{
    public class MenuService : IMenuService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        private readonly ClaimsPrincipal _user;
        /// <summary>
        /// As in LanguageService, the user is read once from the current HttpContext, which must
        /// exist when the service is built.
        /// </summary>
        public MenuService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            _user = httpContextAccessor.HttpContext.User;
        }
        public async Task<Response<MenuDto>> CreateAsync(MenuAddDto addDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            // The constructor takes the eight values in this order. CreatedBy is set separately
            // afterwards, so the creating user is stored with the record.
            Entity.Entities.Menu menu = new Entity.Entities.Menu(addDto.Rank,addDto.Lang, addDto.Title, addDto.Controller, addDto.Actions, addDto.Seo, addDto.IsSubMenu, addDto.IsProductMenu);
            menu.CreatedBy = userEmail;
            await _unitOfWork.GetRepository<Entity.Entities.Menu>().AddAsync(menu);
            await _unitOfWork.SaveAsync();
            return Response<MenuDto>.Success(_mapper.Map<MenuDto>(menu), 200);
        }

        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            // This is a soft delete: the menu stays stored, flagged and stamped with the time and
            // user, so the non-deleted lists, GetByIdAsync and UpdateAsync all skip it afterwards.
            Entity.Entities.Menu? menu = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetByIdAsync(id);
            if (menu is null) return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            menu.IsDeleted = true;
            menu.DeletedDate = DateTime.Now;
            menu.DeletedBy = _user.GetLoggedInEmail();
            await _unitOfWork.GetRepository<Entity.Entities.Menu>().UpdateAsync(menu);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
        public async Task<Response<List<MenuDto>>> GetAllAsync()
        {
            // Loads every menu in every language, soft-deleted ones included.
            var result = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAllAsync();
            // Ordered by Rank, then Title, as in the other listings. For example ranks 2 "B", 1 "Z",
            // 1 "A" come out as 1 "A", 1 "Z", 2 "B".
            result = result.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList(); 
            return Response<List<MenuDto>>.Success(_mapper.Map<List<MenuDto>>(result), 200);
        }

        public async Task<Response<List<MenuDto>>> GetAllAsync(string lang)
        {
            // Filters on language only, so soft-deleted menus in that language are still listed.
            var result = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAllAsync(r => r.Lang == lang);
            result = result.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<MenuDto>>.Success(_mapper.Map<List<MenuDto>>(result), 200);
        }

        public async Task<Response<List<MenuDto>>> GetAllNoneAsync()
        {
            // Same filter and ordering as GetAllNonDeletedAsync below. Both return only menus
            // whose IsDeleted is false.
            var result = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAllAsync(r => !r.IsDeleted);
            result = result.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<MenuDto>>.Success(_mapper.Map<List<MenuDto>>(result), 200);
        }

        public async Task<Response<List<MenuDto>>> GetAllNonDeletedAsync()
        {
            var result = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAllAsync(r => !r.IsDeleted);
            result = result.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<MenuDto>>.Success(_mapper.Map<List<MenuDto>>(result), 200);
        }

        public async Task<Response<List<MenuDto>>> GetAllNoneAsync(string lang)
        {
            // Both conditions must hold. For lang "en", a live "en" menu is kept, while a deleted
            // "en" menu and a live "tr" menu are dropped.
            var result = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAllAsync(r => !r.IsDeleted && r.Lang == lang);
            result = result.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<MenuDto>>.Success(_mapper.Map<List<MenuDto>>(result), 200);
        }


        public async Task<Response<MenuDto>> GetByIdAsync(Guid id)
        {
            // Unlike the language lookup, a soft-deleted menu counts as missing here and yields
            // 404.
            var entity = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAsync(x=>!x.IsDeleted && x.Id == id);
            if (entity is null) return Response<MenuDto>.Fail("Veri bulunamadı", 404);
            return Response<MenuDto>.Success(_mapper.Map<MenuDto>(entity), 200);
        }

        public async Task<Response<NoContent>> UpdateAsync(MenuUpdateDto updateDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            // The same non-deleted filter applies here, so a deleted menu cannot be edited and
            // returns 404 instead.
            var entity = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAsync(r => !r.IsDeleted && r.Id == updateDto.Id);
            if (entity is null) return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);

            // Map copies the DTO's values onto the loaded entity in place. The audit stamps come
            // after it so the mapping cannot replace them.
            _mapper.Map(updateDto, entity);
            entity.ModifiedDate = DateTime.Now;
            entity.ModifiedBy = userEmail;
            await _unitOfWork.GetRepository<Entity.Entities.Menu>().UpdateAsync(entity);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }

        public async Task<Response<List<MenuDto>>> GetAllNoneIsSubMenuAsync()
        {
            // Keeps only live menus whose IsSubMenu flag is true, ordered like the other lists.
            var result = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAllAsync(r => !r.IsDeleted && r.IsSubMenu == true);
            result = result.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<MenuDto>>.Success(_mapper.Map<List<MenuDto>>(result), 200);
        }

        public async Task<Response<List<MenuDto>>> GetAllNoneIsSubMenuAsync(string lang)
        {
            // Adds the language condition to the sub-menu filter, so all three checks must pass
            // for a menu to be listed.
            var result = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAllAsync(r => !r.IsDeleted && r.IsSubMenu==true && r.Lang==lang);
            result = result.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<MenuDto>>.Success(_mapper.Map<List<MenuDto>>(result), 200);
        }

        public async Task<Response<List<MenuDto>>> GetAllNoneIsProductMenuAsync()
        {
            // Same pattern with the IsProductMenu flag: only live product menus, in Rank then
            // Title order.
            var result = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAllAsync(r => !r.IsDeleted && r.IsProductMenu == true);
            result = result.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<MenuDto>>.Success(_mapper.Map<List<MenuDto>>(result), 200);
        }

        public async Task<Response<List<MenuDto>>> GetAllNoneIsProductMenuAsync(string lang)
        {
            // Language-scoped version of the product-menu list. A menu marked as both sub-menu and
            // product menu appears here and also in the sub-menu list for the same language.
            var result = await _unitOfWork.GetRepository<Entity.Entities.Menu>().GetAllAsync(r => !r.IsDeleted && r.IsProductMenu == true && r.Lang == lang);
            result = result.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<MenuDto>>.Success(_mapper.Map<List<MenuDto>>(result), 200);
        }
    }
}
