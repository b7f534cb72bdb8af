/*
 * One site-wide settings record: title, description, mail server fields and meta tags, with no
 * Lang. The update DTO adds the Id.
 */
namespace ECommerce.Entity.DTOs.SiteSettings
{
    public class SiteSettingDto
    {
        public Guid Id { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? MailHost { get; set; }
        public string? MailUser { get; set; }
        public string? MailPasword { get; set; }
        /// <summary>
        /// MailPort is an int, so a value that is never set reads as 0 rather than null, unlike the
        /// string fields.
        /// </summary>
        public int MailPort { get; set; }
        public string? MetaTitle { get; set; }
        public string? MetaDescription { get; set; }
    }

    public class SiteSettingAddDto
    {
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? MailHost { get; set; }
        public string? MailUser { get; set; }
        public string? MailPasword { get; set; }
        public int MailPort { get; set; }
        public string? MetaTitle { get; set; }
        public string? MetaDescription { get; set; }
    }

    public class SiteSettingUpdateDto : SiteSettingAddDto
    {
        public Guid Id { get; set; }
    }
}
