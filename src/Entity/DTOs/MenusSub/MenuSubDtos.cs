/*
 * Submenu entries point to their parent menu by MenuId. The read DTO's Menu is filled through the
 * Menu map in MapProfile when the source entity carries its Menu, and otherwise stays null. The
 * add and update DTOs take only the id.
 */
using ECommerce.Entity.DTOs.Menus;

namespace ECommerce.Entity.DTOs.MenusSub
{
    public class MenuSubDto
    {
        public Guid Id { get; set; }
        public Guid MenuId { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Controller { get; set; }
        public string? Actions { get; set; }
        public string? Seo { get; set; }
        public MenuDto? Menu { get; set; }
    }

    public class MenuSubAddDto
    {
        public Guid MenuId { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Controller { get; set; }
        public string? Actions { get; set; }
        public string? Seo { get; set; }
    }

    public class MenuSubUpdateDto : MenuSubAddDto
    {
        public Guid Id { get; set; }
    }
}
