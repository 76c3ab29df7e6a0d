/*
 * Stores a permission object's id and display name, which one constructor resolves through
 * PermissionXml.Name with the XML and culture.
 */
using System.Web;
using ZalneZa.Common;


namespace ZalneZa.Repository.Core.Permissions
{
    class CosPermissionObject
    {
        public CosPermissionObject(ObjectId id, string name)
        {
            this.Id = id;
            this._cosName = name;
        }

        public CosPermissionObject(ObjectId id, string name, string xml, string culture)
        {
            this.Id = id;
            this._cosName = PermissionXml.Name(name, xml, culture);
        }
        readonly string _cosName;
        public ObjectId Id { get; private set; }

        /// <summary>
        /// Encoding happens on each read, so _cosName stays unencoded.
        /// </summary>
        public string Name { get { return HttpUtility.HtmlEncode(_cosName); } }
    }
}
