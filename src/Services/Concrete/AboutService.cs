/*
 * Manages About pages through a unit of work. It creates pages with an optional uploaded image,
 * edits them, soft-deletes them, and reads them back as AboutDto lists or single items, wrapped in
 * Response objects with HTTP-style status codes. Writes stamp the current user's email from the
 * ClaimsPrincipal captured at construction. Every write rebuilds the Seo slug from title and
 * language. The id and slug reads skip soft-deleted rows.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.Abouts;
using ECommerce.Entity.DTOs.Image;
using ECommerce.Entity.Entities;
using ECommerce.Entity.Enums;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using ECommerce.Web.App_Classes;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;

namespace ECommerce.Service.Services.Concrete
{
    public class AboutService : IAboutService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        /// <summary>
        /// Read from the request's HttpContext once in the constructor, so the service must be
        /// created while a request is running; with no HttpContext the constructor throws.
        /// </summary>
        private readonly ClaimsPrincipal _user;

        public AboutService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            _user = _httpContextAccessor.HttpContext.User;
        }

        public async Task<Response<AboutDto>> CreateAsync(AboutAddDto addDto)
        {
            var userEmail = _user.GetLoggedInEmail();

            // Fallback path stored when no photo is sent; it is replaced only after an upload
            // returns.
            var imgUrl = "default-img/no_image.jpg";

            if (addDto.Photo != null)
            {
                // The helper gets the title, the file, the "about" folder and a 600x300 size; the
                // Image record keeps its full name, the upload's content type and the uploader's
                // email.
                var imageResult = await _imageHelper.Upload(addDto.Title, addDto.Photo, Entity.Enums.ImageType.Post, "about", width: 600, height: 300);
                var image = new Image(imageResult.FullName, addDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Entity.Entities.Image>().AddAsync(image);
                imgUrl = image.FileName;
            }

            // Any Seo value sent by the client is overwritten by one built from title and
            // language.
            addDto.Seo = SeoLink.Seo(addDto.Title, addDto.Lang);

            var model = new About(addDto.AboutCategoryId, addDto.Rank, addDto.Lang, addDto.Title, addDto.Description, addDto.Seo, imgUrl);

            // The page and any image record are both added before the single SaveAsync below.
            await _unitOfWork.GetRepository<About>().AddAsync(model);
            await _unitOfWork.SaveAsync();

            return Response<AboutDto>.Success(_mapper.Map<AboutDto>(model), 200);
        }

        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            // Looked up with no IsDeleted filter, so deleting an already-deleted page succeeds
            // again and refreshes DeletedDate and DeletedBy.
            var data = await _unitOfWork.GetRepository<About>().GetByIdAsync(id);

            if (data == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }

            data.Seo = SeoLink.Seo(data.Title, data.Lang);
            // Soft delete: the row stays and is only flagged, which is why the id and slug reads
            // filter on IsDeleted.
            data.IsDeleted = true;
            data.DeletedDate = DateTime.Now;
            data.DeletedBy = _user.GetLoggedInEmail();

            await _unitOfWork.GetRepository<About>().UpdateAsync(data);
            await _unitOfWork.SaveAsync();

            return Response<NoContent>.Success(204);
        }

        public async Task<Response<List<AboutDto>>> GetAllAsync()
        {
            // AboutCategory is loaded because the sort reads its Rank; with no filter passed,
            // soft-deleted pages are included.
            var aboutList = await _unitOfWork.GetRepository<About>().GetAllAsync(null, r => r.AboutCategory);
            // Example: within one category and language, two rank-1 pages titled "B" and "A" come
            // out A then B.
            aboutList = aboutList.OrderBy(x => x.AboutCategory.Rank).ThenBy(c => c.Lang).ThenBy(r => r.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<AboutDto>>.Success(_mapper.Map<List<AboutDto>>(aboutList), 200);
        }

        public async Task<Response<List<AboutDto>>> GetAllAsync(string lang)
        {
            // Filters only on language, so soft-deleted pages are returned too and AboutCategory
            // is not loaded.
            var aboutList = await _unitOfWork.GetRepository<About>().GetAllAsync(r => r.Lang == lang);
            aboutList = aboutList.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<AboutDto>>.Success(_mapper.Map<List<AboutDto>>(aboutList), 200);
        }

        public async Task<Response<List<AboutDto>>> GetAllNoneAsync()
        {
            // Deleted pages are left out, and AboutCategory is not loaded.
            var aboutList = await _unitOfWork.GetRepository<About>().GetAllAsync(r => !r.IsDeleted);
            aboutList = aboutList.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<AboutDto>>.Success(_mapper.Map<List<AboutDto>>(aboutList), 200);
        }

        public async Task<Response<List<AboutDto>>> GetAllNoneAsync(string lang)
        {
            var aboutList = await _unitOfWork.GetRepository<About>().GetAllAsync(r => !r.IsDeleted && r.Lang == lang);
            aboutList = aboutList.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<AboutDto>>.Success(_mapper.Map<List<AboutDto>>(aboutList), 200);
        }

        public async Task<Response<AboutDto>> GetByIdAsync(Guid id)
        {
            // Both conditions must hold, so a soft-deleted id gives the same 404 as an unknown
            // one.
            var model = await _unitOfWork.GetRepository<About>().GetAsync(x => !x.IsDeleted && x.Id == id, r => r.AboutCategory);

            if (model == null)
            {
                return Response<AboutDto>.Fail("Veri bulunamadı", 404);
            }

            return Response<AboutDto>.Success(_mapper.Map<AboutDto>(model), 200);
        }

        public async Task<Response<AboutDto>> GetBySeoAsync(string seo)
        {
            var model = await _unitOfWork.GetRepository<About>().GetAsync(x => !x.IsDeleted && x.Seo == seo, r => r.AboutCategory);

            if (model == null)
            {
                return Response<AboutDto>.Fail("Veri bulunamadı", 404);
            }

            return Response<AboutDto>.Success(_mapper.Map<AboutDto>(model), 200);
        }

        public async Task<Response<NoContent>> UpdateAsync(AboutUpdateDto updateDto)
        {
            var userEmail = _user.GetLoggedInEmail();

            var imgUrl = "default-img/no_image.jpg";

            // Only undeleted pages can be updated; a soft-deleted id returns 404 before any upload
            // happens.
            var data = await _unitOfWork.GetRepository<About>().GetAsync(r => !r.IsDeleted && r.Id == updateDto.Id);

            if (data == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }

            if (updateDto.Photo != null)
            {
                // Updated images go to the "about" folder at 600x300, as on create.
                var imageResult = await _imageHelper.Upload(updateDto.Title, updateDto.Photo, ImageType.Post, "about", width: 600, height: 300);
                // The old file is removed only once the new one is uploaded.
                _imageHelper.Delete(data.ImgUrl);
                // The new Image record's FileName becomes the ImgUrl that the mapping below copies
                // onto the page.
                var image = new Image(imageResult.FullName, updateDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Entity.Entities.Image>().AddAsync(image);
                updateDto.ImgUrl = image.FileName;
            }
            else if (updateDto.ImgUrl == null)
            {
                // With no photo and no ImgUrl sent, the default image is used; an ImgUrl that is
                // sent is kept, so an edit can keep the current image.
                updateDto.ImgUrl = imgUrl;
            }

            // Copies the DTO onto the loaded entity; Seo and the modification fields are set after
            // this so the mapping cannot overwrite them.
            _mapper.Map(updateDto, data);

            data.Seo = SeoLink.Seo(updateDto.Title, updateDto.Lang);
            data.ModifiedDate = DateTime.Now;
            data.ModifiedBy = userEmail;

            await _unitOfWork.GetRepository<About>().UpdateAsync(data);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
        public async Task<Response<List<AboutDto>>> GetAllByCategoryIdAsync(Guid catId)
        {
            var aboutList = await _unitOfWork.GetRepository<About>().GetAllAsync(c => !c.IsDeleted && c.AboutCategoryId == catId, r => r.AboutCategory);
            aboutList = aboutList.OrderBy(e => e.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<AboutDto>>.Success(_mapper.Map<List<AboutDto>>(aboutList), 200);
        }

        public async Task<Response<List<AboutDto>>> GetAllByCategoryIdAsync(Guid catId, string lang)
        {
            var aboutList = await _unitOfWork.GetRepository<About>().GetAllAsync(c => !c.IsDeleted && c.AboutCategoryId == catId && c.Lang == lang, r => r.AboutCategory);
            aboutList = aboutList.OrderBy(e => e.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<AboutDto>>.Success(_mapper.Map<List<AboutDto>>(aboutList), 200);
        }
        public async Task<Response<List<AboutDto>>> GetAllByCategoryCatIdAsync(int id, string lang)
        {
            // Filters through the AboutCategory navigation on the int CatId, unlike the overloads
            // above, which match the Guid AboutCategoryId.
            var aboutList = await _unitOfWork.GetRepository<About>().GetAllAsync(c => !c.IsDeleted && c.AboutCategory.CatId == id && c.Lang == lang, r => r.AboutCategory);
            aboutList = aboutList.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();

            return Response<List<AboutDto>>.Success(_mapper.Map<List<AboutDto>>(aboutList), 200);
        }
    }
}
