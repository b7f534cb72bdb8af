/*
 * Manages bottom banner records through the unit of work: each call reads or writes the
 * BottomBanner repository, maps entities to DTOs with AutoMapper and wraps the result in a
 * Response with an HTTP-style status code. Uploaded photos go through the image helper and get an
 * Image row, which is saved in the same SaveAsync as the banner. Deletion only flags a record, so
 * the list methods come in pairs: the plain ones pass no IsDeleted predicate, and the None
 * variants keep only live rows. Each list can also be narrowed to one language. The current user
 * is read once at construction and stamped on audit fields.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.BottomBanner;
using ECommerce.Entity.DTOs.Image;
using ECommerce.Entity.Entities;
using ECommerce.Entity.Enums;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using System.Linq;
using System.Security.Claims;

namespace ECommerce.Service.Services.Concrete
{
    public class BottomBannerService : IBottomBannerService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        /// <summary>
        /// Taken from the request in the constructor, so the service must be built while an
        /// HttpContext exists; otherwise reading User throws a NullReferenceException.
        /// </summary>
        private readonly ClaimsPrincipal _user;

        public BottomBannerService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            _user = httpContextAccessor.HttpContext.User;
        }
        public async Task<Response<BottomBannerDto>> CreateAsync(BottomBannerAddDto addDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            // Fallback path kept when no photo is sent, so a new banner always gets an ImgUrl
            // value.
            string imgurl = "default-img/no_image.jpg";
            if (addDto.Photo != null)
            {
                var imageUpload = await _imageHelper.Upload(addDto.Title, addDto.Photo, ImageType.BackPage, "bottom-banner", 1660, 625);
                Image image = new(imageUpload.FullName, addDto.Photo.ContentType, userEmail);
                // The Image row is only added to the unit of work here; it is written together
                // with the banner by the single SaveAsync below.
                await _unitOfWork.GetRepository<Image>().AddAsync(image);
                imgurl = image.FileName;
            }
            BottomBanner bottomBanner = new BottomBanner(addDto.Rank, addDto.Lang, addDto.Title, addDto.Description, addDto.Link, imgurl);
            await _unitOfWork.GetRepository<BottomBanner>().AddAsync(bottomBanner);
            await _unitOfWork.SaveAsync();
            return Response<BottomBannerDto>.Success(_mapper.Map<BottomBannerDto>(bottomBanner), 200);
        }

        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            var data = await _unitOfWork.GetRepository<BottomBanner>().GetByIdAsync(id);
            if (data == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            // Soft delete: the row stays and is only flagged, and queries that pass no IsDeleted
            // predicate, such as GetAllAsync and GetByIdAsync, do not exclude it themselves.
            data.IsDeleted = true;
            data.DeletedDate = DateTime.Now;
            data.DeletedBy = _user.GetLoggedInEmail();
            await _unitOfWork.GetRepository<BottomBanner>().UpdateAsync(data);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }

        public async Task<Response<List<BottomBannerDto>>> GetAllAsync()
        {
            var data = await _unitOfWork.GetRepository<BottomBanner>().GetAllAsync();
            // Rank decides the order and Title breaks ties: ranks 1, 1, 2 with titles B, A, C come
            // out as A, B, C.
            data = data.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<BottomBannerDto>>.Success(_mapper.Map<List<BottomBannerDto>>(data), 200);
        }
        public async Task<Response<List<BottomBannerDto>>> GetAllAsync(string lang)
        {
            var data = await _unitOfWork.GetRepository<BottomBanner>().GetAllAsync(r => r.Lang == lang);
            data = data.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<BottomBannerDto>>.Success(_mapper.Map<List<BottomBannerDto>>(data), 200);
        }

        public async Task<Response<List<BottomBannerDto>>> GetAllNoneAsync()
        {
            var data = await _unitOfWork.GetRepository<BottomBanner>().GetAllAsync(r => r.IsDeleted == false);
            data = data.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<BottomBannerDto>>.Success(_mapper.Map<List<BottomBannerDto>>(data), 200);
        }
        public async Task<Response<List<BottomBannerDto>>> GetAllNoneAsync(string lang)
        {
            var data = await _unitOfWork.GetRepository<BottomBanner>().GetAllAsync(r => r.Lang == lang && r.IsDeleted == false);
            data = data.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<BottomBannerDto>>.Success(_mapper.Map<List<BottomBannerDto>>(data), 200);
        }
        public async Task<Response<BottomBannerDto>> GetByIdAsync(Guid id)
        {
            // Matches on id alone with no IsDeleted check, unlike the None list methods.
            var bottomBanner = await _unitOfWork.GetRepository<BottomBanner>().GetAsync(x => x.Id == id);
            if (bottomBanner == null)
            {
                return Response<BottomBannerDto>.Fail("Veri bulunamadı", 404);
            }
            return Response<BottomBannerDto>.Success(_mapper.Map<BottomBannerDto>(bottomBanner), 200);
        }
        public async Task<Response<NoContent>> UpdateAsync(BottomBannerUpdateDto updateDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            var data = await _unitOfWork.GetRepository<BottomBanner>().GetAsync(r => r.Id == updateDto.Id);
            if (data == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            if (updateDto.Photo != null)
            {
                var imageUpload = await _imageHelper.Upload(updateDto.Title, updateDto.Photo, ImageType.BackPage, "bottom-banner", 1660, 625);
                // The old file is removed only once the new one is uploaded.
                _imageHelper.Delete(data.ImgUrl);
                Image image = new(imageUpload.FullName, updateDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(image);
                // Writing the new file name onto the DTO lets the mapping below carry it to the
                // entity; without a photo, the entity's ImgUrl is left to whatever the mapping
                // copies from the DTO.
                updateDto.ImgUrl = image.FileName;
            }
            // Copies the DTO onto the already loaded entity in place instead of creating a new
            // one; the audit fields are set afterwards so these values win over anything the
            // mapping copied.
            _mapper.Map(updateDto, data);
            data.ModifiedDate = DateTime.Now;
            data.ModifiedBy = userEmail;
            await _unitOfWork.GetRepository<BottomBanner>().UpdateAsync(data);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);

        }
    }
}
