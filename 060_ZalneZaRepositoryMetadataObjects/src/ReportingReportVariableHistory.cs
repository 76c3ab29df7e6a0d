/*
 * Read-only snapshot of a report variable as kept in history. Each getter calls OnAccess and then
 * reads one value from RawData, using the live ReportingReportVariable descriptor's property
 * definitions as keys, so the history record and the live object share one set of keys. The class
 * declares no setters.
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
    public class ReportingReportVariableHistory : HistoryBase
    {
        /// <summary>
        /// Internal, so code outside this assembly cannot create entries directly; the owning
        /// object is passed to HistoryBase unchanged.
        /// </summary>
        internal ReportingReportVariableHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// OnAccess runs before the read in every getter here, so whatever it does happens before
        /// RawData is consulted.
        /// </summary>
        public ZalneZa.Common.ObjectId IDReportingReport
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingReportVariable.Properties.IDReportingReport);
            }
        }

        public System.String Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<System.String>(ObjectDescriptors.ReportingReportVariable.Properties.Name);
            }
        }

        public System.String Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<System.String>(ObjectDescriptors.ReportingReportVariable.Properties.Description);
            }
        }

        /// <summary>
        /// Persistency and ProjectContentState come back as plain Int32 values; this class does not
        /// interpret them.
        /// </summary>
        public System.Int32 Persistency
        {
            get
            {
                OnAccess();
                return RawData.GetValue<System.Int32>(ObjectDescriptors.ReportingReportVariable.Properties.Persistency);
            }
        }

        public ZalneZa.Common.ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingReportVariable.Properties.IDProjectContent);
            }
        }

        public System.Int32 ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<System.Int32>(ObjectDescriptors.ReportingReportVariable.Properties.ProjectContentState);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingReportVariable.Properties.IsProjectContentProtected);
            }
        }

    }
}
