/*
 * Requests the list for a range of a report: the ReportGuid and RangeGuid properties are written
 * as escaped report and range elements after the base parameters, and Execute returns the server's
 * raw response text.
 */
using System;
using System.Text;


namespace EvroLix.WebServices.Commands
{
	public class FolderPrintGetList : FolderPrintCommand
	{
		protected string m_sRangeGuid = null;               // in
		protected string m_sReportGuid = null;               // in
		

		public FolderPrintGetList() : base()
		{
			m_sCommandId = "FolderPrint_GetList";
			m_sDescription = "Retrievs the list (hierarchy) for a range from the Server.";
		} // FolderPrintGetList

		/// <summary>
		/// Property ReportGuid
		/// </summary>
		/// <value>string</value>
		public string ReportGuid
		{
			get
			{
				return this.m_sReportGuid;
			} // get
			set
			{
				this.m_sReportGuid = value;
			} // set
		} // ReportGuid
		
		/// <summary>
		/// Property RangeGuid
		/// </summary>
		/// <value>string</value>
		public string RangeGuid
		{
			get
			{
				return this.m_sRangeGuid;
			} // get
			set
			{
				this.m_sRangeGuid = value;
			} // set
		} // RangeGuid

		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren(ref buffer);
			// Both values pass through SecurityElement.Escape, and an unset GUID yields an empty
			// element.
			buffer.Append("<report>" + System.Security.SecurityElement.Escape(this.m_sReportGuid) + "</report>");
			buffer.Append("<range>" + System.Security.SecurityElement.Escape(this.m_sRangeGuid) + "</range>");
		} // OnWriteParametersNodeChildren

		public CommandStatus Execute(out string list)
		{
			// list stays null if the base call throws. The exception is recorded in Result, and
			// the method returns the command's Status instead of throwing.
			list = null;
			try
			{
				string tempResult = string.Empty;
				base.Execute(out tempResult);

				list = tempResult;
			}
			catch (Exception ex)
			{					
				this.Result.AddError(ex);
			} // catch

			return this.Status;
		} // Execute
	} // class FolderPrintGetList
} // namespace
