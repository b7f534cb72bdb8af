/*
 * Reads the signed-in user's email claim. The ! hides the fact that FindFirstValue returns null
 * when that claim is absent.
 */
using System.Security.Claims;

namespace ECommerce.Service.Extensions
{
    public static class ClaimsPrincipalExtensions
    {
        public static string GetLoggedInEmail(this ClaimsPrincipal principal)
        {
            return principal.FindFirstValue(ClaimTypes.Email)!;
        }
    }
}
