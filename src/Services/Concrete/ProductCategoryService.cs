/*
 * Manages product categories through a unit of work. Each write builds or loads a ProductCategory
 * entity, stamps its audit fields with the signed-in user's email, saves through the unit of work,
 * and wraps the outcome in a Response with an HTTP-style status code. Reads fetch entities through
 * the same generic repository, sort them by Rank and then Title, and map them to
 * ProductCategoryDto with AutoMapper. Deletion only flags a row, so the list methods differ in
 * whether they include flagged rows and whether they filter by language.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.ProductCategories;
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
    public class ProductCategoryService : IProductCategoryService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        /// <summary>
        /// Captured once in the constructor, so every method attributes its changes to the user of
        /// the request that created this service instance.
        /// </summary>
        private readonly ClaimsPrincipal _user;

        public ProductCategoryService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            // HttpContext is dereferenced here, so constructing the service where it is null
            // throws a NullReferenceException.
            _user = _httpContextAccessor.HttpContext.User;
        }

        public async Task<Response<ProductCategoryDto>> CreateAsync(ProductCategoryAddDto addDto)
        {
            // The entity's properties come from its constructor arguments; only CreatedBy is set
            // afterwards, from the current user's claims.
            var email = _user.GetLoggedInEmail();
            var model = new ProductCategory(addDto.Lang, addDto.Title, addDto.Description,
                addDto.MetaTitle, addDto.MetaDescription, addDto.Rank, addDto.Title2, addDto.CatId);
            model.CreatedBy = email;
            await _unitOfWork.GetRepository<ProductCategory>().AddAsync(model);
            await _unitOfWork.SaveAsync();
            return Response<ProductCategoryDto>.Success(_mapper.Map<ProductCategoryDto>(model), 200);
        }

        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            // A missing id returns 404 before anything is changed or saved.
            var data = await _unitOfWork.GetRepository<ProductCategory>().GetByIdAsync(id);
            if (data == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            // The row is kept rather than removed; it is only flagged as deleted, with the time
            // and the deleting user's email.
            data.IsDeleted = true;
            data.DeletedDate = DateTime.Now;
            data.DeletedBy = _user.GetLoggedInEmail();
            await _unitOfWork.GetRepository<ProductCategory>().UpdateAsync(data);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }

        public async Task<Response<List<ProductCategoryDto>>> GetAllAsync()
        {
            // This overload applies no filter, so it returns rows flagged as deleted and rows in
            // every language.
            var data = await _unitOfWork.GetRepository<ProductCategory>().GetAllAsync();
            // Sorting happens in memory after loading, and ties on Rank fall back to Title. For
            // example, ranks 2, 1, 1 with titles C, B, A come out as A (1), B (1), C (2).
            data = data.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<ProductCategoryDto>>.Success(_mapper.Map<List<ProductCategoryDto>>(data), 200);
        }

        public async Task<Response<List<ProductCategoryDto>>> GetAllAsync(string lang)
        {
            var data = await _unitOfWork.GetRepository<ProductCategory>().GetAllAsync(r => r.Lang == lang);
            data = data.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<ProductCategoryDto>>.Success(_mapper.Map<List<ProductCategoryDto>>(data), 200);
        }

        public async Task<Response<List<ProductCategoryDto>>> GetAllNoneAsync()
        {
            // Excludes rows whose IsDeleted flag is set. The overload below also restricts the
            // result to one language.
            var data = await _unitOfWork.GetRepository<ProductCategory>().GetAllAsync(r => r.IsDeleted == false);
            data = data.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<ProductCategoryDto>>.Success(_mapper.Map<List<ProductCategoryDto>>(data), 200);
        }

        public async Task<Response<List<ProductCategoryDto>>> GetAllNoneAsync(string lang)
        {
            var data = await _unitOfWork.GetRepository<ProductCategory>().GetAllAsync(r => r.IsDeleted == false && r.Lang == lang);
            data = data.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<ProductCategoryDto>>.Success(_mapper.Map<List<ProductCategoryDto>>(data), 200);
        }

        public async Task<Response<ProductCategoryDto>> GetByIdAsync(Guid id)
        {
            // There is no IsDeleted filter here, so a soft-deleted category can still be fetched
            // by id.
            var data = await _unitOfWork.GetRepository<ProductCategory>().GetAsync(x => x.Id == id);
            if (data == null)
            {
                return Response<ProductCategoryDto>.Fail("Veri bulunamadı", 404);
            }

            return Response<ProductCategoryDto>.Success(_mapper.Map<ProductCategoryDto>(data), 200);
        }

        public async Task<Response<NoContent>> UpdateAsync(ProductCategoryUpdateDto updateDto)
        {
            string userEmail = _user.GetLoggedInEmail();
            var model = await _unitOfWork.GetRepository<ProductCategory>().GetAsync(r => r.Id == updateDto.Id);
            if (model == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }

            // AutoMapper copies the DTO's values onto the loaded entity in place. The audit fields
            // are assigned after the mapping, so they override anything the mapping wrote to them.
            _mapper.Map(updateDto, model);
            model.ModifiedDate = DateTime.Now;
            model.ModifiedBy = userEmail;
            await _unitOfWork.GetRepository<ProductCategory>().UpdateAsync(model);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
    }
}
