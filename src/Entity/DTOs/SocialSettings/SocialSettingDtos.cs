/*
 * Social links ordered by Rank, each with Title, IconTitle, Desc, a Url and an Icon string. Icon
 * is text here, not an upload, and the update DTO adds the Id.
 */
namespace ECommerce.Entity.DTOs.SocialSettings
{
    public class SocialSettingDto
    {
        public Guid Id { get; set; }
        public int Rank { get; set; }
        public string? Title { get; set; }
        public string? IconTitle { get; set; }
        public string? Desc { get; set; }
        public string? Url { get; set; }
        public string? Icon { get; set; }
    }

    public class SocialSettingAddDto
    {
        public int Rank { get; set; }
        public string? Title { get; set; }
        public string? IconTitle { get; set; }
        public string? Desc { get; set; }
        public string? Url { get; set; }
        public string? Icon { get; set; }
    }

    public class SocialSettingUpdateDto : SocialSettingAddDto
    {
        public Guid Id { get; set; }
    }
}
