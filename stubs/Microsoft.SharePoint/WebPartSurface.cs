// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll): the web-part and page surface
// that the CompanyOn web parts call: web-part storage, CSS registration, the context web of a request and
// the regional settings of a web or user.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.SharePoint
{
    /// <summary>Regional settings of a web or user: its locale and time zone.</summary>
    public class SPRegionalSettings
    {
        public uint LocaleId { get; set; } = 1033;
        public SPTimeZone TimeZone { get; set; } = new SPTimeZone();

        public bool GetDefaultTime24(uint localeId)
        {
            return !System.Globalization.CultureInfo.GetCultureInfo((int)localeId).DateTimeFormat.ShortTimePattern.Contains("t");
        }
    }

    public class SPTimeZone
    {
        public string Description { get; set; } = TimeZoneInfo.Local.DisplayName;

        public DateTime UTCToLocalTime(DateTime date)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(date, DateTimeKind.Utc), TimeZoneInfo.Local);
        }
    }

    public partial class SPContext
    {
        public SPRegionalSettings RegionalSettings => Web.RegionalSettings;

        /// <summary>The context of the request: the one the host set in Current.</summary>
        public static SPContext GetContext(HttpContext context)
        {
            return Current;
        }
    }

    /// <summary>The value of a hyperlink field, kept as "url, description".</summary>
    public class SPFieldUrlValue
    {
        public SPFieldUrlValue()
        {
        }

        public SPFieldUrlValue(string fieldValue)
        {
            int comma = fieldValue.IndexOf(", ", StringComparison.Ordinal);
            Url = comma < 0 ? fieldValue : fieldValue.Substring(0, comma);
            Description = comma < 0 ? fieldValue : fieldValue.Substring(comma + 2);
        }

        public string Url { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            return Url + ", " + Description;
        }
    }

    public partial class SPList
    {
        public bool OnQuickLaunch { get; set; }

        public void Update(bool bFromMigration)
        {
            Update();
        }

        public SPListItem AddItem()
        {
            return Items.Add();
        }
    }

    public partial class SPViewFieldCollection
    {
        public void Delete(string strField)
        {
            names.Remove(strField);
        }
    }

    public partial class SPFile
    {
        public enum SPCheckOutType
        {
            Online,
            Offline,
            None
        }

        /// <summary>Files of the in-memory farm are never checked out.</summary>
        public SPCheckOutType CheckOutType => SPCheckOutType.None;
    }

    public partial class SPSite
    {
        /// <summary>The site collection's owner: its first site administrator.</summary>
        public SPUser Owner => System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Cast<SPUser>(RootWeb.SiteUsers), u => u.IsSiteAdmin);
    }

    public abstract partial class SPMember
    {
        /// <summary>The member's id: a user's or group's (SPPrincipal's own ID hides this one).</summary>
        public int ID => (this as SPPrincipal)?.ID ?? 0;
    }

    public static class SPBuiltInContentTypeId
    {
        public static readonly SPContentTypeId Item = new SPContentTypeId("0x01");
        public static readonly SPContentTypeId Document = new SPContentTypeId("0x0101");
    }

    public partial class SPQuery
    {
        public uint RowLimit { get; set; }
        public string ViewAttributes { get; set; }

        /// <summary>A whole view: its Query, ViewFields and RowLimit are taken apart into the query's members.</summary>
        public string ViewXml
        {
            set
            {
                System.Xml.Linq.XElement view = System.Xml.Linq.XElement.Parse(value);
                Func<string, string> inner = name => view.Element(name) == null ? null : string.Concat(view.Element(name).Nodes());
                Query = inner("Query");
                ViewFields = inner("ViewFields");
                uint rowLimit;
                RowLimit = view.Element("RowLimit") != null && uint.TryParse(view.Element("RowLimit").Value.Trim(), out rowLimit) ? rowLimit : 0;
            }
        }
    }
}

namespace Microsoft.SharePoint.WebControls
{
    /// <summary>Registers a style sheet for the page; the stand-in keeps the list on the page's items.</summary>
    public class CssRegistration : Control
    {
        public static void Register(string name)
        {
            Page page = HttpContext.Current?.Handler as Page;
            if (page != null)
            {
                page.Items["CssRegistration:" + name] = name;
            }
        }
    }

    /// <summary>Central Administration's web-application picker: the web application chosen, the farm's first by default.</summary>
    public class WebApplicationSelector : WebControl
    {
        private Microsoft.SharePoint.Administration.SPWebApplication currentItem;

        public Microsoft.SharePoint.Administration.SPWebApplication CurrentItem
        {
            get { return currentItem ?? System.Linq.Enumerable.FirstOrDefault(Microsoft.SharePoint.Administration.SPFarm.Local.WebApplications); }
            set { currentItem = value; }
        }
    }

    public class SPControl : Control
    {
        /// <summary>The web of the request: the one the host set in SPContext.Current.</summary>
        public static SPWeb GetContextWeb(HttpContext context)
        {
            return SPContext.Current.Web;
        }

        public static SPSite GetContextSite(HttpContext context)
        {
            return SPContext.Current.Site;
        }
    }
}

namespace Microsoft.SharePoint.WebPartPages
{
    public enum Storage
    {
        None,
        Personal,
        Shared
    }

    /// <summary>Where SharePoint stores a web part's property value.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class WebPartStorageAttribute : Attribute
    {
        public WebPartStorageAttribute()
        {
        }

        public WebPartStorageAttribute(Storage storage)
        {
            Storage = storage;
        }

        public Storage Storage { get; set; }
    }

    /// <summary>The tool pane a web part's editor parts stand in, with its OK and Apply buttons.</summary>
    public class ToolPane : System.Web.UI.WebControls.WebParts.EditorZone
    {
        public System.Web.UI.WebControls.Button OK { get; } = new System.Web.UI.WebControls.Button();
        public System.Web.UI.WebControls.Button Apply { get; } = new System.Web.UI.WebControls.Button();
    }
}

namespace Microsoft.SharePoint.Administration
{
    /// <summary>A change to the web.config files of a web application, applied by the web service.</summary>
    public class SPWebConfigModification
    {
        public enum SPWebConfigModificationType
        {
            EnsureChildNode,
            EnsureAttribute,
            EnsureSection
        }

        public SPWebConfigModification(string name, string xpath)
        {
            Name = name;
            Path = xpath;
        }

        public string Name { get; set; }
        public string Path { get; set; }
        public uint Sequence { get; set; }
        public string Owner { get; set; }
        public SPWebConfigModificationType Type { get; set; }
        public string Value { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as SPWebConfigModification;
            return other != null && other.Name == Name && other.Path == Path && other.Owner == Owner;
        }

        public override int GetHashCode()
        {
            return (Name + "|" + Path).GetHashCode();
        }
    }

    public partial class SPWebApplication
    {
        public System.Collections.ObjectModel.Collection<SPWebConfigModification> WebConfigModifications { get; } = new System.Collections.ObjectModel.Collection<SPWebConfigModification>();
    }

    public partial class SPWebService
    {
        /// <summary>The in-memory farm keeps no web.config files: the modifications stay on their web applications.</summary>
        public void ApplyWebConfigModifications()
        {
        }
    }

    public partial class SPServiceCollection
    {
        public T GetValue<T>() where T : class
        {
            return GetValue<T>(string.Empty);
        }
    }
}

namespace Microsoft.SharePoint.WebControls
{
    /// <summary>The keys of a picked person's or group's data.</summary>
    public static class PeopleEditorEntityDataKey
    {
        public const string AccountName = "AccountName";
        public const string PrincipalType = "PrincipalType";
        public const string DisplayName = "DisplayName";
        public const string Email = "Email";
    }

    /// <summary>A person or group picked in a people editor.</summary>
    public class PickerEntity
    {
        public string Key { get; set; }
        public string DisplayText { get; set; }
        public string Description { get; set; }
        public bool IsResolved { get; set; }
        public string ProviderName { get; set; }
        public Microsoft.SharePoint.Administration.Claims.SPClaim Claim { get; set; }
        public System.Collections.Hashtable EntityData { get; } = new System.Collections.Hashtable();
    }

    /// <summary>
    /// The people picker: the entities typed or picked, resolved against the users and groups of the
    /// request's site collection.
    /// </summary>
    public class PeopleEditor : WebControl
    {
        public System.Collections.ArrayList Entities { get; } = new System.Collections.ArrayList();
        public System.Collections.ArrayList ResolvedEntities => new System.Collections.ArrayList(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<PickerEntity>(Entities), e => e.IsResolved)));
        public string SelectionSet { get; set; }
        public bool AllowTypeIn { get; set; } = true;
        public bool MultiSelect { get; set; } = true;
        public bool IsValid { get; private set; } = true;

        /// <summary>Resolves the entity's key as a user's login or a group's name of the site collection.</summary>
        public PickerEntity ValidateEntity(PickerEntity needsValidation)
        {
            SPWeb web = SPContext.Current.Site.RootWeb;
            SPUser user = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Cast<SPUser>(web.SiteUsers), u => string.Equals(u.LoginName, needsValidation.Key, StringComparison.OrdinalIgnoreCase));
            SPGroup group = user != null ? null : System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Cast<SPGroup>(web.SiteGroups), g => g.Name == needsValidation.Key);
            needsValidation.IsResolved = user != null || group != null;
            if (needsValidation.IsResolved)
            {
                needsValidation.DisplayText = user != null ? user.Name : group.Name;
                needsValidation.EntityData[PeopleEditorEntityDataKey.AccountName] = user != null ? user.LoginName : group.Name;
                needsValidation.EntityData[PeopleEditorEntityDataKey.PrincipalType] = user != null ? "User" : "SharePointGroup";
            }
            IsValid = needsValidation.IsResolved;
            return needsValidation;
        }
    }

    /// <summary>Content shown only for one user-interface version of the page.</summary>
    public class UIVersionedContent : Control
    {
        public int UIVersion { get; set; }
    }
}
