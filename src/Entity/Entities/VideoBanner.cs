/*
 * Holds one video banner with the same Rank, language, warning title, title, description and image
 * path as Banner, but with a YoutubeCode in place of a link. The constructor copies all seven
 * values without checks.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class VideoBanner : EntityBase
    {
        public VideoBanner()
        {
        }

        public VideoBanner(int rank, string? lang, string? warningTitle, string? title, string? description, string? youtubeCode, string? imgUrl)
        {
            Rank = rank;
            Lang = lang;
            WarningTitle = warningTitle;
            Title = title;
            Description = description;
            YoutubeCode = youtubeCode;
            ImgUrl = imgUrl;
        }

        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? WarningTitle { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        /// <summary>
        /// Stored as given; nothing here checks its format.
        /// </summary>
        public string? YoutubeCode { get; set; }
        public string? ImgUrl { get; set; }
    }
}
