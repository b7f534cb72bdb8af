/*
 * Records an uploaded file's name and type. The constructor also sets CreatedBy, which EntityBase
 * supplies and this class does not declare.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class Image : EntityBase
    {
        public Image()
        {
        }

        public Image(string? fileName, string? fileType, string? createdBy)
        {
            FileName = fileName;
            FileType = fileType;
            CreatedBy = createdBy;
        }

        public string? FileName { get; set; }
        public string? FileType { get; set; }
    }
}
