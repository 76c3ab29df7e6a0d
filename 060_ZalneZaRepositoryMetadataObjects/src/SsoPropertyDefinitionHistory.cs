using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents the instance of an object defined by SsoPropertyDefinition.
	/// </summary>
	public class SsoPropertyDefinitionHistory : HistoryBase
	{

		#region Constructor
		/// <summary>
		/// Constructor which requires the Parent object and the Order of the instance so we can fetch from the history.
		/// </summary>
		/// <param name="parent">Object Parent.</param>
		internal SsoPropertyDefinitionHistory(DataObjectBase parent) : base(parent)
		{
		}
		#endregion

		#region Properties
        /// <summary>
		/// Gets name.
		/// </summary>
		public string Name  
		{
			// OnAccess runs before every read so the history snapshot is in place before RawData
			// is read.
			get
			{
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.SsoPropertyDefinition.Properties.Name);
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
				return RawData.GetValue<String>(ObjectDescriptors.SsoPropertyDefinition.Properties.Description);
			}
		}

		/// <summary>
		/// Gets the identifier of the associated SSO Property Definition Set.
		/// </summary>
		public ObjectId IDSsoPropertyDefinitionSet  
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoPropertyDefinition.Properties.IDSsoPropertyDefinitionSet);
			}
		}

		/// <summary>
		/// Gets the identifier of the associated SSO property data type.
		/// </summary>
		public ObjectId IDSsoPropertyDataType  
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoPropertyDefinition.Properties.IDSsoPropertyDataType);
			}
		}
		#endregion
	}
}
