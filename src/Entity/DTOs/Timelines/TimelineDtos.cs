/*
 * Timeline entries placed by Rank and Lang, with Title and Description. The picture comes in as
 * Photo on add and is held as ImgUrl on read and update, where the Id is also carried.
 */
using Microsoft.AspNetCore.Http;

namespace ECommerce.Entity.DTOs.Timelines
{
    public class TimelineDto
    {
        public Guid Id { get; set; }
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public string? ImgUrl { get; set; }
    }

    public class TimelineAddDto
    {
        public int Rank { get; set; }
        public string? Lang { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }
        public IFormFile? Photo { get; set; }
    }

    public class TimelineUpdateDto : TimelineAddDto
    {
        public Guid Id { get; set; }
        public string? ImgUrl { get; set; }
    }
}
