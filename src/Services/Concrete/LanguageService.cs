/*
 * Manages language records: creating them with an optional uploaded icon, soft-deleting, listing,
 * fetching one and updating. Write methods take the current user's email from the principal
 * captured in the constructor for audit fields, stage changes through unit-of-work repositories
 * and commit with one SaveAsync call at the end. Results are wrapped in Response objects with a
 * status code, or 404 and a message when a record is missing.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.Languages;
using ECommerce.Entity.Entities;
using ECommerce.Entity.Enums;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;

namespace ECommerce.Service.Services.Concrete
{
    public class LanguageService : ILanguageService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        private readonly ClaimsPrincipal _user;
        /// <summary>
        /// The request's user is read once here, so the service must be built while an HttpContext
        /// exists, since a null HttpContext throws at this point. Every later method uses this
        /// captured principal.
        /// </summary>
        public LanguageService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            _user = httpContextAccessor.HttpContext.User;
        }
        public async Task<Response<LanguageDto>> CreateAsync(LanguageAddDto addDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            // This path is used as the icon whenever the DTO carries no photo, so a language
            // created without one still gets an icon path.
            var imageUrl = "default-img/no_image.jpg";
            if (addDto.Photo != null)
            {
                // The upload is named from the title and sized 25 by 14. The Image row records the
                // stored file's full name, content type and creator, and only its FileName becomes
                // the language icon.
                var imageUpload = await _imageHelper.Upload(addDto.Title, addDto.Photo, ImageType.Language, "page-managment", width: 25, height: 14);
                Image image = new(imageUpload.FullName, addDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(image);
                imageUrl = image.FileName;
            }

            Entity.Entities.Language language = new Entity.Entities.Language(addDto.Firstly, addDto.Title, addDto.LangCode, imageUrl, addDto.GlobalLangCode);
            await _unitOfWork.GetRepository<Entity.Entities.Language>().AddAsync(language);
            // Both the Image and the Language are added before this single save. If the upload or
            // an AddAsync call throws, the save is never reached.
            await _unitOfWork.SaveAsync();
            return Response<LanguageDto>.Success(_mapper.Map<LanguageDto>(language), 200);
        }

        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            // This is a soft delete: the row stays stored with IsDeleted set and the time and user
            // stamped, so GetAllAsync still returns it while GetAllNonDeletedAsync leaves it out.
            Entity.Entities.Language? language = await _unitOfWork.GetRepository<Entity.Entities.Language>().GetByIdAsync(id);
            if (language is null) return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            language.IsDeleted = true;
            language.DeletedDate = DateTime.Now;
            language.DeletedBy = _user.GetLoggedInEmail();
            await _unitOfWork.GetRepository<Entity.Entities.Language>().UpdateAsync(language);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
        public async Task<Response<List<LanguageDto>>> GetAllAsync()
        {
            var result = await _unitOfWork.GetRepository<Entity.Entities.Language>().GetAllAsync();
            return Response<List<LanguageDto>>.Success(_mapper.Map<List<LanguageDto>>(result), 200);
        }
        public async Task<Response<List<LanguageDto>>> GetAllNonDeletedAsync()
        {
            var result = await _unitOfWork.GetRepository<Entity.Entities.Language>().GetAllAsync(r => !r.IsDeleted);
            return Response<List<LanguageDto>>.Success(_mapper.Map<List<LanguageDto>>(result), 200);
        }

        public async Task<Response<LanguageDto>> GetByIdAsync(Guid id)
        {
            // Matches on Id alone with no IsDeleted check, so a soft-deleted language is still
            // returned here with 200.
            var entity = await _unitOfWork.GetRepository<Entity.Entities.Language>().GetAsync(x => x.Id == id);
            if (entity is null) return Response<LanguageDto>.Fail("Veri bulunamadı", 404);
            return Response<LanguageDto>.Success(_mapper.Map<LanguageDto>(entity), 200);
        }

        public async Task<Response<NoContent>> UpdateAsync(LanguageUpdateDto updateDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            var entity = await _unitOfWork.GetRepository<Entity.Entities.Language>().GetAsync(r => r.Id == updateDto.Id);
            if (entity is null) return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            if (updateDto.Photo != null)
            {
                var imageUpload = await _imageHelper.Upload(updateDto.Title, updateDto.Photo, ImageType.Language, "page-managment", width: 25, height: 14);
                // The old file is removed only once the new one is uploaded.
                _imageHelper.Delete(entity.IconUrl);
                Image image = new(imageUpload.FullName, updateDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<Image>().AddAsync(image);
                // The new file name goes on the DTO rather than the entity, so it reaches the
                // entity only through the Map call below. Without a photo, whatever IconUrl the
                // DTO already holds is what gets mapped.
                updateDto.IconUrl = image.FileName;
            }
            _mapper.Map(updateDto, entity);
            // Audit stamps are set after mapping, so values copied from the DTO cannot replace
            // them.
            entity.ModifiedDate = DateTime.Now;
            entity.ModifiedBy = userEmail;
            await _unitOfWork.GetRepository<Entity.Entities.Language>().UpdateAsync(entity);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }


    }
}
