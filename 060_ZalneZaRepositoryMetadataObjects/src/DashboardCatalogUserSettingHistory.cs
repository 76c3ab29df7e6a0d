using System;

using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A read-only snapshot of one past version of a DashboardCatalogUserSetting; every getter
	/// calls OnAccess before reading the raw values.
	/// </summary>
	public class DashboardCatalogUserSettingHistory : HistoryBase
	{
        /// <summary />
        internal DashboardCatalogUserSettingHistory(DataObjectBase parent): base(parent)
        {
        }
        
        /// <summary>
		/// Guid of object in key column. .
		/// </summary> 
		public ObjectId IDProjectOrModel 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDProjectOrModel);
			}
		}
		
		/// <summary>
		/// Identifier of authorization object (person, role or process).
		/// </summary> 
		public ObjectId IDAuthorizationObject 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDAuthorizationObject);
			}
		}
		
		/// <summary>
		/// Id of author to whom user setting belongs.
		/// </summary> 
		public ObjectId IDSetting 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDSetting);
			}
		}
		
		/// <summary>
		/// Setting value. .
		/// </summary> 
		public String Value 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserSetting.Properties.Value);
			}
		}
		
		/// <summary>
		/// Identifier of exported object (content). .
		/// </summary> 
		public ObjectId IDProjectContent 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserSetting.Properties.IDProjectContent);
			}
		}
		
		/// <summary>
		/// Indicator of state of exported authorization setting. Values:  0 - New   1 - Incoming copy    2 - Unsatisfied reference .
		/// </summary> 
		public Int32 ProjectContentState 
		{ 
			get 
			{
			    // Returned as a raw Int32 with no enum cast, unlike the live object.
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<System.Int32>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserSetting.Properties.ProjectContentState);
			}
		}
		
		/// <summary>
		/// Flag indicating the exported authorization setting is protected.
		/// </summary> 
		public Boolean IsProjectContentProtected 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<System.Boolean>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardCatalogUserSetting.Properties.IsProjectContentProtected);
			}
		}
		
	}
}
