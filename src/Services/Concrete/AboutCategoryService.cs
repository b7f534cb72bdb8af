/*
 * Manages about-category records through a unit of work. Each write method stamps the signed-in
 * user's email from the request claims, builds or updates the entity, saves through the unit of
 * work and wraps the result in a Response with an HTTP-style status code. Deletion is soft: it
 * sets IsDeleted and deletion stamps and keeps the row. The read methods differ in whether they
 * drop those rows and whether they filter by language. List reads sort in memory by Rank, then
 * Title, before mapping to DTOs, and the Seo slug is recomputed from Title and Lang on both create
 * and update.
 */
using AutoMapper;
using Microsoft.AspNetCore.Http;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.AboutCategories;
using ECommerce.Entity.Entities;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using ECommerce.Web.App_Classes;

namespace ECommerce.Service.Services.Concrete;

public class AboutCategoryService : IAboutCategoryService
{
    private readonly IUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IImageHelper _imageHelper;
    /// <summary>
    /// The request user, read from HttpContext.User in the constructor, so the service has to be
    /// constructed while an HTTP context is available.
    /// </summary>
    private readonly ClaimsPrincipal _user;

    public AboutCategoryService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
        _httpContextAccessor = httpContextAccessor;
        _imageHelper = imageHelper;
        _user = httpContextAccessor.HttpContext.User;
    }

    public async Task<Response<AboutCategoryDto>> CreateAsync(AboutCategoryAddDto addDto)
    {
        var userEmail = _user.GetLoggedInEmail();

        #region Seo
        // The slug is derived from Title and Lang, overwriting any Seo value the caller supplied
        // in the DTO.
        addDto.Seo = SeoLink.Seo(addDto.Title, addDto.Lang);
        #endregion

        // The creator's email is assigned after construction because the constructor takes only
        // the content fields.
        var result = new AboutCategory(addDto.Rank, addDto.Lang, addDto.Title, addDto.Description, addDto.Seo, addDto.CatId);
        result.CreatedBy = userEmail;
        await _unitOfWork.GetRepository<AboutCategory>().AddAsync(result);
        // Nothing is persisted until SaveAsync runs, and the returned DTO is mapped from the
        // entity after that save.
        await _unitOfWork.SaveAsync();

        return Response<AboutCategoryDto>.Success(_mapper.Map<AboutCategoryDto>(result), 200);
    }

    public async Task<Response<NoContent>> DeleteAsync(Guid id)
    {
        // The lookup is by id alone, so an already deleted record is found again and its deletion
        // stamps are overwritten.
        var result = await _unitOfWork.GetRepository<AboutCategory>().GetByIdAsync(id);
        if (result is null)
        {
            return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
        }
        // Soft delete: the row stays, and reads that filter on IsDeleted stop returning it.
        result.IsDeleted = true;
        result.DeletedDate = DateTime.Now;
        result.DeletedBy = _user.GetLoggedInEmail();

        await _unitOfWork.GetRepository<AboutCategory>().UpdateAsync(result);
        await _unitOfWork.SaveAsync();
        return Response<NoContent>.Success(204);
    }

    public async Task<Response<List<AboutCategoryDto>>> GetAllAsync()
    {
        var datas = await _unitOfWork.GetRepository<AboutCategory>().GetAllAsync();
        // Soft-deleted rows are included. The ordering runs in memory: ranks 2, 1, 1 with titles
        // B, C, A come out as (1,A), (1,C), (2,B).
        datas = datas.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
        return Response<List<AboutCategoryDto>>.Success(_mapper.Map<List<AboutCategoryDto>>(datas), 200);
    }

    public async Task<Response<List<AboutCategoryDto>>> GetAllAsync(string lang)
    {
        // Filters by language only, so deleted rows in that language are still returned.
        var datas = await _unitOfWork.GetRepository<AboutCategory>().GetAllAsync(r => r.Lang == lang);

        datas = datas.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

        return Response<List<AboutCategoryDto>>.Success(_mapper.Map<List<AboutCategoryDto>>(datas), 200);
    }

    public async Task<Response<List<AboutCategoryDto>>> GetAllNoneAsync()
    {
        // Drops soft-deleted rows across all languages.
        var datas = await _unitOfWork.GetRepository<AboutCategory>().GetAllAsync(r => r.IsDeleted == false);
        datas = datas.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
        return Response<List<AboutCategoryDto>>.Success(_mapper.Map<List<AboutCategoryDto>>(datas), 200);
    }

    public async Task<Response<List<AboutCategoryDto>>> GetAllNonDeletedAsync()
    {
        var datas = await _unitOfWork.GetRepository<AboutCategory>().GetAllAsync(r => r.IsDeleted == false);
        datas = datas.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
        return Response<List<AboutCategoryDto>>.Success(_mapper.Map<List<AboutCategoryDto>>(datas), 200);
    }

    public async Task<Response<List<AboutCategoryDto>>> GetAllNoneAsync(string lang)
    {
        // Applies both filters, so only live rows in the given language are returned.
        var datas = await _unitOfWork.GetRepository<AboutCategory>().GetAllAsync(r => r.IsDeleted == false && r.Lang == lang);

        datas = datas.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

        return Response<List<AboutCategoryDto>>.Success(_mapper.Map<List<AboutCategoryDto>>(datas), 200);
    }

    public async Task<Response<AboutCategoryDto>> GetByIdAsync(Guid id)
    {
        // A soft-deleted record counts as missing and yields 404.
        var result = await _unitOfWork.GetRepository<AboutCategory>().GetAsync(x => x.IsDeleted == false && x.Id == id);

        if (result is null)
        {
            return Response<AboutCategoryDto>.Fail("Veri bulunamadı", 404);
        }
        return Response<AboutCategoryDto>.Success(_mapper.Map<AboutCategoryDto>(result), 200);
    }

    public async Task<Response<AboutCategoryDto>> GetBySeoAsync(string seo)
    {
        // The slug must match exactly, and only non-deleted records are considered.
        var result = await _unitOfWork.GetRepository<AboutCategory>().GetAsync(x => x.IsDeleted == false && x.Seo == seo);

        if (result is null)
        {
            return Response<AboutCategoryDto>.Fail("Veri bulunamadı", 404);
        }
        return Response<AboutCategoryDto>.Success(_mapper.Map<AboutCategoryDto>(result), 200);
    }

    public async Task<Response<NoContent>> UpdateAsync(AboutCategoryUpdateDto updateDto)
    {
        var userEmail = _user.GetLoggedInEmail();

        // Deleted records cannot be updated and return 404 instead.
        var result = await _unitOfWork.GetRepository<AboutCategory>().GetAsync(r => r.IsDeleted == false && r.Id == updateDto.Id);

        if (result is null)
        {
            return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
        }
        // AutoMapper copies the DTO's mapped members onto the loaded entity in place rather than
        // creating a new one.
        _mapper.Map(updateDto, result);

        #region Seo
        // The slug is recomputed after mapping, so it follows a changed Title or Lang and replaces
        // whatever the mapping wrote.
        result.Seo = SeoLink.Seo(updateDto.Title, updateDto.Lang);
        #endregion

        // Uses local server time, the same as the deletion stamp.
        result.ModifiedDate = DateTime.Now;
        result.ModifiedBy = userEmail;

        await _unitOfWork.GetRepository<AboutCategory>().UpdateAsync(result);
        await _unitOfWork.SaveAsync();
        return Response<NoContent>.Success(204);
    }
}
