/*
 * Declares the asynchronous product contract, where most operations return a Response wrapper but
 * the two search methods return a nullable ProductListDto directly.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.Products;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IProductService
    {
        Task<Response<List<ProductDto>>> GetAllAsync();
        Task<Response<List<ProductDto>>> GetAllAsync(string lang);
        Task<Response<List<ProductDto>>> GetAllNoneAsync();
        Task<Response<List<ProductDto>>> GetAllNoneAsync(string lang);
        Task<Response<ProductDto>> GetByIdAsync(Guid id);
        /// <summary>
        /// Unlike the sibling contracts, the single-product read by Guid also has a language
        /// overload.
        /// </summary>
        Task<Response<ProductDto>> GetByIdAsync(Guid id, string lang);
        Task<Response<List<ProductDto>>> GetAllByCategoryIdAsync(Guid id);
        Task<Response<List<ProductDto>>> GetAllByCategoryIdAsync(Guid id, string lang);
        /// <summary>
        /// Filters by an int category id rather than a Guid, and exists only in this form that
        /// takes a language string.
        /// </summary>
        Task<Response<List<ProductDto>>> GetAllByCategoryCatIdAsync(int CatId, string lang);
        Task<Response<List<ProductDto>>> GetAllByBoxAsync();
        Task<Response<List<ProductDto>>> GetAllByBoxAsync(string lang);
        Task<Response<List<ProductDto>>> GetAllHomeAsync();
        Task<Response<List<ProductDto>>> GetAllHomeAsync(string lang);
        Task<Response<ProductDto>> CreateAsync(ProductAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(ProductUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
        /// <summary>
        /// With the defaults, SearchAsync("x") asks for page 1 with a page size of 3 and
        /// isAscending set to false.
        /// </summary>
        Task<ProductListDto?> SearchAsync(string keyword, int currentPage = 1, int pageSize = 3, bool isAscending = false);
        Task<ProductListDto?> SearchLangAsync(string lang, string keyword, int currentPage = 1, int pageSize = 3, bool isAscending = false);
    }
}
