using System;
using System.Runtime.InteropServices;

namespace FendeZo
{
	#region ValidityDate
 
	/// <summary>
	/// </summary>
	[ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("A5812A05-2261-42ef-BD44-EB8152E4EACA")]
    [System.ComponentModel.Description("Class to store vailidity date range for sso object property. The default validity is from 1.jan 0001 to 31.dec 9999.")]
    public sealed class ValidityDate
	{
		/// <summary>
		/// All members forward to this inner instance, so this COM class holds no date state of its
		/// own.
		/// </summary>
		private AlnoLix.Tools.SSO.ValidityDate m_valdate = null;
		#region constructor
        /// <summary>
        /// constructor
        /// </summary>
		public ValidityDate()
		{
			// Created eagerly so no member has to check for null before forwarding.
			m_valdate = new AlnoLix.Tools.SSO.ValidityDate();
		}
		#endregion
		#region Properties for default start and end date
		/// <summary>
		/// this property allows to read and modify the start date
		/// </summary>
		public System.DateTime StartDate
		{
			get
			{
				return m_valdate.StartDate;
			}
			// The DispId sits on the setter only, so the get and set accessors carry different
			// dispatch metadata.
			[DispIdAttribute(200000)]
			[System.ComponentModel.Description("property if set a start date is specified the sso object will be valid for logon beginning that date.")]
			set
			{
				m_valdate.StartDate = value;
			}
		}
		/// <summary>
		/// this property return true if the start date has been filled
		/// </summary>
		public bool IsStartSet
		{
			[DispIdAttribute(200010)]
			[System.ComponentModel.Description("return true if the start date has been set")]
			get
			{
				return m_valdate.IsStartSet;
			}
		}
		/// <summary>
		/// this method sets the start date back to default
		/// </summary>
		[DispIdAttribute(200020)]
		[System.ComponentModel.Description("set the start date back to default.")]
		public void SetStartDateToDefault()
		{
			// Resets only the start; the end date and its IsEndSet flag stay as they are.
			m_valdate.SetStartDateToDefault();
		}
		/// <summary>
		/// this property allows to read and modify the end date
		/// </summary>
		public System.DateTime EndDate
		{
			get
			{
				return m_valdate.EndDate;
			}
			[DispIdAttribute(200030)]
			[System.ComponentModel.Description("property if set an end date is specified the sso object will be valid for logon till that date.")]
			set
			{
				m_valdate.EndDate = value;
			}
		}
		/// <summary>
		/// this property return true if the end date has been filled
		/// </summary>
		public bool IsEndSet
		{
			[DispIdAttribute(200040)]
			[System.ComponentModel.Description("return true if the end date has been set.")]
			get
			{
				return m_valdate.IsEndSet;
			}
		}
		/// <summary>
		/// this method sets the end date back to default
		/// </summary>
		[DispIdAttribute(200050)]
		[System.ComponentModel.Description("set the end date back to default.")]
		public void SetEndDateToDefault()
		{
			m_valdate.SetEndDateToDefault();
		}
		/// <summary>
		/// the method checks, whether the given date is within the valid ranges
		/// </summary>
		[DispIdAttribute(200060)]
		[System.ComponentModel.Description("the method checks, whether the given date is within the valid ranges.The method returns true if the date is in valid range.")]
		public bool IsValidDate(System.DateTime currentdate)
		{
			// Both bounds take part in the check, including any bound still at its default.
			return m_valdate.IsValidDate(currentdate);
		}
		/// <summary>
		/// the method serialize the class content to an none human readable string
		/// </summary>
		[DispIdAttribute(200070)]
		[System.ComponentModel.Description("serialize ther content of this class to a string.")]
		public string Serialize()
		{
			// The string is meant only for Deserialize, not for display or parsing elsewhere.
			return m_valdate.Serialize();
		}
		/// <summary>
		/// the method deserialize a nonn-human readable string and set class content
		/// </summary>
		[DispIdAttribute(200080)]
		[System.ComponentModel.Description("deserialize the string parameter and set the class content.")]
		public void Deserialize(string input)
		{
			// Overwrites both dates and their set flags with what the string holds.
			m_valdate.Deserialize(input);
		}
		#endregion
	}
	#endregion
}
