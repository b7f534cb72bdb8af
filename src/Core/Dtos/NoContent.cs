/*
 * Declares a type with no members, so an instance carries no data.
 */
namespace ECommerce.Core.Dtos
{
    public class NoContent
    {
    }
}
