/*
 * Declares the asynchronous menu contract, with results wrapped in a Response and most list reads
 * paired with an overload that takes a language string.
 */
using ECommerce.Core.Dtos;
using ECommerce.Entity.DTOs.MenusSub;
using ECommerce.Entity.DTOs.Menus;

namespace ECommerce.Service.Services.Abtractions
{
    public interface IMenuService
    {
        Task<Response<List<MenuDto>>> GetAllAsync();
        Task<Response<List<MenuDto>>> GetAllAsync(string lang);
        Task<Response<List<MenuDto>>> GetAllNoneAsync();
        Task<Response<List<MenuDto>>> GetAllNoneAsync(string lang);
        /// <summary>
        /// The only list read in this contract that has no language overload.
        /// </summary>
        Task<Response<List<MenuDto>>> GetAllNonDeletedAsync();
        Task<Response<MenuDto>> GetByIdAsync(Guid id);
        Task<Response<MenuDto>> CreateAsync(MenuAddDto addDto);
        Task<Response<NoContent>> UpdateAsync(MenuUpdateDto updateDto);
        Task<Response<NoContent>> DeleteAsync(Guid id);
        /// <summary>
        /// The IsSubMenu and IsProductMenu reads each come in a form with a language string and a
        /// form without one.
        /// </summary>
        Task<Response<List<MenuDto>>> GetAllNoneIsSubMenuAsync();
        Task<Response<List<MenuDto>>> GetAllNoneIsSubMenuAsync(string lang);
        Task<Response<List<MenuDto>>> GetAllNoneIsProductMenuAsync();
        Task<Response<List<MenuDto>>> GetAllNoneIsProductMenuAsync(string lang);
    }
}
