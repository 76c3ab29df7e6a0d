/*
 * Concrete workspace page that adds nothing to its base, so it inherits the master page swap and
 * custom property loading done at pre-init.
 */
using System.Web;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.Practices.ServiceLocation;
using Dorveren.CompanyOn.Core.Impl.Common;
using Microsoft.SharePoint.Administration;

namespace Dorveren.CompanyOn.Core
{
    public class WorkspaceWebPartPage : WorksapceWebPartPageBase
    {

    }
}
