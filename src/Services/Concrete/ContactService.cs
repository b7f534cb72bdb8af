/*
 * Stores the site's contact details (address, two phones, two emails and a Google Maps code) as
 * Contact records through the unit of work, maps them to DTOs with AutoMapper and wraps each
 * result in a Response with an HTTP-style status. Creation stamps CreatedBy and updates stamp the
 * modified fields. Deletion only flags the record, so reads either pass an IsDeleted predicate or
 * leave it out. GetByNoneIdAsync returns a single live record without needing an id.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.Contacts;
using ECommerce.Entity.Entities;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using System.Linq;
using System.Security.Claims;

namespace ECommerce.Service.Services.Concrete
{
    public class ContactService : IContactService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        /// <summary>
        /// Read from HttpContext in the constructor, which therefore throws if no request is in
        /// progress when the service is built.
        /// </summary>
        private readonly ClaimsPrincipal _user;

        public ContactService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            _user = httpContextAccessor.HttpContext.User;
        }
        public async Task<Response<ContactDto>> CreateAsync(ContactAddDto addDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            Contact contact = new Contact(addDto.Address, addDto.Phone1, addDto.Phone2, addDto.Email1, addDto.Email2, addDto.GoogleMapsCode);
            // Set after the constructor call, because the constructor takes only the contact
            // fields.
            contact.CreatedBy = userEmail;
            await _unitOfWork.GetRepository<Contact>().AddAsync(contact);
            await _unitOfWork.SaveAsync();
            return Response<ContactDto>.Success(_mapper.Map<ContactDto>(contact), 200);
        }

        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            var data = await _unitOfWork.GetRepository<Contact>().GetByIdAsync(id);
            if (data == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            // The record is kept and only flagged, so queries without an IsDeleted predicate do
            // not exclude it themselves.
            data.IsDeleted = true;
            data.DeletedDate = DateTime.Now;
            data.DeletedBy = _user.GetLoggedInEmail();
            await _unitOfWork.GetRepository<Contact>().UpdateAsync(data);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }

        public async Task<Response<List<ContactDto>>> GetAllAsync()
        {
            // No IsDeleted predicate is passed here, unlike GetAllNoneAsync.
            var data = await _unitOfWork.GetRepository<Contact>().GetAllAsync();
            return Response<List<ContactDto>>.Success(_mapper.Map<List<ContactDto>>(data), 200);
        }

        public async Task<Response<List<ContactDto>>> GetAllNoneAsync()
        {
            var data = await _unitOfWork.GetRepository<Contact>().GetAllAsync(r => r.IsDeleted == false);
            return Response<List<ContactDto>>.Success(_mapper.Map<List<ContactDto>>(data), 200);
        }

        public async Task<Response<ContactDto>> GetByNoneIdAsync()
        {
            // Takes the first live record; soft-deleted ones are skipped.
            var contact = (await _unitOfWork.GetRepository<Contact>().GetAllAsync(r => r.IsDeleted == false)).FirstOrDefault();
            // When there are no live records, or no records at all, the caller gets a 404 instead
            // of an empty DTO.
            if (contact == null)
            {
                return Response<ContactDto>.Fail("Veri bulunamadı", 404);
            }
            return Response<ContactDto>.Success(_mapper.Map<ContactDto>(contact), 200);
        }
        public async Task<Response<ContactDto>> GetByIdAsync(Guid id)
        {
            // Matches on id alone, with no IsDeleted check.
            var contact = await _unitOfWork.GetRepository<Contact>().GetAsync(x => x.Id == id);
            if (contact == null)
            {
                return Response<ContactDto>.Fail("Veri bulunamadı", 404);
            }
            return Response<ContactDto>.Success(_mapper.Map<ContactDto>(contact), 200);
        }
        public async Task<Response<NoContent>> UpdateAsync(ContactUpdateDto updateDto)
        {
            var userEmail = _user.GetLoggedInEmail();
            var data = await _unitOfWork.GetRepository<Contact>().GetAsync(r => r.Id == updateDto.Id);
            if (data == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            // Maps the DTO onto the already loaded entity; the audit fields are set afterwards so
            // these values win over anything the mapping copied.
            _mapper.Map(updateDto, data);
            data.ModifiedDate = DateTime.Now;
            data.ModifiedBy = userEmail;
            await _unitOfWork.GetRepository<Contact>().UpdateAsync(data);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
    }
}
