// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll): the document-library surface the
// Content Assistant calls: document libraries with versioning, file versions and their authors, users and
// groups of a web, the principals of a group, claims and web-application settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;

namespace Microsoft.SharePoint
{
    public class SPDocumentLibrary : SPList
    {
        internal SPDocumentLibrary(SPWeb web, string title, string description, SPListTemplateType templateType)
            : base(web, title, description, templateType)
        {
        }
    }

    public partial class SPList
    {
        public bool EnableVersioning { get; set; }
        public int MajorVersionLimit { get; set; }

        public bool DoesUserHavePermissions(SPUser user, SPBasePermissions permissionMask)
        {
            return ParentWeb.DoesUserHavePermissions(user.LoginName, permissionMask);
        }
    }

    public partial class SPWeb
    {
        /// <summary>
        /// SharePoint's SPWeb.Groups holds only the groups with permissions on this web, and
        /// AllUsers holds only the web's known users. This stub returns the site collection's
        /// SiteGroups and SiteUsers instead.
        /// </summary>
        public SPGroupCollection Groups => SiteGroups;
        public SPUserCollection AllUsers => SiteUsers;

        public bool DoesUserHavePermissions(string login, SPBasePermissions permissionMask)
        {
            SPUser current = CurrentUser;
            try
            {
                CurrentUser = SiteUsers.Cast<SPUser>().FirstOrDefault(u => string.Equals(u.LoginName, login, StringComparison.OrdinalIgnoreCase)) ?? current;
                return DoesUserHavePermissions(permissionMask);
            }
            finally
            {
                CurrentUser = current;
            }
        }

        /// <summary>The item of the file at the URL (server-relative or full).</summary>
        public SPListItem GetListItem(string strUrl)
        {
            SPFile file = GetFile(strUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? new Uri(strUrl).AbsolutePath : strUrl);
            return file.Exists ? file.Item : throw new System.IO.FileNotFoundException(strUrl);
        }
    }

    public partial class SPFile
    {
        private readonly List<SPFileVersion> versions = new List<SPFileVersion>();
        private readonly DateTime created = DateTime.Now;

        public SPDocumentLibrary DocumentLibrary => ParentFolder.ParentList as SPDocumentLibrary;
        public SPListItem ListItemAllFields => Item;
        public SPUser Author { get; internal set; } = SPContext.Current?.Web.CurrentUser;
        public SPUser ModifiedBy { get; internal set; } = SPContext.Current?.Web.CurrentUser;
        public DateTime TimeCreated => created;
        public DateTime TimeLastModified { get; private set; } = DateTime.Now;
        public long Length => Exists ? OpenBinary().Length : 0;
        public long TotalLength => Length;
        /// <summary>
        /// Minor versions never occur here: MinorVersion is fixed at 0 and each kept version counts
        /// as a major one. In SharePoint, a library with minor versioning gives labels such as 1.1.
        /// </summary>
        public int MajorVersion => versions.Count + 1;
        public int MinorVersion => 0;
        public string UIVersionLabel => MajorVersion + ".0";
        public SPFileVersionCollection Versions => new SPFileVersionCollection(versions);

        /// <summary>A library with versioning keeps the content being replaced as the file's previous version.</summary>
        private void KeepVersion(byte[] previous)
        {
            // MajorVersionLimit is never consulted. SharePoint deletes the oldest versions beyond
            // the limit, while this stub keeps every version.
            if (previous != null && DocumentLibrary != null && DocumentLibrary.EnableVersioning)
            {
                versions.Add(new SPFileVersion(this, versions.Count + 1, previous, ModifiedBy, TimeLastModified));
            }
            ModifiedBy = SPContext.Current?.Web.CurrentUser ?? ModifiedBy;
            TimeLastModified = DateTime.Now;
        }
    }

    public class SPFileVersion
    {
        private readonly byte[] content;

        internal SPFileVersion(SPFile file, int major, byte[] content, SPUser createdBy, DateTime created)
        {
            this.content = content;
            ID = major * 512;
            VersionLabel = major + ".0";
            CreatedBy = createdBy;
            Created = created;
            Url = "_vti_history/" + ID + "/" + file.Url;
        }

        public int ID { get; private set; }
        public string VersionLabel { get; private set; }
        public SPUser CreatedBy { get; private set; }
        public DateTime Created { get; private set; }
        public string Url { get; private set; }
        public long Size => content.Length;
        public bool IsCurrentVersion => false;

        public byte[] OpenBinary()
        {
            return (byte[])content.Clone();
        }
    }

    public class SPFileVersionCollection : IEnumerable
    {
        private readonly List<SPFileVersion> versions;

        internal SPFileVersionCollection(List<SPFileVersion> versions)
        {
            this.versions = versions;
        }

        public int Count => versions.Count;
        public SPFileVersion this[int index] => versions[index];

        public IEnumerator GetEnumerator()
        {
            return versions.ToList().GetEnumerator();
        }
    }

    public enum SPFileLevel
    {
        Published = 1,
        Draft = 2,
        Checkout = 255
    }

    /// <summary>A version of a list item: for a document, each kept file version and the current one.</summary>
    public class SPListItemVersion
    {
        internal SPListItemVersion(SPListItem item, string label, int versionId, SPUser createdBy, DateTime created, bool current)
        {
            ListItem = item;
            VersionLabel = label;
            VersionId = versionId;
            CreatedBy = new SPFieldUserValue(createdBy);
            Created = created;
            IsCurrentVersion = current;
        }

        public SPListItem ListItem { get; private set; }
        public string VersionLabel { get; private set; }
        public int VersionId { get; private set; }
        public SPFieldUserValue CreatedBy { get; private set; }
        public DateTime Created { get; private set; }
        public bool IsCurrentVersion { get; private set; }
        /// <summary>
        /// Always Published here. SharePoint reports Draft for minor versions and Checkout for a
        /// checked-out file.
        /// </summary>
        public SPFileLevel Level => SPFileLevel.Published;
    }

    public class SPFieldUserValue
    {
        internal SPFieldUserValue(SPUser user)
        {
            User = user;
        }

        public SPUser User { get; private set; }
    }

    public class SPListItemVersionCollection : IEnumerable
    {
        private readonly List<SPListItemVersion> versions;

        internal SPListItemVersionCollection(List<SPListItemVersion> versions)
        {
            this.versions = versions;
        }

        public int Count => versions.Count;

        public IEnumerator GetEnumerator()
        {
            return versions.GetEnumerator();
        }
    }

    public partial class SPListItem
    {
        /// <summary>The current version first, then the file's kept versions, newest first.</summary>
        public SPListItemVersionCollection Versions
        {
            get
            {
                var list = new List<SPListItemVersion>();
                if (File != null)
                {
                    list.Add(new SPListItemVersion(this, File.UIVersionLabel, File.MajorVersion * 512, File.ModifiedBy, File.TimeLastModified, true));
                    list.AddRange(File.Versions.Cast<SPFileVersion>().Reverse().Select(v => new SPListItemVersion(this, v.VersionLabel, v.ID, v.CreatedBy, v.Created, false)));
                }
                return new SPListItemVersionCollection(list);
            }
        }
    }

    public partial class SPFieldLookup
    {
        public bool Indexed { get; set; }
    }

    public abstract partial class SPPrincipal
    {
        /// <summary>A user's login; a group's name.</summary>
        public string LoginName => (this as SPUser)?.LoginName ?? Name;
    }

    public partial class SPUser
    {
        public bool IsDomainGroup { get; set; }
        public string Email { get; set; }
    }

    public partial class SPUserCollection
    {
        public void Remove(SPUser user)
        {
            users.Remove(user);
        }

        public SPUser GetByID(int id)
        {
            return users.FirstOrDefault(u => u.ID == id) ?? throw new SPException("User cannot be found.");
        }

        public void Add(string loginName, string email, string name, string notes)
        {
            Add(new SPUser(loginName, name, false) { Email = email, Notes = notes });
        }
    }

    public partial class SPGroupCollection
    {
        public void Remove(string name)
        {
            groups.Remove(this[name]);
        }
    }

    public partial class SPRoleAssignmentCollection
    {
        public void Remove(SPPrincipal principal)
        {
            assignments.RemoveAll(a => a.Member == principal);
        }
    }

    public partial class SPGroup
    {
        public void RemoveUser(SPUser user)
        {
            Users.Remove(user);
        }
    }

    public class SPDuplicateValuesFoundException : SPException
    {
        public SPDuplicateValuesFoundException(string message) : base(message)
        {
        }
    }
}

namespace Microsoft.SharePoint.Utilities
{
    /// <summary>A user, group or domain group as a principal search finds it.</summary>
    public class SPPrincipalInfo
    {
        public string LoginName { get; set; }
        public string DisplayName { get; set; }
        public int PrincipalId { get; set; }
    }

    public static partial class SPUtility
    {
        /// <summary>The members of the group of that name: the in-memory farm has no directory, so its own groups only.</summary>
        public static SPPrincipalInfo[] GetPrincipalsInGroup(SPWeb web, string input, int maxCount, out bool reachedMaxCount)
        {
            SPGroup group = web.SiteGroups.Cast<SPGroup>().FirstOrDefault(g => g.Name == input);
            SPPrincipalInfo[] members = group == null ? new SPPrincipalInfo[0]
                : group.Users.Cast<SPUser>().Select(u => new SPPrincipalInfo { LoginName = u.LoginName, DisplayName = u.Name, PrincipalId = u.ID }).ToArray();
            reachedMaxCount = members.Length > maxCount;
            return members.Take(maxCount).ToArray();
        }
    }

    public static partial class SPHttpUtility
    {
        public static string EcmaScriptStringLiteralEncode(string scriptLiteralToEncode)
        {
            return System.Web.HttpUtility.JavaScriptStringEncode(scriptLiteralToEncode);
        }
    }
}

namespace Microsoft.SharePoint.Administration
{
    public class SPAlternateUrl
    {
        public SPAlternateUrl(Uri uri, SPUrlZone zone)
        {
            Uri = uri;
            UrlZone = zone;
        }

        public Uri Uri { get; private set; }
        public SPUrlZone UrlZone { get; private set; }
    }

    public class SPAlternateUrlCollection : List<SPAlternateUrl>
    {
    }

    public partial class SPWebApplication
    {
        private int maximumFileSize = 250;

        /// <summary>
        /// Holds only the Default zone built from Url. SharePoint lists every alternate access
        /// mapping of the web application, across all zones.
        /// </summary>
        public SPAlternateUrlCollection AlternateUrls => new SPAlternateUrlCollection { new SPAlternateUrl(Url, SPUrlZone.Default) };
        public SPWebService WebService => SPWebService.ContentService;

        /// <summary>The largest file it takes, in megabytes.</summary>
        public int MaximumFileSize
        {
            get { return maximumFileSize; }
            set { maximumFileSize = value; }
        }

        public string GetProperty(string key)
        {
            return Properties[key] as string;
        }
    }

    public partial class SPWebService
    {
        /// <summary>
        /// Empty body: SharePoint copies application content, such as resource files, into the
        /// local server's web application folders. Here nothing is copied.
        /// </summary>
        public void ApplyApplicationContentToLocalServer()
        {
        }
    }

    public partial class SPIisSettings
    {
        /// <summary>Whether the zone signs users in through a trusted identity provider.</summary>
        public bool UseTrustedClaimsAuthenticationProvider => ClaimsAuthenticationProviders.Any(p => p.GetType().Name.Contains("Trusted"));
    }
}

namespace Microsoft.SharePoint.Administration.Claims
{
    public partial class SPClaim
    {
        private string[] Parts => encoded.Split(new[] { '|' }, 5);
        public string ClaimType => Parts[1];
        public string ValueType => Parts[2];
        public string OriginalIssuer => Parts[3];
        public string Value => Parts[4];
    }

    /// <summary>Encodes and decodes the claims that stand for users' logins.</summary>
    public class SPClaimProviderManager
    {
        /// <summary>The claim of an encoded login ("c:0|type|valueType|issuer|value", as SPClaim encodes it).</summary>
        public SPClaim DecodeClaim(string encodedClaim)
        {
            // SharePoint's encoded claims put the claim type, value type and issuer in a compact
            // prefix before a single '|'. This stub accepts only values with four '|' separators
            // and throws ArgumentException for that usual form.
            string[] parts = encodedClaim.Split(new[] { '|' }, 5);
            if (parts.Length != 5)
            {
                throw new ArgumentException("The value is not an encoded claim.", nameof(encodedClaim));
            }
            return new SPClaim(parts[1], parts[4], parts[2], parts[3]);
        }
    }
}
