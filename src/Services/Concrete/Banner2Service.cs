/*
 * Manages Banner2 records: it creates them with an optional uploaded photo, soft-deletes them,
 * lists them in sorted order, fetches one by id and updates them. Every write goes through the
 * unit of work's repositories and ends with one SaveAsync, so an Image row added alongside a
 * banner is saved together with it. The signed-in user is read from the HTTP context once, at
 * construction, and that user's email is stamped on image records and on the delete and modify
 * audit fields. Each method wraps its result in a Response with an HTTP-style status code, and
 * returns 404 when no record matches.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.Banner2;
using ECommerce.Entity.DTOs.Image;
using ECommerce.Entity.Entities;
using ECommerce.Entity.Enums;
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
    public class Banner2Service : IBanner2Service
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        /// <summary>
        /// Captured in the constructor, so every call on this instance uses the same principal.
        /// </summary>
        private readonly ClaimsPrincipal _user;

        public Banner2Service(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            // HttpContext must be non-null here, because dereferencing it outside a request throws
            // a NullReferenceException.
            _user = httpContextAccessor.HttpContext.User;
        }

        /// <summary>
        /// Uploads the photo if one is given and records it as an Image. It then builds the banner
        /// with that file name, or with the default path if there is no photo.
        /// </summary>
        public async Task<Response<Banner2Dto>> CreateAsync(Banner2AddDto addDto)
        {
            string userEmail = _user.GetLoggedInEmail();
            // Fallback path stored when no photo arrives, so the new banner always has an image
            // path.
            var imageUploaded = "default-img/no_image.jpg";

            if (addDto.Photo != null)
            {
                ImageUploadedDto uploaded = await _imageHelper.Upload(addDto.Title, addDto.Photo, ImageType.Post, "banner", 787, 300);
                Image img = new(uploaded.FullName, addDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(img);
                // The banner stores the Image entity's FileName rather than the uploaded.FullName
                // that was passed into it.
                imageUploaded = img.FileName;
            }
            Banner2 banner2 = new(addDto.Rank, addDto.Lang, addDto.Title, addDto.Description, addDto.Link, imageUploaded);
            
            await _unitOfWork.GetRepository<Banner2>().AddAsync(banner2);
            await _unitOfWork.SaveAsync();

            return Response<Banner2Dto>.Success(_mapper.Map<Banner2Dto>(banner2), 200);
        }

        /// <summary>
        /// Soft delete: the row stays in place with IsDeleted set, and the deleting user's email
        /// and local time are recorded. The lookup is by id alone, so a record already marked
        /// deleted is found again and gets fresh delete values.
        /// </summary>
        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            var banner2 = await _unitOfWork.GetRepository<Banner2>().GetByIdAsync(id);
            if (banner2 is null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            banner2.IsDeleted = true;
            banner2.DeletedDate = DateTime.Now;
            banner2.DeletedBy = _user.GetLoggedInEmail();

            await _unitOfWork.GetRepository<Banner2>().UpdateAsync(banner2);
            await _unitOfWork.SaveAsync();

            return Response<NoContent>.Success(204);
        }

        /// <summary>
        /// Returns every record, including soft-deleted ones, ordered by Rank and then Title. For
        /// example, ranks 2, 1, 1 with titles B, C, A come out as A, C, B.
        /// </summary>
        public async Task<Response<List<Banner2Dto>>> GetAllAsync()
        {
            var banners = await _unitOfWork.GetRepository<Banner2>().GetAllAsync();
            banners = banners.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<Banner2Dto>>.Success(_mapper.Map<List<Banner2Dto>>(banners), 200);
        }

        public async Task<Response<List<Banner2Dto>>> GetAllAsync(string lang)
        {
            // Filters by language only, so soft-deleted records are still included.
            var banners = await _unitOfWork.GetRepository<Banner2>().GetAllAsync(r => r.Lang == lang);
            banners = banners.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<Banner2Dto>>.Success(_mapper.Map<List<Banner2Dto>>(banners), 200);
        }

        /// <summary>
        /// Same ordering as GetAllAsync, but records with IsDeleted set are left out.
        /// </summary>
        public async Task<Response<List<Banner2Dto>>> GetAllNoneAsync()
        {
            var banners = await _unitOfWork.GetRepository<Banner2>().GetAllAsync(r => r.IsDeleted == false);
            banners = banners.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<Banner2Dto>>.Success(_mapper.Map<List<Banner2Dto>>(banners), 200);
        }

        public async Task<Response<List<Banner2Dto>>> GetAllNoneAsync(string lang)
        {
            var banners = await _unitOfWork.GetRepository<Banner2>().GetAllAsync(r => r.IsDeleted == false && r.Lang == lang);
            banners = banners.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<Banner2Dto>>.Success(_mapper.Map<List<Banner2Dto>>(banners), 200);
        }

        public async Task<Response<Banner2Dto>> GetByIdAsync(Guid id)
        {
            // A soft-deleted record counts as missing here and produces the 404.
            var banner2 = await _unitOfWork.GetRepository<Banner2>().GetAsync(x => x.IsDeleted == false && x.Id == id);
            if (banner2 is null)
            {
                return Response<Banner2Dto>.Fail("Veri bulunamadı", 404);
            }
            return Response<Banner2Dto>.Success(_mapper.Map<Banner2Dto>(banner2), 200);
        }

        /// <summary>
        /// Only records that are not soft-deleted can be updated; a deleted one returns 404. A new
        /// photo adds an Image row and replaces the stored file, and the DTO is then mapped onto
        /// the tracked entity.
        /// </summary>
        public async Task<Response<NoContent>> UpdateAsync(Banner2UpdateDto updateDto)
        {
            string userEmail = _user.GetLoggedInEmail();

            var banner2 = await _unitOfWork.GetRepository<Banner2>().GetAsync(r => r.IsDeleted == false && r.Id == updateDto.Id);
            if (banner2 is null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }

            if (updateDto.Photo != null)
            {
                ImageUploadedDto uploaded = await _imageHelper.Upload(updateDto.Title, updateDto.Photo, ImageType.Post, "banner", 787, 300);
                // The old file is removed only once the new one is uploaded.
                _imageHelper.Delete(banner2.ImgUrl);
                Image img = new(uploaded.FullName, updateDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(img);
                // The new file name goes on the DTO rather than the entity, because the Map call
                // below writes the DTO onto banner2.
                updateDto.ImgUrl = img.FileName;
            }
            _mapper.Map(updateDto, banner2);
            // The audit fields are set after the Map call, so anything the mapping writes to them
            // is replaced.
            banner2.ModifiedDate = DateTime.Now;
            banner2.ModifiedBy = userEmail;

            // The Image row added above and the changed banner are saved by this single SaveAsync.
            await _unitOfWork.GetRepository<Banner2>().UpdateAsync(banner2);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
    }
}
