/*
 * Validates a Timeline: Title must be non-null, not blank and 3 to 150 characters long; "Ab"
 * fails.
 */
using ECommerce.Entity.Entities;
using FluentValidation;

namespace ECommerce.Service.FluentValidation.Timelines
{
    public class TimelineValidator : AbstractValidator<Timeline>
    {
        public TimelineValidator()
        {
            RuleFor(x => x.Title).NotNull().NotEmpty().MinimumLength(3).MaximumLength(150).WithName("Başlık");
        }
    }
}
