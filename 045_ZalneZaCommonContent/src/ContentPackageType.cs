using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content
{
    /// <summary>
    /// Provides the type of a content package.
    /// </summary>
    [DataContract]
    public sealed class ContentPackageType
    {
        private static List<ContentPackageType> _types;

        /// <summary>
        /// Returns as type represinting Repository content package.
        /// </summary>
        public static readonly ContentPackageType Repository;

        /// <summary>
        /// Returns as type represinting Application Studio content package.
        /// </summary>
        public static readonly ContentPackageType ApplicationStudio;

        /// <summary>
        /// Returns as type represinting Dashboard content package.
        /// </summary>
        public static readonly ContentPackageType Dashboards;

        /// <summary>
        /// Returns as type represinting Application Engine content package.
        /// </summary>
        public static readonly ContentPackageType ApplicationEngine;

        /// <summary>
        /// Returns as type represinting OLAP content package.
        /// </summary>
        public static readonly ContentPackageType Olap;

        /// <summary>
        /// Returns as type represinting Data Link content package.
        /// </summary>
        public static readonly ContentPackageType DataLink;

        /// <summary>
        /// Returns as type represinting Modeling content package.
        /// </summary>
        public static readonly ContentPackageType Modeling;

        static ContentPackageType()
        {
            Repository = new ContentPackageType(ApplicationRealm.Repository.Id, "app_project");
            ApplicationStudio = new ContentPackageType(ApplicationRealm.ApplicationStudio.Id, "app_reports");
            Dashboards = new ContentPackageType(ApplicationRealm.WebFramework.Id, "app_dashboards");
            ApplicationEngine = new ContentPackageType(ApplicationRealm.ApplicationEngine.Id, "app_processes");
            Olap = new ContentPackageType(ApplicationRealm.Olap.Id, "app_olap");
            DataLink = new ContentPackageType(ApplicationRealm.DataLink.Id, "app_datalink");
            Modeling = new ContentPackageType(ApplicationRealm.Modeling.Id, "app_model");

            // Lookup order for Get and All; every identity must be unique, since lookups return
            // the first match.
            _types = new List<ContentPackageType>
            {
                Repository,
                ApplicationEngine,
                ApplicationStudio,
                Dashboards,
                Olap,
                DataLink,
                Modeling
            };
        }

        /// <summary>
        /// Instantiates a new instance of the 'ContentPackageType' class.
        /// </summary>
        /// <param name="identity">Type identity.</param>
        /// <param name="extension">Default file extension.</param>
        internal ContentPackageType(ObjectId identity, string extension)
        {
            ArgumentValidator.IsNotNullOrEmpty("identity", identity);
            this.Identity = identity;
            this.FileExtension = extension;
        }

        /// <summary>
        /// Returns the registered instance when the identity is known, otherwise a new one that is
        /// not registered, so Get still returns null for it.
        /// </summary>
        internal static ContentPackageType Create(ObjectId identity, string extension)
        {
            var contentType = _types.FirstOrDefault(t => t.Identity == identity);
            if (contentType == null)
            {
                contentType = new ContentPackageType(identity, extension);
                // Do not add to the _types list as serial type might be redefined, if assembly contains such type
            }
            return contentType;
        }

        /// <summary>
        /// Returns content type by identity.
        /// </summary>
        /// <param name="identity">Content type identity.</param>
        /// <returns></returns>
        public static ContentPackageType Get(ObjectId identity)
        {
            return _types.FirstOrDefault(t => t.Identity == identity);
        }

        /// <summary>
        /// Returns all known content types.
        /// </summary>
        public static IEnumerable<ContentPackageType> All
        {
            get { return _types; }
        }

        /// <summary>
        /// Returns the type identity.
        /// </summary>
        [DataMember]
        public ObjectId Identity
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the default file extension.
        /// </summary>
        [DataMember]
        public string FileExtension
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns whether type is known.
        /// </summary>
        public bool IsKnown
        {
            // Known means the identity resolves to an ApplicationRealm, not that the type is in
            // _types.
            get { return this.Realm != null; }
        }

        /// <summary>
        /// Returns a string representation of this type.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var realm = this.Realm;
            return realm != null ? realm.ToString() : Identity.ToString();
        }

        /// <summary>
        /// Returns whether two objects are equal.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            var type = obj as ContentPackageType;
            if (type == null)
                return false;
            // Equality uses identity alone; FileExtension is ignored.
            return Identity == type.Identity;
        }

        /// <summary>
        /// Returns the hash code for the instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return Identity.GetHashCode();
        }

        public static bool operator ==(ContentPackageType a, ContentPackageType b)
        {
            // Reference checks avoid calling this operator again recursively on null.
            if (object.ReferenceEquals(a, null) && object.ReferenceEquals(b, null))
                return true;
            if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
                return false;
            return a.Equals(b);
        }

        public static bool operator !=(ContentPackageType a, ContentPackageType b)
        {
            return !(a == b);
        }

        private ApplicationRealm Realm
        {
            get { return ApplicationRealm.Get(Identity); }
        }
    }
}
