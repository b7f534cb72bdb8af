/*
 * A document entry holds only text: Rank, Lang, Title and Description, with no image or upload
 * field. The update DTO adds the Id.
 */
namespace ECommerce.Entity.DTOs.Documents
{
    public class DocumentDto
    {
        public Guid Id { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
    }

    public class DocumentAddDto
    {
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
    }

    public class DocumentUpdateDto : DocumentAddDto
    {
        public Guid Id { get; set; }
    }
}
