/*
 * Holds one banner: a Rank, a language string, a warning title, a title, a description, a link and
 * an image path. The constructor copies its arguments unchecked, and the parameterless one leaves
 * the strings null and Rank at 0.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class Banner : EntityBase
    {
        public Banner()
        {
        }

        public Banner(int rank, string? lang, string? warningTitle, string? title, string? description, string? link, string? imgUrl)
        {
            Rank = rank;
            Lang = lang;
            WarningTitle = warningTitle;
            Title = title;
            Description = description;
            Link = link;
            ImgUrl = imgUrl;
        }

        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? WarningTitle { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Link { get; set; }
        public string? ImgUrl { get; set; }
    }
}
