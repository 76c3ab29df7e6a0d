/*
 * Read-only history record for a value of a report variable. Every getter calls OnAccess, then
 * reads one value from RawData keyed by the ReportingReportVariableVar descriptor's properties.
 * Two ids link the record to its variable and to a role or authorization object, and Content holds
 * the stored text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    [Serializable]
    public class ReportingReportVariableVarHistory : HistoryBase
    {
        /// <summary>
        /// Internal constructor that only forwards the owning object to HistoryBase.
        /// </summary>
        internal ReportingReportVariableVarHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Both id getters return ObjectId values straight from RawData; nothing here checks them
        /// for null or emptiness.
        /// </summary>
        public ZalneZa.Common.ObjectId IDReportingReportVariable
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingReportVariableVar.Properties.IDReportingReportVariable);
            }
        }

        public ZalneZa.Common.ObjectId IDRoleOrAuthorization
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingReportVariableVar.Properties.IDRoleOrAuthorization);
            }
        }

        public ZalneZa.Common.ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingReportVariableVar.Properties.IDProjectContent);
            }
        }

        public System.Int32 ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<System.Int32>(ObjectDescriptors.ReportingReportVariableVar.Properties.ProjectContentState);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingReportVariableVar.Properties.IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Content is returned just as RawData holds it, with no parsing or conversion in this
        /// getter.
        /// </summary>
        public System.String Content
        {
            get
            {
                OnAccess();
                return RawData.GetValue<System.String>(ObjectDescriptors.ReportingReportVariableVar.Properties.Content);
            }
        }
    }
}
