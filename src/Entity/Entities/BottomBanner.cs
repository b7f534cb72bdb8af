/*
 * Holds one bottom-banner entry with the same six fields as Banner2: Rank, language, title,
 * description, link and image path. The constructor copies them unchecked, and the empty
 * constructor leaves them at their defaults.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class BottomBanner : EntityBase
    {
        public BottomBanner()
        {
        }

        public BottomBanner(int rank, string? lang, string? title, string? description, string? link, string? imgUrl)
        {
            Rank = rank;
            Lang = lang;
            Title = title;
            Description = description;
            Link = link;
            ImgUrl = imgUrl;
        }

        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Link { get; set; }
        public string? ImgUrl { get; set; }
    }
}
