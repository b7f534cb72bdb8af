/*
 * Validates a VideoBanner: only its Title is checked, which must be non-null, not blank and 3 to
 * 150 characters.
 */
using ECommerce.Entity.Entities;
using FluentValidation;

namespace ECommerce.Service.FluentValidation.VideoBanners
{
    public class VideoBannerValidator : AbstractValidator<VideoBanner>
    {
        public VideoBannerValidator()
        {
            RuleFor(x => x.Title).NotNull().NotEmpty().MinimumLength(3).MaximumLength(150).WithName("Başlık");
        }
    }
}
