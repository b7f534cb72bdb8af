/*
 * Declares asynchronous product category operations that return their results in a Response
 * wrapper.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.ProductCategories;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IProductCategoryService
    {
        Task<Response<List<ProductCategoryDto>>> GetAllAsync();
        /// <summary>
        /// Each list read has an overload that takes a language string, while the lookup by Guid,
        /// create, update and delete do not.
        /// </summary>
        Task<Response<List<ProductCategoryDto>>> GetAllAsync(string lang);
        Task<Response<List<ProductCategoryDto>>> GetAllNoneAsync();
        Task<Response<List<ProductCategoryDto>>> GetAllNoneAsync(string lang);
        Task<Response<ProductCategoryDto>> GetByIdAsync(Guid id);
        Task<Response<ProductCategoryDto>> CreateAsync(ProductCategoryAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(ProductCategoryUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
    }
}
