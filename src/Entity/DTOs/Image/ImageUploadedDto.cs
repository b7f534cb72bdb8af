/*
 * FullName is declared non-null, but null! leaves it null until it is set.
 */
namespace ECommerce.Entity.DTOs.Image
{
    public class ImageUploadedDto
    {
        public string FullName { get; set; } = null!;
    }
}
