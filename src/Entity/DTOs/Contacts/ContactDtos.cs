/*
 * Contact details with two phone slots, two email slots and a GoogleMapsCode string. Unlike page
 * content, there is no Lang or Rank, and no field has a format check here.
 */
namespace ECommerce.Entity.DTOs.Contacts
{
    public class ContactDto
    {
        public Guid Id { get; set; }
        public string? Address { get; set; }
        public string? Phone1 { get; set; }
        public string? Phone2 { get; set; }
        public string? Email1 { get; set; }
        public string? Email2 { get; set; }
        public string? GoogleMapsCode { get; set; }
    }

    public class ContactAddDto
    {
        public string? Address { get; set; }
        public string? Phone1 { get; set; }
        public string? Phone2 { get; set; }
        public string? Email1 { get; set; }
        public string? Email2 { get; set; }
        public string? GoogleMapsCode { get; set; }
    }

    public class ContactUpdateDto : ContactAddDto
    {
        public Guid Id { get; set; }
    }
}
