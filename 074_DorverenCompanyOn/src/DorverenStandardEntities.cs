/*
 * Gives the partial class DorverenStandardEntities a public parameterless constructor whose empty
 * body does no setup when an instance is created.
 */
using CC = Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint;
using System.Security.Principal;
using System.Web.Security;
using Microsoft.Practices.ServiceLocation;

namespace Dorveren.CompanyOn
{
    public partial class DorverenStandardEntities
    {
        public DorverenStandardEntities()
        {
        }
    }
}
