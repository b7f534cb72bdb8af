/*
 * Creates, reads, updates and soft-deletes MenuSub records, each grouped under a parent Menu
 * through MenuId and carrying a language code. Every method goes through the unit of work's
 * MenuSub repository, maps entities to MenuSubDto and wraps the outcome in a Response with an
 * HTTP-style status code. Writes call SaveAsync after the repository call, and stamp the email of
 * the user captured at construction. The Seo slug is rebuilt from Title and Lang on create, update
 * and delete. The GetAllNoneAsync, GetByIdAsync, GetBySeoAsync and GetAllByCategoryIdAsync methods
 * skip soft-deleted rows, while both GetAllAsync overloads return them too.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.MenusSub;
using ECommerce.Entity.Entities;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using ECommerce.Web.App_Classes;
using Microsoft.AspNetCore.Http;


namespace ECommerce.Service.Services.Concrete;

public class MenuSubService : IMenuSubService
{
    private readonly IUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;

    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IImageHelper _imageHelper;

    /// <summary>
    /// Captured once in the constructor, so every call on this instance uses the user of the
    /// request that created it.
    /// </summary>
    private readonly System.Security.Claims.ClaimsPrincipal _user;
    public MenuSubService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;

        _httpContextAccessor = httpContextAccessor;
        _imageHelper = imageHelper;

        // The service must be constructed inside a request, because HttpContext is dereferenced
        // here.
        _user = httpContextAccessor.HttpContext.User;
    }

    public async Task<Response<MenuSubDto>> CreateAsync(MenuSubAddDto addDto)
    {
        var userEmail = _user.GetLoggedInEmail();

        // The slug is derived from Title and Lang and overwrites any Seo value sent in addDto,
        // which is itself modified.
        addDto.Seo = addDto.Title.Seo(addDto.Lang);
        var entity = new MenuSub(addDto.MenuId, addDto.Rank, addDto.Lang, addDto.Title, addDto.Controller, addDto.Actions, addDto.Seo);
        entity.CreatedBy = userEmail;
        await _unitOfWork.GetRepository<MenuSub>().AddAsync(entity);
        await _unitOfWork.SaveAsync();
        var map = _mapper.Map<MenuSubDto>(entity);
        return Response<MenuSubDto>.Success(map, 200);
    }

    public async Task<Response<NoContent>> DeleteAsync(Guid id)
    {
        // The lookup has no IsDeleted filter, so deleting an entry that is already deleted
        // succeeds again with 204 and overwrites DeletedDate and DeletedBy.
        var entity = await _unitOfWork.GetRepository<MenuSub>().GetByIdAsync(id);

        if (entity is null)
        {
            return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
        }

        entity.Seo = entity.Title.Seo(entity.Lang);
        // The row is only flagged, so it still shows up in both GetAllAsync overloads.
        entity.IsDeleted = true;
        entity.DeletedDate = DateTime.Now;
        entity.DeletedBy = _user.GetLoggedInEmail();
        await _unitOfWork.GetRepository<MenuSub>().UpdateAsync(entity);
        await _unitOfWork.SaveAsync();

        return Response<NoContent>.Success(204);
    }

    public async Task<Response<List<MenuSubDto>>> GetAllAsync()
    {
        // Menu is loaded with each entry because the sort below reads Menu.Rank.
        var entities = await _unitOfWork.GetRepository<MenuSub>().
            GetAllAsync(null,r => r.Menu);

        // Entries are grouped by their parent menu's rank, then by language, own rank and title.
        // For example, with parent ranks 1 and 2, every child of the rank-1 menu comes first, and
        // within it "en" entries precede "tr" entries.
        entities = entities.OrderBy(x => x.Menu.Rank).
            ThenBy(c => c.Lang).
            ThenBy(r => r.Rank).
            ThenBy(b => b.Title).
            ToList();
        
        var map=_mapper.Map<List<MenuSubDto>>(entities);
        return Response<List<MenuSubDto>>.Success(map, 200);
    }

    public async Task<Response<List<MenuSubDto>>> GetAllAsync(string lang)
    {
        // Deleted entries are included, and Menu is not loaded, unlike the parameterless overload.
        var entities = await _unitOfWork.GetRepository<MenuSub>().
            GetAllAsync(r => r.Lang == lang);

        entities = entities.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

        var map=_mapper.Map<List<MenuSubDto>>(entities);
        return Response<List<MenuSubDto>>.Success(map, 200);
    }

    /// <summary>
    /// Returns the live entries, ordered by rank and then title.
    /// </summary>
    public async Task<Response<List<MenuSubDto>>> GetAllNoneAsync()
    {
        var entities = await _unitOfWork.GetRepository<MenuSub>().
            GetAllAsync(r=> r.IsDeleted==false);

        entities = entities.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

        var map=_mapper.Map<List<MenuSubDto>>(entities);
        return Response<List<MenuSubDto>>.Success(map, 200);
    }

    public async Task<Response<List<MenuSubDto>>> GetAllNoneAsync(string lang)
    {
        var entities = await _unitOfWork.GetRepository<MenuSub>().
            GetAllAsync(r=> r.IsDeleted==false && r.Lang==lang);

        entities = entities.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

        var map=_mapper.Map<List<MenuSubDto>>(entities);
        return Response<List<MenuSubDto>>.Success(map, 200);
    }

    public async Task<Response<MenuSubDto>> GetByIdAsync(Guid id)
    {
        // A missing entry and a soft-deleted entry both return the same 404 response.
        var entity = await _unitOfWork.GetRepository<MenuSub>().GetAsync(x=> x.IsDeleted==false && x.Id==id,r=>r.Menu);
        if (entity is null)
        {
            return Response<MenuSubDto>.Fail("Veri bulunamadı", 404);
        }
        return Response<MenuSubDto>.Success(_mapper.Map<MenuSubDto>(entity), 200);
    }

    public async Task<Response<MenuSubDto>> GetBySeoAsync(string seo)
    {
        // This matches the slug stored by CreateAsync or UpdateAsync, so the caller must pass the
        // Seo-transformed title, not the raw title.
        var entity = await _unitOfWork.GetRepository<MenuSub>().GetAsync(x=> x.IsDeleted==false && x.Seo==seo,r=>r.Menu);
        if (entity is null)
        {
            return Response<MenuSubDto>.Fail("Veri bulunamadı", 404);
        }
        return Response<MenuSubDto>.Success(_mapper.Map<MenuSubDto>(entity), 200);
    }

    public async Task<Response<NoContent>> UpdateAsync(MenuSubUpdateDto updateDto)
    {
        var userEmail = _user.GetLoggedInEmail();

        // Only live entries can be updated, so an update to a soft-deleted entry returns 404.
        var entity = await _unitOfWork.GetRepository<MenuSub>().
            GetAsync(r => r.IsDeleted == false && r.Id == updateDto.Id);

        if (entity is null)
        {
            return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
        }

        // The update values are copied onto the loaded entity.
        _mapper.Map(updateDto,entity);

        // This is set after the mapping so the slug follows the new Title and Lang, whatever the
        // mapping wrote into Seo.
        entity.Seo = updateDto.Title.Seo(updateDto.Lang);
        entity.ModifiedDate = DateTime.Now;
        entity.ModifiedBy = userEmail;

        await _unitOfWork.GetRepository<MenuSub>().UpdateAsync(entity);
        await _unitOfWork.SaveAsync();

        return Response<NoContent>.Success(204);
    }
    public async Task<Response<List<MenuSubDto>>> GetAllByCategoryIdAsync(Guid catId)
    {
        // catId is compared with MenuId, so it selects children of one parent menu.
        var entities = await _unitOfWork.GetRepository<MenuSub>().GetAllAsync(c=> c.IsDeleted==false && c.MenuId==catId,r=>r.Menu);

        entities = entities.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

        var map=_mapper.Map<List<MenuSubDto>>(entities);
        return Response<List<MenuSubDto>>.Success(map, 200);
    }

    public async Task<Response<List<MenuSubDto>>> GetAllByCategoryIdAsync(Guid catId, string lang)
    {
        // This is the same as the one-argument overload, with results also limited to one
        // language.
        var entities = await _unitOfWork.GetRepository<MenuSub>().GetAllAsync(c=> c.IsDeleted==false && c.MenuId==catId && c.Lang==lang,r=>r.Menu);

        entities = entities.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

        var map=_mapper.Map<List<MenuSubDto>>(entities);
        return Response<List<MenuSubDto>>.Success(map, 200);
    }
}
