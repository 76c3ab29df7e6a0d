/*
 * Identifies one application by web GUID and top-navigation node Id, with its title and image.
 */
namespace Dorveren.CompanyOn.Core
{
    public class TopNavItemInfo
    {
        public string Title { get; set; }

        public string ImageUrl { get; set; }

        public string WebGuid { get; set; }

        public int Id { get; set; }
    }
}
