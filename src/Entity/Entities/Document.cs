/*
 * Holds one document entry with Rank, language, title and description. DocumentService builds it
 * through the four-argument constructor and sorts its lists by Rank, then Title.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class Document : EntityBase
    {
        public Document()
        {
        }

        public Document(int rank, string? lang, string? title, string? description)
        {
            Rank = rank;
            Lang = lang;
            Title = title;
            Description = description;
        }

        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
    }
}
