/*
 * Manages timeline entries through the unit of work: creating, listing, fetching, updating and
 * soft-deleting them, and returning each result wrapped in a Response with a status code. The
 * signed-in user is read once from the HTTP context and recorded as the author of uploaded images
 * and of deletions and edits. When a photo is supplied, it goes through the image helper, an Image
 * row is added, and that row's file name becomes the timeline's picture. Repository additions and
 * updates in each write are followed by a single SaveAsync. Every list is ordered by Rank and then
 * Title.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.Timelines;
using ECommerce.Entity.Entities;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;
using ECommerce.Entity.Enums;

namespace ECommerce.Service.Services.Concrete
{
    public class TimelineService : ITimelineService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        /// <summary>
        /// Captured at construction rather than per call, so it reflects the request that created
        /// this service instance.
        /// </summary>
        private readonly ClaimsPrincipal _user;

        public TimelineService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            // Needs an active HttpContext when the service is constructed.
            _user = httpContextAccessor.HttpContext.User;
        }

        public async Task<Response<TimelineDto>> CreateAsync(TimelineAddDto addDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            // Used as the stored image path when no photo is sent.
            var photoUrl = "default-img/no_image.jpg";
            if (addDto.Photo != null)
            {
                var imageUpload = await _imageHelper.Upload(addDto.Title, addDto.Photo, ImageType.Timeline, "Timeline", 1660, 625);
                Image image = new(imageUpload.FullName, addDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(image);
                // The timeline keeps the Image entity's FileName, not the helper's full upload
                // result.
                photoUrl = image.FileName;
            }

            var newTimeline = new Timeline(addDto.Rank, addDto.Lang, addDto.Title, addDto.Description, photoUrl);
            await _unitOfWork.GetRepository<Timeline>().AddAsync(newTimeline);
            // One save after both adds, so the Image row and the Timeline row are written in the
            // same SaveAsync call.
            await _unitOfWork.SaveAsync();
            return Response<TimelineDto>.Success(_mapper.Map<TimelineDto>(newTimeline), 200);
        }

        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            var existTimeline = await _unitOfWork.GetRepository<Timeline>().GetByIdAsync(id);
            if (existTimeline == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            // A soft delete: the row stays in the store and is only flagged. GetAllNoneAsync skips
            // such rows, while GetAllAsync and GetByIdAsync still return them.
            existTimeline.IsDeleted = true;
            existTimeline.DeletedDate = DateTime.Now;
            existTimeline.DeletedBy = _user.GetLoggedInEmail();
            await _unitOfWork.GetRepository<Timeline>().UpdateAsync(existTimeline);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
        public async Task<Response<List<TimelineDto>>> GetAllAsync()
        {
            var timelines = await _unitOfWork.GetRepository<Timeline>().GetAllAsync();
            // Sorting happens in memory after the fetch. For example, entries (2,B), (1,C) and
            // (1,A) come out as (1,A), (1,C), (2,B).
            timelines = timelines.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<TimelineDto>>.Success(_mapper.Map<List<TimelineDto>>(timelines), 200);
        }
        public async Task<Response<List<TimelineDto>>> GetAllAsync(string lang)
        {
            // Filters on language only, so soft-deleted entries in that language are included.
            var timelines = await _unitOfWork.GetRepository<Timeline>().GetAllAsync(r => r.Lang == lang);
            timelines= timelines.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<TimelineDto>>.Success(_mapper.Map<List<TimelineDto>>(timelines), 200);
        }

        public async Task<Response<List<TimelineDto>>> GetAllNoneAsync()
        {
            // Only entries not flagged as deleted, in every language.
            var timelines = await _unitOfWork.GetRepository<Timeline>().GetAllAsync(r => r.IsDeleted == false);
            timelines = timelines.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<TimelineDto>>.Success(_mapper.Map<List<TimelineDto>>(timelines), 200);
        }

        public async Task<Response<List<TimelineDto>>> GetAllNoneAsync(string lang)
        {
            var timelines = await _unitOfWork.GetRepository<Timeline>().GetAllAsync(r => r.IsDeleted == false && r.Lang == lang);
            timelines = timelines.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<TimelineDto>>.Success(_mapper.Map<List<TimelineDto>>(timelines), 200);
        }

        public async Task<Response<TimelineDto>> GetByIdAsync(Guid id)
        {
            // There is no IsDeleted check here, so a soft-deleted entry is still found and
            // returned with 200.
            var timeline = await _unitOfWork.GetRepository<Timeline>().GetAsync(x => x.Id == id);
            if (timeline == null)
            {
                return Response<TimelineDto>.Fail("Veri bulunamadı", 404);
            }
            return Response<TimelineDto>.Success(_mapper.Map<TimelineDto>(timeline), 200);
        }

        public async Task<Response<NoContent>> UpdateAsync(TimelineUpdateDto updateDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            var existTimeline = await _unitOfWork.GetRepository<Timeline>().GetAsync(r => r.Id == updateDto.Id);
            if (existTimeline == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            if (updateDto.Photo != null)
            {
                var imageUpload = await _imageHelper.Upload(updateDto.Title, updateDto.Photo, ImageType.Timeline, "Timeline", 1660, 625);
                // The old file is removed only once the new one is uploaded.
                _imageHelper.Delete(existTimeline.ImgUrl);

                Image image = new(imageUpload.FullName, updateDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(image);
                // Written onto the DTO so that the mapping in the next step carries the new file
                // name onto the entity.
                updateDto.ImgUrl = image.FileName;
            }
            // Maps onto the already-loaded entity instance instead of creating a new one, so the
            // repository update below works on that same object.
            _mapper.Map(updateDto, existTimeline);
            existTimeline.ModifiedDate = DateTime.Now;
            existTimeline.ModifiedBy = userEmail;

            await _unitOfWork.GetRepository<Timeline>().UpdateAsync(existTimeline);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
    }
}
