using System.Text;
using System.Text.RegularExpressions;

namespace ECommerce.Web.App_Classes
{
    public static class SeoLink
    {
        /// <summary>
        /// Builds the link name of a page from its title and language:
        /// ("Hakkımızda Biz", "tr") gives "hakkimizda-biz-tr".
        /// </summary>
        public static string Seo(this string title, string lang)
        {
            var text = new StringBuilder(title)
                .Replace('ç', 'c').Replace('Ç', 'c')
                .Replace('ğ', 'g').Replace('Ğ', 'g')
                .Replace('ı', 'i').Replace('İ', 'i')
                .Replace('ö', 'o').Replace('Ö', 'o')
                .Replace('ş', 's').Replace('Ş', 's')
                .Replace('ü', 'u').Replace('Ü', 'u')
                .ToString().ToLowerInvariant();
            text = Regex.Replace(text, "[^a-z0-9]+", "-").Trim('-');
            return text + "-" + lang;
        }
    }
}
