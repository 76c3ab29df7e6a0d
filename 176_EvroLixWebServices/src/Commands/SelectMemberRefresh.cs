/*
 * Runs the member-selection refresh command and parses its text output as a Member tree with the
 * shared XML loader. The caller gets the root's Children list, not the root itself.
 */
using System;
using System.Collections.Generic;

namespace EvroLix.WebServices.Commands
{
    public class SelectMemberRefresh : InstanceDependantCommand
    {
        public SelectMemberRefresh()
        {
            m_sCommandId = "SelectMember_Refresh";
        }

        public CommandStatus Execute(out List<WSDataProvider.PropertyBags.ElementBrowser.Member> members)
        {
            // members stays null if running or parsing fails, so callers should check the returned
            // Status before using it.
            members = null;
            try
            {
                string strOut = string.Empty;
                base.Execute(out strOut);
                WSDataProvider.PropertyBags.ElementBrowser.Member tree = WSDataProvider.XmlObject.Load<EvroLix.WSDataProvider.PropertyBags.ElementBrowser.Member>(strOut);
                // Only the root's direct children are handed back; the root node is discarded.
                members = tree.Children;
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }

            return Status;
        }
    }
}
