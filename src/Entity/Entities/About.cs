/*
 * About-page entity: EntityBase supplies the key and audit fields, and this class adds the
 * category, text and image URL.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class About : EntityBase
    {
        /// <summary>
        /// Needed because declaring the other constructor removes the implicit one, and
        /// IRepository&lt;T&gt; requires new().
        /// </summary>
        public About()
        {
        }

        public About(Guid aboutCategoryId, int rank, string? lang, string? title, string? description, string? seo, string? imgUrl)
        {
            AboutCategoryId = aboutCategoryId;
            Rank = rank;
            Lang = lang;
            Title = title;
            Description = description;
            Seo = seo;
            ImgUrl = imgUrl;
        }

        public Guid AboutCategoryId { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Seo { get; set; }
        public string? ImgUrl { get; set; }
        /// <summary>
        /// null! only silences the nullable warning; the navigation stays null unless it is loaded,
        /// for example through an include.
        /// </summary>
        public AboutCategory AboutCategory { get; set; } = null!;
    }
}
