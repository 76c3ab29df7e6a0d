using System;
using System.Collections.Generic;
using System.Security.Permissions;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.BusinessData.MetadataModel;
using Microsoft.SharePoint.BusinessData.MetadataModel.Collections;
using Microsoft.SharePoint.BusinessData.Runtime;
using Dorveren.CompanyOn.Core.Repository;
using Dorveren.CompanyOn.Core.Workspace;

namespace Dorveren.LN
{
    public partial class LNFeautreReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// Checks if given list has entries with LogicalID_x0020_Prefix = lid://dorveren.workspacebi
        /// </summary>
        /// <param name="appList">Repository App List</param>
        private Boolean CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            Boolean checkAppList = false;
            // A null list counts as having no entry rather than throwing.
            if (appList != null)
            {
                SPQuery DQueryOP = new SPQuery();
                // This is an exact match on the whole prefix value, not a starts-with test.
                string cmdOP = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                DQueryOP.Query = cmdOP;
                SPListItemCollection patcheslistItemcollectionOP = appList.GetItems(DQueryOP);

                if (patcheslistItemcollectionOP != null && patcheslistItemcollectionOP.Count > 0)
                {
                    checkAppList = true;
                }
                else
                {
                    checkAppList = false;
                }
            }
            return checkAppList;
        }

        /// <summary>
        /// Deletes every deployment item whose Logical ID equals logicalId exactly; if nothing
        /// matches, nothing is deleted. appDeploymentList must not be null.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery query = new SPQuery();
            // Escape the identifier so characters such as < or & cannot break the CAML XML.
            string cmdOP = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            query.Query = cmdOP;
            SPListItemCollection patcheslistItemcollectionOP = appDeploymentList.GetItems(query);
            if (patcheslistItemcollectionOP != null)
            {
                if (patcheslistItemcollectionOP.Count > 0)
                {
                    // Collect the IDs first and delete afterwards, so no item is removed while the
                    // query result is still being enumerated.
                    List<int> deleteIds = new List<int>();

                    foreach (SPListItem delItem in patcheslistItemcollectionOP)
                    {
                        deleteIds.Add(delItem.ID);
                    }

                    foreach (int deleteId in deleteIds)
                    {
                        SPListItem listItemToDelete = appDeploymentList.GetItemById(deleteId);
                        if (listItemToDelete != null)
                        {
                            listItemToDelete.Delete();

                        }
                    }
                }
            }

        }
    }
}
