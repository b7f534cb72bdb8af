/*
 * Checks the Title rules of the timeline, video banner and social setting validators resolved from
 * the TestHost container.
 */
using ECommerce.Entity.Entities;
using FluentValidation;

namespace ECommerce.Service.Tests
{
    public class ValidatorTests
    {
        [Fact]
        public void Title_rules_of_the_three_validators()
        {
            using var host = new TestHost();
            var timeline = host.Get<IValidator<Timeline>>();
            var video = host.Get<IValidator<VideoBanner>>();
            var social = host.Get<IValidator<SocialSetting>>();
            var tooLong = new string('a', 151);

            // Each of these titles breaks a rule for timeline and video banner: missing, empty, 2
            // characters or 151 characters, and the first error mentions "Başlık"; timeline
            // accepts 3 characters and video banner accepts 150.
            foreach (var title in new[] { null, "", "ab", tooLong })
            {
                foreach (var result in new[] { timeline.Validate(new Timeline { Title = title }), video.Validate(new VideoBanner { Title = title }) })
                {
                    Assert.False(result.IsValid);
                    Assert.Contains("Başlık", result.Errors[0].ErrorMessage);
                }
            }
            Assert.False(social.Validate(new SocialSetting { Title = null }).IsValid);
            Assert.False(social.Validate(new SocialSetting { Title = "" }).IsValid);
            // The social setting rule rejects null, empty and 151 characters, the last with
            // exactly one error, but accepts the 2-character "ab".
            Assert.Contains("Başlık", social.Validate(new SocialSetting { Title = tooLong }).Errors.Single().ErrorMessage);
            Assert.True(social.Validate(new SocialSetting { Title = "ab" }).IsValid);
            Assert.True(timeline.Validate(new Timeline { Title = "abc" }).IsValid);
            Assert.True(video.Validate(new VideoBanner { Title = new string('a', 150) }).IsValid);
        }
    }
}
