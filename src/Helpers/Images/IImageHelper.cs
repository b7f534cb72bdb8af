/*
 * Contract for storing and removing uploaded images. The FullName that Upload returns is the
 * relative path that Delete later takes.
 */
using ECommerce.Entity.DTOs.Image;
using ECommerce.Entity.Enums;
using Microsoft.AspNetCore.Http;

namespace ECommerce.Service.Helpers.Images
{
    public interface IImageHelper
    {
        Task<ImageUploadedDto> Upload(string name, IFormFile imageFile, ImageType imageType, string folderName, int width, int height);
        void Delete(string imageName);
    }
}
