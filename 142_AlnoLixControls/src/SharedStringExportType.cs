using System;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Export Type of SharedStrings if they will be imported or exported
	/// </summary>
	public class SharedStringExportType
	{
		ExportType m_ExportType;
		string m_Description = string.Empty;

		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="eType">Export Type</param>
		/// <param name="sDescription">Additional export type Description</param>
		public SharedStringExportType(ExportType eType, string sDescription)
		{
			this.m_ExportType = eType;
			// The description is stored as given and may be null, unlike the event argument types
			// here.
			this.m_Description = sDescription;
		}

		/// <summary>
		/// Additional Description for the export Type
		/// </summary>
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		/// <summary>
		/// Export Type of SharedStrings 
		/// </summary>
		public AlnoLix.Controls.ExportType ExportType
		{
			get { return m_ExportType; }
			set { m_ExportType = value; }
		}
	}
}
