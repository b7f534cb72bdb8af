/*
 * Manages product records through the unit of work: it creates and updates them with an optional
 * uploaded photo and a discount worked out from a rate or a target price, soft-deletes them, and
 * reads them back filtered, sorted and paged. Every method gets its Product repository from the
 * unit of work, and the writing methods commit once through SaveAsync, so an Image row added
 * during the same call is saved with the product. The signed-in user is read once, in the
 * constructor, and each later method uses that one principal for its audit emails.
 */
using AutoMapper;
using ECommerce.Core.Dtos;
using ECommerce.Data.UnitOfWorks;
using ECommerce.Entity.DTOs.Image;
using ECommerce.Entity.DTOs.Products;
using ECommerce.Entity.Entities;
using ECommerce.Entity.Enums;
using ECommerce.Service.Extensions;
using ECommerce.Service.Helpers.Images;
using ECommerce.Service.Services.Abtractions;
using FluentValidation;
using Microsoft.AspNetCore.Http;

namespace ECommerce.Service.Services.Concrete
{
    /// <summary>
    /// All list reads sort in memory, by Rank and then by Title, after the repository returns, so
    /// that order does not depend on the store. The search methods differ: they sort by Rank alone,
    /// in either direction, and then page.
    /// </summary>
    public class ProductService : IProductService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IImageHelper _imageHelper;
        /// <summary>
        /// The principal is taken from the HttpContext present at construction, so the service has
        /// to be created inside a request, and it keeps that one user for its whole lifetime.
        /// </summary>
        private readonly System.Security.Claims.ClaimsPrincipal _user;
        public ProductService(IUnitOfWork unitOfWork, IMapper mapper, IHttpContextAccessor httpContextAccessor, IImageHelper imageHelper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _httpContextAccessor = httpContextAccessor;
            _imageHelper = imageHelper;
            _user = httpContextAccessor.HttpContext.User;
        }
        public async Task<Response<ProductDto>> CreateAsync(ProductAddDto addDto)
        {
            // A rate is a whole-number percentage, so amounts are scaled by 100 when converting
            // between a rate and a price.
            int percent = 100;
            string userEmail = _user.GetLoggedInEmail();
            string imageUrl;
            int? discountRate = null;
            decimal? price = null, discountPrice = null;
            // With no photo, no Image row is added, and the product points at a shared placeholder
            // path.
            if (addDto.Photo != null)
            {
                // The upload is resized to 600 by 300 and stored under the product folder, and the
                // uploaded file's full name becomes the Image row's file name.
                var uploadedImage = await _imageHelper.Upload(addDto.Title, addDto.Photo, ImageType.Product, folderName: "product", width: 600, height: 300);
                var image = new ECommerce.Entity.Entities.Image(uploadedImage.FullName, addDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<ECommerce.Entity.Entities.Image>().AddAsync(image);
                imageUrl = image.FileName;
            }
            else imageUrl = "default-img/no_image.jpg";

            // DiscountRate wins when both discount inputs are given, and a supplied DiscountPrice
            // is then ignored. Example: Price 200 and rate 15 give 200 * 15 = 3000, then 3000 /
            // 100 = 30 off, so the discount price is 170.
            if (addDto.DiscountRate != null)
            {
                addDto.Discount = true;
                discountRate = addDto.DiscountRate;
                price = addDto.Price;
                decimal? scaledDiscount = addDto.Price * discountRate;
                decimal? discountAmount = scaledDiscount / percent;
                discountPrice = price - discountAmount;
            }

            else if (addDto.DiscountPrice != null)
            {
                addDto.Discount = true;
                discountPrice = addDto.DiscountPrice;
                decimal? discountAmount = addDto.Price - addDto.DiscountPrice;
                decimal? scaledDiscount = discountAmount * percent;
                price = addDto.Price;
                decimal? exactRate = (scaledDiscount / price);
                discountRate = Convert.ToInt32(exactRate);
            }
            else addDto.Discount = false;
            // Both discount branches set discountRate and discountPrice together, so a discounted
            // product stores both values and an undiscounted one stores neither.
            var product = new Product(addDto.ProductCategoryId, addDto.Rank, addDto.Lang, addDto.Title, addDto.Description, addDto.Weight, addDto.Unit, addDto.Barkod, addDto.BillTitle, addDto.Price, discountRate, discountPrice, addDto.ProductNew, addDto.ShippingFree, addDto.MetaTitle, addDto.MetaDescription, imageUrl, addDto.HomeVisible, addDto.MiniDesc, addDto.Discount);
            await _unitOfWork.GetRepository<Product>().AddAsync(product);
            await _unitOfWork.SaveAsync();
            return Response<ProductDto>.Success(_mapper.Map<ProductDto>(product), 200);
        }
        public async Task<Response<NoContent>> DeleteAsync(Guid id)
        {
            var product = await _unitOfWork.GetRepository<Product>().GetByIdAsync(id);
            if (product is null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }
            // The delete is soft: the row stays, is flagged, and gets a local-time timestamp and
            // the deleting user's email. It is then saved as an update.
            product.IsDeleted = true;
            product.DeletedDate = DateTime.Now;
            product.DeletedBy = _user.GetLoggedInEmail();
            await _unitOfWork.GetRepository<Product>().UpdateAsync(product);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }

        /// <summary>
        /// No IsDeleted filter is applied here, so soft-deleted products are returned as well. Use
        /// GetAllNoneAsync to exclude them.
        /// </summary>
        public async Task<Response<List<ProductDto>>> GetAllAsync()
        {
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync();
            products = products.OrderBy(x=> x.Rank).ThenBy(b=>b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }

        public async Task<Response<List<ProductDto>>> GetAllAsync(string lang)
        {
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(r => r.Lang == lang);
            products = products.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }
        public async Task<Response<List<ProductDto>>> GetAllNoneAsync()
        {
            // Only rows not soft-deleted are kept, and the other filters are then ANDed onto this
            // condition in the overloads below.
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(r => !r.IsDeleted);
            products = products.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }

        public async Task<Response<List<ProductDto>>> GetAllNoneAsync(string lang)
        {
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(r => !r.IsDeleted && r.Lang == lang);
            products = products.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }

        public async Task<Response<List<ProductDto>>> GetAllHomeAsync()
        {
            // Same filter as GetAllNoneAsync, but the ProductCategory navigation is also passed to
            // the repository for use in the mapped result.
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(r => !r.IsDeleted, b => b.ProductCategory);
            products = products.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }
        public async Task<Response<List<ProductDto>>> GetAllHomeAsync(string lang)
        {
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(r => !r.IsDeleted && r.Lang == lang, b => b.ProductCategory);
            products = products.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }
        public async Task<Response<ProductDto>> GetByIdAsync(Guid id)
        {
            // The lookup does not check IsDeleted, so a soft-deleted product is still found by its
            // id.
            var product = await _unitOfWork.GetRepository<Product>().GetAsync(x => x.Id == id, r=> r.ProductCategory);
            if (product is null)
            {
                return Response<ProductDto>.Fail("İlgili liste bulunamadı", 404);
            }
            return Response<ProductDto>.Success(_mapper.Map<ProductDto>(product), 200);
        }
        public async Task<Response<List<ProductDto>>> GetAllByCategoryIdAsync(Guid id)
        {
            // The category filter does not exclude soft-deleted products.
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(r => r.ProductCategoryId == id, b => b.ProductCategory);
            products = products.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }
        public async Task<Response<List<ProductDto>>> GetAllByBoxAsync()
        {
            // Only a set DiscountRate marks a product for this list. Both create paths fill the
            // rate whenever any discount is given, so products discounted by price alone are
            // included too.
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(r => !r.IsDeleted && r.DiscountRate != null, b=> b.ProductCategory);
            products = products.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }

        public async Task<Response<List<ProductDto>>> GetAllByBoxAsync(string lang)
        {
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(r => !r.IsDeleted && r.DiscountRate != null && r.Lang == lang, b => b.ProductCategory);
            products = products.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }
        public async Task<Response<NoContent>> UpdateAsync(ProductUpdateDto updateDto)
        {
            // This uses the same precedence and arithmetic as CreateAsync. Here, though, the
            // derived rate or price is written into the DTO, not into locals, because the mapping
            // below copies it onto the entity.
            int percent = 100;
            string userEmail = _user.GetLoggedInEmail();
            var product = await _unitOfWork.GetRepository<Product>().GetAsync(r => r.Id == updateDto.Id);

            if (product is null)
            {
                return Response<NoContent>.Fail("İlgili kayıt bulunamadı", 404);
            }

            // The Discount flag and the computed discount price or rate set here reach the entity
            // only through the mapping below, so they have to be set before that call.
            if (updateDto.DiscountRate != null)
            {
                updateDto.Discount = true;
                decimal? scaledDiscount = updateDto.Price * updateDto.DiscountRate;
                decimal? discountAmount = scaledDiscount / percent;
                updateDto.DiscountPrice = updateDto.Price - discountAmount;
            }

            else if (updateDto.DiscountPrice != null)
            {
                updateDto.Discount = true;
                decimal? discountAmount = updateDto.Price - updateDto.DiscountPrice;
                decimal? scaledDiscount = discountAmount * percent;
                decimal? exactRate = (scaledDiscount / updateDto.Price);
                updateDto.DiscountRate = Convert.ToInt32(exactRate);
            }

            else updateDto.Discount = false;
            // Without a new photo, the existing file is kept and the ImageUrl already carried by
            // the DTO is what gets mapped.
            if (updateDto.Photo != null)
            {
                var uploadedImage = await _imageHelper.Upload(updateDto.Title, updateDto.Photo, ImageType.Product, folderName: "product", width: 600, height: 300);
                // The old file is removed only once the new one is uploaded.
                _imageHelper.Delete(product.ImageUrl);
                var image = new ECommerce.Entity.Entities.Image(uploadedImage.FullName, updateDto.Photo.ContentType, userEmail);
                await _unitOfWork.GetRepository<ECommerce.Entity.Entities.Image>().AddAsync(image);
                updateDto.ImageUrl = image.FileName;
            }
            // The mapping overwrites the tracked entity's fields from the DTO. The audit fields
            // are set after it so that the mapping cannot replace them.
            _mapper.Map(updateDto, product);
            product.ModifiedDate = DateTime.Now;
            product.ModifiedBy = userEmail;
            await _unitOfWork.GetRepository<Product>().UpdateAsync(product);
            await _unitOfWork.SaveAsync();
            return Response<NoContent>.Success(204);
        }

        public async Task<ProductListDto> SearchAsync(string keyword, int currentPage = 1, int pageSize = 5, bool isAscending = false)
        {
            // The page size is capped at 20 but has no lower bound. A zero or negative size makes
            // Take return an empty page.
            pageSize = pageSize > 20 ? 20 : pageSize;
            // Every match is loaded before sorting and paging happen in memory, and the keyword is
            // matched against Title only.
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(a => !a.IsDeleted && a.Title.Contains(keyword), b => b.ProductCategory);

            // By default the order is descending by Rank, the reverse of the ascending order the
            // list methods use.
            var sorted = isAscending ? products.OrderBy(a => a.Rank).ToList() : products.OrderByDescending(a => a.Rank).ToList();
            // The paging is 1-based. Example: page 3 with size 5 skips 10 and takes items 11 to
            // 15. A page of 0 or less gives a negative skip, which Skip treats as skipping
            // nothing, so the first page is returned.
            var pagedContents = sorted.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();

            // TotalCount is the number of matches before paging, so callers can work out the page
            // count from it and PageSize.
            return new ProductListDto
            {
                Products = pagedContents,
                CurrentPage = currentPage,
                PageSize = pageSize,
                TotalCount = products.Count,
                IsAscending = isAscending
            };
        }

        public async Task<ProductListDto> SearchLangAsync(string lang, string keyword, int currentPage = 1, int pageSize = 5, bool isAscending = false)
        {
            // This follows SearchAsync step for step, with one extra language condition added to
            // the filter.
            pageSize = pageSize > 20 ? 20 : pageSize;
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(a => !a.IsDeleted && a.Title.Contains(keyword) && a.Lang==lang, b=> b.ProductCategory);

            var sorted = isAscending ? products.OrderBy(a => a.Rank).ToList() : products.OrderByDescending(a => a.Rank).ToList();
            var pagedContents = sorted.Skip((currentPage - 1) * pageSize).Take(pageSize).ToList();

            return new ProductListDto
            {
                Products = pagedContents,
                CurrentPage = currentPage,
                PageSize = pageSize,
                TotalCount = products.Count,
                IsAscending = isAscending
            };
        }

        public async Task<Response<ProductDto>> GetByIdAsync(Guid id, string lang)
        {
            // An id that exists in another language gives a 404 here, not a fallback.
            var product = await _unitOfWork.GetRepository<Product>().GetAsync(x => x.Id == id && x.Lang == lang, r => r.ProductCategory);
            if (product is null)
            {
                return Response<ProductDto>.Fail("İlgili liste bulunamadı", 404);
            }
            return Response<ProductDto>.Success(_mapper.Map<ProductDto>(product), 200);
        }

        public async Task<Response<List<ProductDto>>> GetAllByCategoryIdAsync(Guid id, string lang)
        {
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(r => r.ProductCategoryId == id && r.Lang==lang, b => b.ProductCategory);
            products = products.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }

        /// <summary>
        /// The filter uses the integer CatId of the related category, not the Guid
        /// ProductCategoryId, and it reaches through the navigation inside the predicate.
        /// </summary>
        public async Task<Response<List<ProductDto>>> GetAllByCategoryCatIdAsync(int id, string lang)
        {
            var products = await _unitOfWork.GetRepository<Product>().GetAllAsync(r => r.ProductCategory.CatId == id && r.Lang == lang, b => b.ProductCategory);
            products = products.OrderBy(x => x.Rank).ThenBy(b => b.Title).ToList();
            return Response<List<ProductDto>>.Success(_mapper.Map<List<ProductDto>>(products), 200);
        }
    }
}
