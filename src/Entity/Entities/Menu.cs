/*
 * Holds one navigation menu item: Rank, language, title, a Controller and Actions string pair, seo
 * text and two flags. MenuSub rows point at a Menu through MenuId, which makes a Menu the parent
 * of its sub-items.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class Menu : EntityBase
    {
        public Menu()
        {
        }

        public Menu(int rank, string? lang, string? title, string? controller, string? actions, string? seo, bool isSubMenu, bool isProductMenu)
        {
            Rank = rank;
            Lang = lang;
            Title = title;
            Controller = controller;
            Actions = actions;
            Seo = seo;
            IsSubMenu = isSubMenu;
            IsProductMenu = isProductMenu;
        }

        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Controller { get; set; }
        public string? Actions { get; set; }
        public string? Seo { get; set; }
        /// <summary>
        /// These are plain flags, and no code here ties IsSubMenu to whether any MenuSub rows
        /// exist.
        /// </summary>
        public bool IsSubMenu { get; set; }
        public bool IsProductMenu { get; set; }
    }
}
