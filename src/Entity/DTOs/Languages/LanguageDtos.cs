/*
 * Describes a site language: the Firstly flag, a display Title, LangCode and GlobalLangCode. Its
 * icon is uploaded as Photo on add and held as IconUrl on read and update, and the update DTO also
 * carries the Id.
 */
using Microsoft.AspNetCore.Http;

namespace ECommerce.Entity.DTOs.Languages
{
    public class LanguageDto
    {
        public Guid Id { get; set; }
        public bool Firstly { get; set; }
        public string? Title { get; set; }
        public string? LangCode { get; set; }
        public string? IconUrl { get; set; }
        public string? GlobalLangCode { get; set; }
    }

    public class LanguageAddDto
    {
        public bool Firstly { get; set; }
        public string? Title { get; set; }
        public string? LangCode { get; set; }
        public string? GlobalLangCode { get; set; }
        public IFormFile? Photo { get; set; }
    }

    public class LanguageUpdateDto : LanguageAddDto
    {
        public Guid Id { get; set; }
        public string? IconUrl { get; set; }
    }
}
