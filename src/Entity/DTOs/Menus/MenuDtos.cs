/*
 * Menu entries placed by Rank and Lang, each with Controller, Actions and Seo strings and the
 * IsSubMenu and IsProductMenu flags. The update DTO adds the Id to the add fields.
 */
namespace ECommerce.Entity.DTOs.Menus
{
    public class MenuDto
    {
        public Guid Id { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Controller { get; set; }
        public string? Actions { get; set; }
        public string? Seo { get; set; }
        public bool IsSubMenu { get; set; }
        public bool IsProductMenu { get; set; }
    }

    public class MenuAddDto
    {
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Controller { get; set; }
        public string? Actions { get; set; }
        public string? Seo { get; set; }
        /// <summary>
        /// Both flags default to false when they are not set.
        /// </summary>
        public bool IsSubMenu { get; set; }
        public bool IsProductMenu { get; set; }
    }

    public class MenuUpdateDto : MenuAddDto
    {
        public Guid Id { get; set; }
    }
}
