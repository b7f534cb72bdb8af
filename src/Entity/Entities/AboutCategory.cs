/*
 * Holds one about-page category: a Rank, a language string, a title, a description, seo text and
 * an int CatId, on top of the EntityBase members. Both constructors only copy values and make no
 * checks.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class AboutCategory : EntityBase
    {
        public AboutCategory()
        {
        }

        public AboutCategory(int rank, string? lang, string? title, string? description, string? seo, int catId)
        {
            Rank = rank;
            Lang = lang;
            Title = title;
            Description = description;
            Seo = seo;
            CatId = catId;
        }

        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? Seo { get; set; }
        /// <summary>
        /// An int kept apart from the inherited Guid Id. IAboutService.GetAllByCategoryCatIdAsync
        /// looks up entries by an int id and a language.
        /// </summary>
        public int CatId { get; set; }
    }
}
