/*
 * Manages Banner records: it creates them with an optional uploaded photo, soft-deletes them,
 * lists them in sorted order, fetches one by id and updates them. Each write uses the unit of
 * work's repositories and finishes with one SaveAsync, so an Image row added with a banner is
 * saved in the same call. The current user is taken from the HTTP context when the service is
 * built, and that user's email fills image records and the delete and modify audit fields. Results
 * come back in Response objects with an HTTP-style status code, 404 when the record is not found.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.Banner;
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
    public class BannerService : IBannerService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        /// <summary>
        /// Read once in the constructor, so all calls on this instance use that principal.
        /// </summary>
        private readonly ClaimsPrincipal _user;

        public BannerService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            // Requires a live request, since a null HttpContext makes this dereference throw a
            // NullReferenceException.
            _user = httpContextAccessor.HttpContext.User;
        }

        /// <summary>
        /// An optional photo is uploaded to the "slider" folder and saved as an Image. The banner,
        /// which also carries WarningTitle, is then built from that file name or from the default
        /// path.
        /// </summary>
        public async Task<Response<BannerDto>> CreateAsync(BannerAddDto addDto)
        {
            string userEmail = _user.GetLoggedInEmail();
            // Used as the image path whenever no photo is supplied.
            var imageUploaded = "default-img/no_image.jpg";

            if (addDto.Photo != null)
            {
                ImageUploadedDto uploaded = await _imageHelper.Upload(addDto.Title, addDto.Photo, ImageType.Post, "slider", 1660, 625);
                Image img = new(uploaded.FullName, addDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(img);
                // The Image entity's FileName is what the banner keeps, not uploaded.FullName.
                imageUploaded = img.FileName;
            }
            Banner banner = new(addDto.Rank,addDto.Lang,addDto.WarningTitle,addDto.Title, addDto.Description, addDto.Link, imageUploaded);

            await _unitOfWork.GetRepository<Banner>().AddAsync(banner);
            await _unitOfWork.SaveAsync();

            return Response<BannerDto>.Success(_mapper.Map<BannerDto>(banner), 200);
        }

        /// <summary>
        /// Marks the record deleted and stamps the deleting user's email and local time, leaving
        /// the row in the table. Because the lookup ignores IsDeleted, deleting twice succeeds and
        /// overwrites the earlier delete values.
        /// </summary>
        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            var banner = await _unitOfWork.GetRepository<Banner>().GetByIdAsync(id);
            if (banner is null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            banner.IsDeleted = true;
            banner.DeletedDate = DateTime.Now;
            banner.DeletedBy = _user.GetLoggedInEmail();

            await _unitOfWork.GetRepository<Banner>().UpdateAsync(banner);
            await _unitOfWork.SaveAsync();

            return Response<NoContent>.Success(204);
        }

        /// <summary>
        /// Includes soft-deleted records and sorts by Rank, then Title. For example, ranks 3, 1, 1
        /// with titles X, Z, Y yield Y, Z, X.
        /// </summary>
        public async Task<Response<List<BannerDto>>> GetAllAsync()
        {
            var banners = await _unitOfWork.GetRepository<Banner>().GetAllAsync();
            banners = banners.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<BannerDto>>.Success(_mapper.Map<List<BannerDto>>(banners), 200);
        }

        public async Task<Response<List<BannerDto>>> GetAllAsync(string lang)
        {
            // Only the language is checked, so deleted records appear here too.
            var banners = await _unitOfWork.GetRepository<Banner>().GetAllAsync(r => r.Lang == lang);
            banners = banners.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<BannerDto>>.Success(_mapper.Map<List<BannerDto>>(banners), 200);
        }

        /// <summary>
        /// Excludes records with IsDeleted set and keeps the same Rank-then-Title order.
        /// </summary>
        public async Task<Response<List<BannerDto>>> GetAllNoneAsync()
        {
            var banners = await _unitOfWork.GetRepository<Banner>().GetAllAsync(r => r.IsDeleted == false);
            banners = banners.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<BannerDto>>.Success(_mapper.Map<List<BannerDto>>(banners), 200);
        }

        public async Task<Response<List<BannerDto>>> GetAllNoneAsync(string lang)
        {
            var banners = await _unitOfWork.GetRepository<Banner>().GetAllAsync(r => r.IsDeleted == false && r.Lang == lang);
            banners = banners.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<BannerDto>>.Success(_mapper.Map<List<BannerDto>>(banners), 200);
        }

        public async Task<Response<BannerDto>> GetByIdAsync(Guid id)
        {
            // The id is the only condition, so a soft-deleted banner is still returned with 200.
            var banner = await _unitOfWork.GetRepository<Banner>().GetAsync(x => x.Id == id);
            if (banner is null)
            {
                return Response<BannerDto>.Fail("Veri bulunamadı", 404);
            }
            return Response<BannerDto>.Success(_mapper.Map<BannerDto>(banner), 200);
        }

        /// <summary>
        /// Finds the banner by id alone, so soft-deleted banners can be updated as well. A new
        /// photo adds an Image row and replaces the stored file, and then the DTO is mapped onto
        /// the entity.
        /// </summary>
        public async Task<Response<NoContent>> UpdateAsync(BannerUpdateDto updateDto)
        {
            string userEmail = _user.GetLoggedInEmail();

            var banner = await _unitOfWork.GetRepository<Banner>().GetAsync(r =>r.Id == updateDto.Id);
            if (banner is null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }

            if(updateDto.Photo != null)
            {
                ImageUploadedDto uploaded = await _imageHelper.Upload(updateDto.Title, updateDto.Photo, ImageType.Post, "slider", 1660, 625);
                // The old file is removed only once the new one is uploaded.
                _imageHelper.Delete(banner.ImgUrl);
                Image img = new(uploaded.FullName, updateDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(img);
                // Written to the DTO rather than the entity, because the Map call below copies the
                // DTO onto banner.
                updateDto.ImgUrl = img.FileName;
            }
            _mapper.Map(updateDto, banner);
            // Assigned after mapping, so these audit values override anything the Map call wrote.
            banner.ModifiedDate = DateTime.Now;
            banner.ModifiedBy = userEmail;

            await _unitOfWork.GetRepository<Banner>().UpdateAsync(banner);
            // This one SaveAsync persists the new Image row together with the updated banner.
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
    }
}
