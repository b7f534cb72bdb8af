/*
 * Serves document entries through the unit of work, maps entities to DTOs and wraps each result in
 * a Response with a status code. Lists are sorted in memory by Rank, then Title, and the
 * GetAllNone variants add an IsDeleted filter that GetAll lacks. Delete only marks a row as
 * deleted, and Update maps the DTO onto the loaded entity; both stamp the signed-in user's email
 * and the local time.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.Documents;
using ECommerce.Entity.Entities;
using ECommerce.Service.Extensions;
using ECommerce.Service.Services.Abtractions;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;

namespace ECommerce.Service.Services.Concrete
{
    public class DocumentService : IDocumentService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly ClaimsPrincipal _user;

        public DocumentService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            // Captured once per service instance, so the service must be created inside a request.
            _user = httpContextAccessor.HttpContext.User;
        }

        public async Task<Response<DocumentDto>> CreateAsync(DocumentAddDto addDto)
        {
            // Builds the entity directly from the four DTO fields rather than through the mapper.
            var newDocument = new Document(addDto.Rank, addDto.Lang, addDto.Title, addDto.Description);
            await _unitOfWork.GetRepository<Document>().AddAsync(newDocument);
            await _unitOfWork.SaveAsync();
            // Mapped after SaveAsync, so the DTO reflects the saved entity.
            return Response<DocumentDto>.Success(_mapper.Map<DocumentDto>(newDocument), 200);
        }

        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            // A missing id yields a 404 result, not an exception.
            var existDocument = await _unitOfWork.GetRepository<Document>().GetByIdAsync(id);
            if (existDocument == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            // Soft delete: the row stays, and only IsDeleted and the deletion stamp change.
            existDocument.IsDeleted = true;
            // DateTime.Now is the server's local time, not UTC.
            existDocument.DeletedDate = DateTime.Now;
            existDocument.DeletedBy = _user.GetLoggedInEmail();
            await _unitOfWork.GetRepository<Document>().UpdateAsync(existDocument);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }

        public async Task<Response<List<DocumentDto>>> GetAllAsync()
        {
            var documents = await _unitOfWork.GetRepository<Document>().GetAllAsync();
            // This query has no IsDeleted filter. Rank 1 "B" sorts before Rank 1 "C", and both
            // sort before Rank 2 "A".
            documents = documents.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<DocumentDto>>.Success(_mapper.Map<List<DocumentDto>>(documents), 200);
        }

        public async Task<Response<List<DocumentDto>>> GetAllAsync(string lang)
        {
            // Exact Lang match, with no IsDeleted condition.
            var documents = await _unitOfWork.GetRepository<Document>().GetAllAsync(r => r.Lang == lang);
            documents = documents.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<DocumentDto>>.Success(_mapper.Map<List<DocumentDto>>(documents), 200);
        }

        public async Task<Response<List<DocumentDto>>> GetAllNoneAsync()
        {
            // Keeps only rows whose IsDeleted is false; the ordering matches GetAllAsync.
            var documents = await _unitOfWork.GetRepository<Document>().GetAllAsync(r => r.IsDeleted == false);
            documents = documents.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<DocumentDto>>.Success(_mapper.Map<List<DocumentDto>>(documents), 200);
        }

        public async Task<Response<List<DocumentDto>>> GetAllNoneAsync(string lang)
        {
            var documents = await _unitOfWork.GetRepository<Document>().GetAllAsync(r => r.IsDeleted == false && r.Lang == lang);
            documents = documents.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<DocumentDto>>.Success(_mapper.Map<List<DocumentDto>>(documents), 200);
        }

        public async Task<Response<DocumentDto>> GetByIdAsync(Guid id)
        {
            // Uses an Id-only predicate; this code adds no IsDeleted check.
            var document = await _unitOfWork.GetRepository<Document>().GetAsync(x => x.Id == id);
            if (document == null)
            {
                return Response<DocumentDto>.Fail("Veri bulunamadı", 404);
            }
            return Response<DocumentDto>.Success(_mapper.Map<DocumentDto>(document), 200);
        }

        public async Task<Response<NoContent>> UpdateAsync(DocumentUpdateDto updateDto)
        {
            // Read before the lookup. GetLoggedInEmail can yield null when the user has no email
            // claim, and that null is then stored in ModifiedBy.
            var userEmail = _user.GetLoggedInEmail();
            var existDocument = await _unitOfWork.GetRepository<Document>().GetAsync(r => r.Id == updateDto.Id);
            if (existDocument == null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            // AutoMapper copies the DTO onto the loaded entity in place; which members it
            // overwrites depends on the mapping profile.
            _mapper.Map(updateDto, existDocument);
            existDocument.ModifiedDate = DateTime.Now;
            existDocument.ModifiedBy = userEmail;

            // Saved in one SaveAsync call. A missing row returns 404 before anything is written.
            await _unitOfWork.GetRepository<Document>().UpdateAsync(existDocument);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }
    }
}
