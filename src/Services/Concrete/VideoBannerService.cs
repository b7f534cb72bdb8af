/*
 * Creates, reads, updates and soft-deletes video banners through a unit of work, returning
 * Response wrappers with HTTP-style status codes. The current user is read once in the
 * constructor, and its email is recorded as the author of images, edits and deletions. An uploaded
 * photo goes through the image helper and gets an Image record, and the banner stores that
 * record's file name. Each write stages its changes in repositories and commits them with one
 * SaveAsync. Lists are sorted by Rank, then Title.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.VideoBanner;
using ECommerce.Entity.Entities;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;

namespace ECommerce.Service.Services.Concrete
{
    public class VideoBannerService : IVideoBannerService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        /// <summary>
        /// Captured at construction, so the service must be created during a request; a null
        /// HttpContext makes the constructor throw.
        /// </summary>
        private readonly ClaimsPrincipal _user;
        public VideoBannerService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            _user = httpContextAccessor.HttpContext.User;
        }

        public async Task<Response<VideoBannerDto>> CreateAsync(VideoBannerAddDto addDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            // Kept as the banner's image path when no photo is sent.
            var imgUrl = "default-img/no_image.jpg";
            if (addDto.Photo != null)
            {
                // If the upload throws, nothing has been staged or saved yet, so no banner is
                // created.
                var imageUploaded = await _imageHelper.Upload(addDto.Title, addDto.Photo, Entity.Enums.ImageType.Slider, "video", 1024, 1024);
                Image imageAdd = new(imageUploaded.FullName, addDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(imageAdd);
                // The banner keeps the Image record's FileName, not the upload's FullName.
                imgUrl = imageAdd.FileName;
            }
            VideoBanner videoBanner = new(addDto.Rank, addDto.Lang, addDto.WarningTitle, addDto.Title, addDto.Description, addDto.YoutubeCode, imgUrl);
            await _unitOfWork.GetRepository<VideoBanner>().AddAsync(videoBanner);
            // A single save commits both the new Image and the banner.
            await _unitOfWork.SaveAsync();
            return Response<VideoBannerDto>.Success(_mapper.Map<VideoBannerDto>(videoBanner), 200);
        }

        /// <summary>
        /// Soft delete: the row stays, flagged IsDeleted with a timestamp and the user's email. The
        /// lookup does not filter on IsDeleted, so deleting an already deleted banner succeeds
        /// again and overwrites DeletedDate and DeletedBy.
        /// </summary>
        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            var entity = await _unitOfWork.GetRepository<VideoBanner>().GetByIdAsync(id);
            if (entity == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            entity.IsDeleted = true;
            entity.DeletedDate = DateTime.Now;
            entity.DeletedBy = _user.GetLoggedInEmail();
            await _unitOfWork.GetRepository<VideoBanner>().UpdateAsync(entity);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }

        /// <summary>
        /// Includes soft-deleted banners. Example: (Rank 1, "B"), (Rank 1, "A") and (Rank 0, "C")
        /// come out as C, A, B.
        /// </summary>
        public async Task<Response<List<VideoBannerDto>>> GetAllAsync()
        {
            var entities = (await _unitOfWork.GetRepository<VideoBanner>().GetAllAsync()).OrderBy(r => r.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<VideoBannerDto>>.Success(_mapper.Map<List<VideoBannerDto>>(entities), 200);
        }

        /// <summary>
        /// Filters on Lang only, so soft-deleted banners in that language are still returned.
        /// </summary>
        public async Task<Response<List<VideoBannerDto>>> GetAllAsync(string lang)
        {
            var entities = (await _unitOfWork.GetRepository<VideoBanner>().GetAllAsync(r => r.Lang == lang)).OrderBy(r => r.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<VideoBannerDto>>.Success(_mapper.Map<List<VideoBannerDto>>(entities), 200);
        }

        /// <summary>
        /// Same ordering as GetAllAsync, but soft-deleted banners are left out.
        /// </summary>
        public async Task<Response<List<VideoBannerDto>>> GetAllNoneAsync()
        {
            var entities = (await _unitOfWork.GetRepository<VideoBanner>().GetAllAsync(r => !r.IsDeleted)).OrderBy(r => r.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<VideoBannerDto>>.Success(_mapper.Map<List<VideoBannerDto>>(entities), 200);
        }

        public async Task<Response<List<VideoBannerDto>>> GetAllNoneAsync(string lang)
        {
            var entities = (await _unitOfWork.GetRepository<VideoBanner>().GetAllAsync(r => !r.IsDeleted && r.Lang == lang)).OrderBy(r => r.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<VideoBannerDto>>.Success(_mapper.Map<List<VideoBannerDto>>(entities), 200);
        }

        /// <summary>
        /// A soft-deleted banner is reported as not found (404), unlike the lookup in DeleteAsync.
        /// </summary>
        public async Task<Response<VideoBannerDto>> GetByIdAsync(Guid id)
        {
            var entity = await _unitOfWork.GetRepository<VideoBanner>().GetAsync(x => !x.IsDeleted && x.Id == id);
            if (entity == null)
            {
                return Response<VideoBannerDto>.Fail("Veri bulunamadı", 404);
            }
            return Response<VideoBannerDto>.Success(_mapper.Map<VideoBannerDto>(entity), 200);
        }

        public async Task<Response<NoContent>> UpdateAsync(VideoBannerUpdateDto updateDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            // Soft-deleted banners cannot be updated; their ids get 404 and nothing is uploaded or
            // saved.
            var entity = await _unitOfWork.GetRepository<VideoBanner>().GetAsync(r => !r.IsDeleted && r.Id == updateDto.Id);
            if (entity == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            if (updateDto.Photo != null)
            {
                var imageUploaded = await _imageHelper.Upload(updateDto.Title, updateDto.Photo, Entity.Enums.ImageType.Slider, "video", 1024, 1024);
                // The old file is removed only once the new one is uploaded.
                _imageHelper.Delete(entity.ImgUrl);
                Image imageAdd = new(imageUploaded.FullName, updateDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(imageAdd);
                // Set on the DTO rather than on the entity, because the Map call below copies DTO
                // values onto the entity.
                updateDto.ImgUrl = imageAdd.FileName;
            }
            // AutoMapper's two-argument Map writes into the existing entity instance instead of
            // creating a new one.
            _mapper.Map(updateDto, entity);
            // The audit fields are set after mapping, so they replace any values copied from the
            // DTO.
            entity.ModifiedDate = DateTime.Now;
            entity.ModifiedBy = userEmail;
            await _unitOfWork.GetRepository<VideoBanner>().UpdateAsync(entity);
            // Commits the new Image, if any, together with the banner changes.
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
    }
}
