/*
 * Logo image address and the link the logo points to.
 */
namespace Dorveren.CompanyOn.Core
{
    public class LogoInfo
    {
        public string ImageUrl { get; set; }

        public string LogoUrl { get; set; }
    }
}
