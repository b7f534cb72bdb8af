/*
 * Holds one sub-menu item under a Menu, with the same Rank, language, title, Controller, Actions
 * and seo fields as Menu. MenuId is the parent key, and Menu is the matching navigation property.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class MenuSub : EntityBase
    {
        public MenuSub()
        {
        }

        public MenuSub(Guid menuId, int rank, string? lang, string? title, string? controller, string? actions, string? seo)
        {
            MenuId = menuId;
            Rank = rank;
            Lang = lang;
            Title = title;
            Controller = controller;
            Actions = actions;
            Seo = seo;
        }

        public Guid MenuId { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Controller { get; set; }
        public string? Actions { get; set; }
        public string? Seo { get; set; }
        /// <summary>
        /// The null! only silences the compiler. Neither constructor sets Menu, so it stays null
        /// until something loads or assigns it.
        /// </summary>
        public Menu Menu { get; set; } = null!;
    }
}
