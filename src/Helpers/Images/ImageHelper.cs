/*
 * Saves an uploaded picture as a resized, re-encoded file in a per-folder directory, and deletes
 * such files by the relative path that Upload returned. Upload builds a unique file name from the
 * caller's name, the image type and a fresh Guid.
 */
using ECommerce.Entity.DTOs.Image;
using ECommerce.Entity.Enums;
using ECommerce.Web.App_Classes;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using SkiaSharp;

namespace ECommerce.Service.Helpers.Images
{
    /// <summary>
    /// Stores uploaded pictures under wwwroot/images/&lt;folder&gt;/, resized to the size each
    /// caller asks for.
    /// </summary>
    public class ImageHelper : IImageHelper
    {
        private readonly string _imagesRoot;

        public ImageHelper(IWebHostEnvironment env)
        {
            _imagesRoot = Path.Combine(env.WebRootPath, "images");
        }

        public async Task<ImageUploadedDto> Upload(string name, IFormFile imageFile, ImageType imageType, string folderName, int width, int height)
        {
            var folder = Path.Combine(_imagesRoot, folderName);
            // Does nothing when the folder already exists.
            Directory.CreateDirectory(folder);

            var extension = Path.GetExtension(imageFile.FileName).ToLowerInvariant();
            var format = extension switch
            {
                ".png" => SKEncodedImageFormat.Png,
                ".webp" => SKEncodedImageFormat.Webp,
                _ => SKEncodedImageFormat.Jpeg
            };
            // Any other extension is encoded as JPEG, so "Photo.JPEG" and "scan.bmp" both end in
            // ".jpg". This keeps the file name and the content format in step.
            if (format == SKEncodedImageFormat.Jpeg) extension = ".jpg";
            // Guid format N gives 32 hex digits without hyphens, so repeated uploads under one
            // name get distinct files.
            var fileName = $"{name.Seo(imageType.ToString().ToLowerInvariant())}-{Guid.NewGuid():N}{extension}";

            await using var upload = imageFile.OpenReadStream();
            using var original = SKBitmap.Decode(upload);
            // Stretches the image to exactly width by height, so the aspect ratio is not kept.
            using var resized = original.Resize(new SKImageInfo(width, height), new SKSamplingOptions(SKFilterMode.Linear));
            using var image = SKImage.FromBitmap(resized);
            using var data = image.Encode(format, 90);
            await using var file = File.Create(Path.Combine(folder, fileName));
            data.SaveTo(file);

            // The path is relative to the images root, e.g. "products/x-<guid>.jpg"; this is the
            // value to pass to Delete.
            return new ImageUploadedDto { FullName = $"{folderName}/{fileName}" };
        }

        public void Delete(string imageName)
        {
            var path = Path.Combine(_imagesRoot, imageName);
            // The placeholder that every row without a photo points at is shared, so it stays.
            if (imageName != "default-img/no_image.jpg" && File.Exists(path))
                File.Delete(path);
        }
    }
}
