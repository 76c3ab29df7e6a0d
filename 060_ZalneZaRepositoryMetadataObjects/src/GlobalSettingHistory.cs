/*
 * Read-only view of one historical state of a global setting. Each getter calls OnAccess and then
 * reads RawData by the matching GlobalSetting property descriptor, so Name, Value and both type
 * ids come back as recorded.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Data;
	using System.Diagnostics.CodeAnalysis;
	using ZalneZa.Common;
	using ZalneZa.Common.Database.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Common.Xml;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Metadata;
	using ZalneZa.Repository.Metadata.Exceptions;
	
    [Serializable]
    public class GlobalSettingHistory : HistoryBase
    {
        #region Constructors

		internal GlobalSettingHistory ( DataObjectBase parent ) : base ( parent )
		{}

		#endregion

        // History properties
		#region Properties

		public String Name
		{
			get
			{
				OnAccess ();
				return RawData.GetValue<String> ( Common.Metadata.ObjectDescriptors.GlobalSetting.Properties.Name );
			}
		}
		
		/// <summary>
		/// The type references are returned as raw ObjectIds; unlike GlobalSetting, nothing here
		/// turns them into objects or enums.
		/// </summary>
		public ObjectId IDSettingType
		{
			get 
			{
				OnAccess ();
				return RawData.GetValue<ObjectId> ( Common.Metadata.ObjectDescriptors.GlobalSetting.Properties.IDSettingType );
			}
		}
		
		public ObjectId IDSettingDataType
		{
			get 
			{
				OnAccess ();
				return RawData.GetValue<ObjectId> ( Common.Metadata.ObjectDescriptors.GlobalSetting.Properties.IDSettingDataType );
			}
		}
		
		/// <summary>
		/// Value is returned as the stored string, with no conversion.
		/// </summary>
		public String Value
		{
			get
			{
				OnAccess ();
				return RawData.GetValue<String> ( Common.Metadata.ObjectDescriptors.GlobalSetting.Properties.Value );
			}
		}
		#endregion
	}
}
