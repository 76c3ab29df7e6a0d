/*
 * Gives read-only access to a reporting script's values as kept in a history record. Every
 * property first calls OnAccess and then reads its raw-data slot through the ReportingScript
 * descriptor's properties, so a history record exposes the same fields as the live script but with
 * no setters.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;
using PostSharp.Aspects;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region ReportingScriptHistory

	public class ReportingScriptHistory : HistoryBase
	{
		#region Constructors

		internal ReportingScriptHistory(DataObjectBase parent)
			: base(parent)
		{
		}
		
		#endregion 

		#region Properties
		
		public ObjectId IDReporting
		{
			get
			{
				// OnAccess runs before each raw-data read, and every property below follows the
				// same order.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingScript.Properties.IDReporting);
			}
		}

		public string Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingScript.Properties.Name);
			}
		}

		public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingScript.Properties.Description);
			}
		}

		public ObjectId IDReportingScriptLanguage
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingScript.Properties.IDReportingScriptLanguage);
			}
		}

		public ObjectId IDReportingScriptEvent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingScript.Properties.IDReportingScriptEvent);
			}
		}

		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingScript.Properties.IDProjectContent);
			}
		}
		
		public int ProjectContentState
		{
			get
			{
				OnAccess();
				// Returned as a plain int, not cast to ProjectContentState as on the live script.
				return RawData.GetValue<int>(ObjectDescriptors.ReportingScript.Properties.ProjectContentState);
			}
		}
		
		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ReportingScript.Properties.IsProjectContentProtected);
			}
		}
		
		public string Script
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingScript.Properties.Script);
			}
		}
		#endregion
	}
	#endregion
}
