/*
 * Kinds of image. ImageHelper puts the lowercased name, such as "product", into file names.
 */
namespace ECommerce.Entity.Enums
{
    public enum ImageType
    {
        Post,
        Product,
        BackPage,
        Language,
        Timeline,
        Slider
    }
}
