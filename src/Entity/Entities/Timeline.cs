/*
 * Holds one timeline entry with Rank, language, title, description and an image path. The
 * constructor copies its five arguments, and the parameterless one leaves them at their defaults.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class Timeline : EntityBase
    {
        public Timeline()
        {
        }

        public Timeline(int rank, string? lang, string? title, string? description, string? imgUrl)
        {
            Rank = rank;
            Lang = lang;
            Title = title;
            Description = description;
            ImgUrl = imgUrl;
        }

        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? ImgUrl { get; set; }
    }
}
