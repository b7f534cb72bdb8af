/*
 * Manages social link settings with the same unit-of-work flow as the site settings. Entities are
 * created, soft-deleted, read and updated through a generic repository, committed with SaveAsync,
 * and returned as AutoMapper-mapped DTOs inside a Response. Both list reads sort by Rank and then
 * Title before mapping, so callers receive records in display order. Audit emails come from the
 * user captured at construction.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.SocialSettings;
using ECommerce.Entity.Entities;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using System.Linq.Expressions;
using System.Security.Claims;

namespace ECommerce.Service.Services.Concrete;
public class SocialSettingService : ISocialSettingService
{
    private readonly IUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IImageHelper _imageHelper;
    /// <summary>
    /// Read from the current request when the service is built. DeleteAsync and UpdateAsync use it
    /// for the audit emails.
    /// </summary>
    private readonly ClaimsPrincipal _user;

    public SocialSettingService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
        _httpContextAccessor = httpContextAccessor;
        _imageHelper = imageHelper;
        // Requires an HttpContext at construction, since User is read immediately.
        _user = httpContextAccessor.HttpContext.User; //giriş yapmış kullanıcının bilgilerine ulaşabilmemizi sağlar
    }

    public async Task<Response<SocialSettingDto>> CreateAsync(SocialSettingAddDto addDto)
    {
        // The mapper is not used for creation, so the argument order must match the SocialSetting
        // constructor.
        var entity = new SocialSetting(addDto.Rank, addDto.Title, addDto.IconTitle, addDto.Desc, addDto.Url, addDto.Icon);

        await _unitOfWork.GetRepository<SocialSetting>().AddAsync(entity);
        await _unitOfWork.SaveAsync();
        return Response<SocialSettingDto>.Success(_mapper.Map<SocialSettingDto>(entity), 200);
    }

    public async Task<Response<NoContent>> DeleteAsync(Guid id)
    {
        var entity = await _unitOfWork.GetRepository<SocialSetting>().GetByIdAsync(id);
        if (entity is null)
            return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404); //Bulunamadı

       
        // Soft delete: the record is kept with IsDeleted set. GetAllNoneAsync hides it, while
        // GetAllAsync and GetByIdAsync pass no IsDeleted filter.
        entity.IsDeleted = true;
        entity.DeletedDate = DateTime.Now;
        entity.DeletedBy = _user.GetLoggedInEmail();

        await _unitOfWork.GetRepository<SocialSetting>().UpdateAsync(entity);
        await _unitOfWork.SaveAsync();
        return Response<NoContent>.Success(204);
    }

    public async Task<Response<List<SocialSettingDto>>> GetAllAsync()
    {
        var entities = await _unitOfWork.GetRepository<SocialSetting>().GetAllAsync();
        // Sorted in memory after loading, with lower Rank first and Title breaking ties. For
        // example, (2,"A"), (1,"Z"), (1,"B") become (1,"B"), (1,"Z"), (2,"A").
        entities = entities.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

       
        return Response<List<SocialSettingDto>>.Success(_mapper.Map<List<SocialSettingDto>>(entities), 200);
    }
    public async Task<Response<List<SocialSettingDto>>> GetAllNoneAsync()
    {
        // Only records not flagged as deleted are requested; the same Rank-then-Title order is
        // applied afterwards.
        var entities = await _unitOfWork.GetRepository<SocialSetting>().GetAllAsync(r => !r.IsDeleted);

        entities = entities.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
        return Response<List<SocialSettingDto>>.Success(_mapper.Map<List<SocialSettingDto>>(entities), 200);
    }

    public async Task<Response<SocialSettingDto>> GetByIdAsync(Guid id)
    {
        var entity = await _unitOfWork.GetRepository<SocialSetting>().GetAsync(x => x.Id == id);
        if (entity is null)
            return Response<SocialSettingDto>.Fail("Veri bulunamadı", 404); //Bulunamadı


        return Response<SocialSettingDto>.Success(_mapper.Map<SocialSettingDto>(entity), 200);
    }


    public async Task<Response<NoContent>> UpdateAsync(SocialSettingUpdateDto updateDto)
    {
        // The email is read before the lookup but is only used if the record exists.
        var userEmail = _user.GetLoggedInEmail();

        var oldEntity = await _unitOfWork.GetRepository<SocialSetting>().GetAsync(r => r.Id == updateDto.Id);
        if (oldEntity is null)
            return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404); //Bulunamadı

        // Writes the DTO onto the loaded instance and returns it, so the existing record is the
        // one updated. The audit fields are stamped afterwards, so they override anything the
        // mapping set.
        var entity = _mapper.Map(updateDto, oldEntity);
        entity.ModifiedDate = DateTime.Now;
        entity.ModifiedBy = userEmail;



        await _unitOfWork.GetRepository<SocialSetting>().UpdateAsync(entity);
        await _unitOfWork.SaveAsync();
        return Response<NoContent>.Success(204);
    }
}
