// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll, namespaces
// Microsoft.SharePoint.WebControls and Microsoft.SharePoint.Security): the page and control base classes
// that SharePoint's pages, field controls and menus derive from, over System.Web's.
using System;
using System.Security;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.SharePoint.WebControls
{
    /// <summary>Base of pages under /_layouts.</summary>
    public class LayoutsPageBase : Page
    {
        public SPWeb Web => SPContext.Current.Web;
        public SPSite Site => SPContext.Current.Site;
    }

    /// <summary>Base of the control that shows and edits one field of a list item.</summary>
    public class BaseFieldControl : WebControl, INamingContainer
    {
        public string FieldName { get; set; }
        public SPListItem ListItem => SPContext.Current.ListItem;
        public SPListItem Item => ListItem;
        public SPControlMode ControlMode { get; set; } = SPControlMode.Display;

        public virtual object ItemFieldValue
        {
            get { return ListItem == null ? null : ListItem[FieldName]; }
            set { ListItem[FieldName] = value; }
        }

        public virtual object Value
        {
            get { return ItemFieldValue; }
            set { ItemFieldValue = value; }
        }

        public virtual void UpdateFieldValueInItem()
        {
            ItemFieldValue = Value;
        }
    }

    /// <summary>The user menu of a SharePoint page.</summary>
    public class Welcome : WebControl
    {
        public Control ExplicitLogout { get; } = new PersonalActions();
    }

    public class PersonalActions : Control
    {
        public Control MenuTemplateControl { get; } = new FeatureMenuTemplate();
    }

    public class FeatureMenuTemplate : Control
    {
    }

    public class MenuItemTemplate : Control
    {
    }

    public class SubMenuTemplate : Control
    {
    }

    /// <summary>The ribbon of a SharePoint page.</summary>
    public class SPRibbon : WebControl
    {
        public static SPRibbon GetCurrent(Page page)
        {
            return page.Items[typeof(SPRibbon)] as SPRibbon;
        }
    }
}

namespace Microsoft.SharePoint.Security
{
    /// <summary>Code-access demand for the SharePoint object model; the in-memory host grants it.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class SharePointPermissionAttribute : CodeAccessSecurityAttribute
    {
        public SharePointPermissionAttribute(SecurityAction action) : base(action)
        {
        }

        public bool ObjectModel { get; set; }

        public override IPermission CreatePermission()
        {
            return new SecurityPermission(PermissionState.Unrestricted);
        }
    }
}
