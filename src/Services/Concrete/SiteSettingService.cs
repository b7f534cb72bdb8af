/*
 * Manages site setting records through a unit of work. Each method fetches or builds SiteSetting
 * entities through a generic repository, saves changes with SaveAsync, and returns
 * AutoMapper-mapped DTOs or a bare status code inside a Response. Deletion is soft: records are
 * flagged rather than removed. The delete and update audit fields take the signed-in user's email
 * from the ClaimsPrincipal captured when the service is constructed. The read methods differ
 * mainly in whether they filter out soft-deleted rows.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.SiteSettings;
using ECommerce.Entity.DTOs.SocialSettings;
using ECommerce.Entity.Entities;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using System.Linq.Expressions;
using System.Security.Claims;

namespace ECommerce.Service.Services.Concrete;
public class SiteSettingService : ISiteSettingService
{
    private readonly IUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IImageHelper _imageHelper;
    /// <summary>
    /// Captured once in the constructor, so every call uses the user of the request that created
    /// this service.
    /// </summary>
    private readonly ClaimsPrincipal _user;

    public SiteSettingService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
        _httpContextAccessor = httpContextAccessor;
        _imageHelper = imageHelper;
        // Needs an active HttpContext when the service is built, because User is read from it
        // right away.
        _user = httpContextAccessor.HttpContext.User; //giriş yapmış kullanıcının bilgilerine ulaşabilmemizi sağlar
    }

    public async Task<Response<SiteSettingDto>> CreateAsync(SiteSettingAddDto addDto)
    {
        // The entity is built through its constructor rather than the mapper, so the argument
        // order must match the SiteSetting constructor.
        var entity = new SiteSetting(addDto.Title, addDto.Description, addDto.MailHost, addDto.MailUser, addDto.MailPasword, addDto.MailPort, addDto.MetaTitle, addDto.MetaDescription);

        await _unitOfWork.GetRepository<SiteSetting>().AddAsync(entity);
        await _unitOfWork.SaveAsync();
        return Response<SiteSettingDto>.Success(_mapper.Map<SiteSettingDto>(entity), 200);
    }

    public async Task<Response<NoContent>> DeleteAsync(Guid id)
    {
        var entity = await _unitOfWork.GetRepository<SiteSetting>().GetByIdAsync(id);
        if (entity is null)
            return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404); //Bulunamadı

       
        // Soft delete: the row stays stored with IsDeleted set. GetAllNoneAsync and
        // GetByNoneIdAsync skip it, while GetByIdAsync does not check the flag and can still
        // return it.
        entity.IsDeleted = true;
        entity.DeletedDate = DateTime.Now;
        entity.DeletedBy = _user.GetLoggedInEmail();

        // The flag change is written as an update, and nothing is committed until SaveAsync.
        await _unitOfWork.GetRepository<SiteSetting>().UpdateAsync(entity);
        await _unitOfWork.SaveAsync();
        return Response<NoContent>.Success(204);
    }

    public async Task<Response<List<SiteSettingDto>>> GetAllAsync()
    {
        // No filter is passed here, unlike in GetAllNoneAsync, so this method does not itself
        // exclude soft-deleted rows.
        var entities = await _unitOfWork.GetRepository<SiteSetting>().GetAllAsync();

       
        return Response<List<SiteSettingDto>>.Success(_mapper.Map<List<SiteSettingDto>>(entities), 200);
    }
    public async Task<Response<List<SiteSettingDto>>> GetAllNoneAsync()
    {
        var entities = await _unitOfWork.GetRepository<SiteSetting>().GetAllAsync(r => !r.IsDeleted);
        return Response<List<SiteSettingDto>>.Success(_mapper.Map<List<SiteSettingDto>>(entities), 200);
    }

    /// <summary>
    /// Returns the first live record; soft-deleted ones are skipped.
    /// </summary>
    public async Task<Response<SiteSettingDto>> GetByNoneIdAsync()
    {
        // With several live records, the result depends on the order the repository returns them
        // in, since none is imposed here.
        var entity = (await _unitOfWork.GetRepository<SiteSetting>().GetAllAsync(r => !r.IsDeleted)).FirstOrDefault();
        if (entity is null)
            return Response<SiteSettingDto>.Fail("Veri bulunamadı", 404); //Bulunamadı          
     

        return Response<SiteSettingDto>.Success(_mapper.Map<SiteSettingDto>(entity), 200);
    }
    public async Task<Response<SiteSettingDto>> GetByIdAsync(Guid id)
    {
        var entity = await _unitOfWork.GetRepository<SiteSetting>().GetAsync(x => x.Id == id);
        if (entity is null)
            return Response<SiteSettingDto>.Fail("Veri bulunamadı", 404); //Bulunamadı


        return Response<SiteSettingDto>.Success(_mapper.Map<SiteSettingDto>(entity), 200);
    }


    public async Task<Response<NoContent>> UpdateAsync(SiteSettingUpdateDto updateDto)
    {
        var userEmail = _user.GetLoggedInEmail();
        var oldEntity = await _unitOfWork.GetRepository<SiteSetting>().GetAsync(r => r.Id == updateDto.Id);
        if (oldEntity is null)
            return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404); //Bulunamadı

        // Writes the DTO onto the loaded entity and returns that same instance, so the existing
        // record is changed rather than a new one created.
        var entity = _mapper.Map(updateDto, oldEntity);
        // Audit fields are set after mapping, so whatever the mapper wrote to them is replaced.
        entity.ModifiedDate = DateTime.Now;
        entity.ModifiedBy = userEmail;



        await _unitOfWork.GetRepository<SiteSetting>().UpdateAsync(entity);
        await _unitOfWork.SaveAsync();
        return Response<NoContent>.Success(204);
    }
}
