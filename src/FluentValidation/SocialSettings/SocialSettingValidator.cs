/*
 * Validates a SocialSetting: its Title must be non-null, not blank and at most 150 characters
 * long.
 */
using ECommerce.Entity.Entities;
using FluentValidation;

namespace ECommerce.Service.FluentValidation.SocialSettings
{
    public class SocialSettingValidator : AbstractValidator<SocialSetting>
    {
        public SocialSettingValidator()
        {
            RuleFor(x => x.Title).NotNull().NotEmpty().MinimumLength(1).MaximumLength(150).WithName("Başlık");
        }
    }
}
