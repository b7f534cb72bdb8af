/*
 * Holds one set of contact details: an address, two phone numbers, two email addresses and a
 * GoogleMapsCode string. All are nullable strings that the constructor copies in with no format
 * checks.
 */
using ECommerce.Core.Entities;

namespace ECommerce.Entity.Entities
{
    public class Contact : EntityBase
    {
        public Contact()
        {
        }

        public Contact(string? address, string? phone1, string? phone2, string? email1, string? email2, string? googleMapsCode)
        {
            Address = address;
            Phone1 = phone1;
            Phone2 = phone2;
            Email1 = email1;
            Email2 = email2;
            GoogleMapsCode = googleMapsCode;
        }

        public string? Address { get; set; }
        public string? Phone1 { get; set; }
        public string? Phone2 { get; set; }
        public string? Email1 { get; set; }
        public string? Email2 { get; set; }
        public string? GoogleMapsCode { get; set; }
    }
}
