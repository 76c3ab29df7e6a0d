using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents the instance of an object defined by SsoPropertyDefinitionSet.
	/// </summary>
	public class SsoPropertyDefinitionSetHistory : HistoryBase
	{

		#region Constructor
		/// <summary>
		/// Constructor which requires the Parent object and the Order of the instance so we can fetch from the history.
		/// </summary>
		/// <param name="parent">Object Parent.</param>
		internal SsoPropertyDefinitionSetHistory(DataObjectBase parent) : base(parent)
		{
		}
		#endregion

		#region Properties
        /// <summary>
		/// Gets name of the SSO property definition set.
		/// </summary>
		public string Name  
		{
			get
			{
				// OnAccess must run before RawData is read so the history data is loaded first.
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.SsoPropertyDefinitionSet.Properties.Name);
			}
		}

		/// <summary>
		/// Gets description of the description.
		/// </summary>
		public string Description  
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.SsoPropertyDefinitionSet.Properties.Description);
			}
		}
		#endregion
	}
}
