/*
 * Holds one social-media entry: a Rank, a title, an icon title, a short description, a URL and an
 * icon value. Unlike most entities here, it has no Lang property.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class SocialSetting : EntityBase
    {
        public SocialSetting()
        {
        }

        public SocialSetting(int rank, string? title, string? iconTitle, string? desc, string? url, string? icon)
        {
            Rank = rank;
            Title = title;
            IconTitle = iconTitle;
            Desc = desc;
            Url = url;
            Icon = icon;
        }

        public int Rank { get; set; }
        public string? Title { get; set; }
        public string? IconTitle { get; set; }
        public string? Desc { get; set; }
        public string? Url { get; set; }
        public string? Icon { get; set; }
    }
}
