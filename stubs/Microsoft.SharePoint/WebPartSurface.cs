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

        public SPListItem AddItem()
        {
            return Items.Add();
        }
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
