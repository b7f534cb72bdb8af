/*
 * Holds one site language: a Firstly flag, a title, two codes (LangCode and GlobalLangCode) and an
 * icon path. The constructor copies these values without any checks.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class Language : EntityBase
    {
        public Language()
        {
        }

        public Language(bool firstly, string? title, string? langCode, string? iconUrl, string? globalLangCode)
        {
            Firstly = firstly;
            Title = title;
            LangCode = langCode;
            IconUrl = iconUrl;
            GlobalLangCode = globalLangCode;
        }

        public bool Firstly { get; set; }
        public string? Title { get; set; }
        public string? LangCode { get; set; }
        public string? IconUrl { get; set; }
        public string? GlobalLangCode { get; set; }
    }
}
