using System;
using System.Linq;
using System.Web.Script.Serialization;

using Microsoft.SharePoint;

namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// The FavHandler requests: the current user's favorites as JSON, a favorite saved from its JSON
    /// (a known ID renames it, a new one adds it) and a favorite deleted by its ID.
    /// </summary>
    public partial class ShortcutModel
    {
        public string GetFavoritesJson()
        {
            LoadFavorites();
            return new JavaScriptSerializer().Serialize(listFavRecs);
        }

        public string SaveFavorite(string backendRequest)
        {
            FavoriteRecord record = new JavaScriptSerializer().Deserialize<FavoriteRecord>(backendRequest);
            if (!string.IsNullOrEmpty(record.ID) && GetFavoriteName(record.ID) != null)
            {
                Update(record.ID, record.ShortcutName);
                return record.ID;
            }

            SPListItem item = GetFavoritesList().Items.Add();
            item["URL"] = new SPFieldUrlValue { Url = record.Url, Description = record.ShortcutName.Trim() }.ToString();
            item["URLExtended"] = record.Url;
            item["Notes"] = record.ShortcutDescription;
            item.Update();
            return item["GUID"].ToString();
        }

        public string DeleteFavorites(string backendRequest)
        {
            foreach (string id in backendRequest.Split(',').Select(i => i.Trim()).Where(i => i.Length > 0))
            {
                Delete(id);
            }
            return "true";
        }
    }
}
