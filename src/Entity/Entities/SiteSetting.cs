/*
 * Holds site-wide settings: a title and description, a mail server host, user, password and port,
 * plus a meta title and description. The constructor copies values as given, and MailPort is 0
 * after the parameterless constructor.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class SiteSetting : EntityBase
    {
        public SiteSetting()
        {
        }

        public SiteSetting(string? title, string? description, string? mailHost, string? mailUser, string? mailPasword, int mailPort, string? metaTitle, string? metaDescription)
        {
            Title = title;
            Description = description;
            MailHost = mailHost;
            MailUser = mailUser;
            MailPasword = mailPasword;
            MailPort = mailPort;
            MetaTitle = metaTitle;
            MetaDescription = metaDescription;
        }

        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? MailHost { get; set; }
        public string? MailUser { get; set; }
        /// <summary>
        /// The property is spelled MailPasword, so other code and mappings must use that exact
        /// name.
        /// </summary>
        public string? MailPasword { get; set; }
        public int MailPort { get; set; }
        public string? MetaTitle { get; set; }
        public string? MetaDescription { get; set; }
    }
}
