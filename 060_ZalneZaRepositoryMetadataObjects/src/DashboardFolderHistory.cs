using System;

using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A read-only snapshot of one past version of a DashboardFolder; each getter calls OnAccess
	/// before reading the raw values through the DashboardFolder descriptor.
	/// </summary>
	public class DashboardFolderHistory : HistoryBase
	{
        /// <summary />
        internal DashboardFolderHistory(DataObjectBase parent): base(parent)
        {
        }
        
        /// <summary>
		/// ID of parent dashboard folder or '{00000000-0000-0000-0000-000000000000}' if the parent folder is catalogue.  This field is added with version 2.2.2. .
		/// </summary> 
		public ObjectId IDDashboardParentFolder 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolder.Properties.IDDashboardParentFolder);
			}
		}
		
		/// <summary>
		/// Id of dashboard catalogue (catalog).
		/// </summary> 
		public ObjectId IDDashboardCatalog 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolder.Properties.IDDashboardCatalog);
			}
		}
		
		/// <summary>
		/// Name of dashboard folder. .
		/// </summary> 
		public String Name 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<System.String>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolder.Properties.Name);
			}
		}
		
		/// <summary>
		/// Guid of multi-language name stored in associated shared string object. .
		/// </summary> 
		public ObjectId IDNameProjectSharedString 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolder.Properties.IDNameProjectSharedString);
			}
		}
		
		/// <summary>
		/// Guid of multi-language description stored in associated shared string object. .
		/// </summary> 
		public ObjectId IDDescProjectSharedString 
		{ 
			get 
			{
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolder.Properties.IDDescProjectSharedString);
			}
		}
		
		/// <summary>
		/// Value indicating order of dashboard folder in parent folder. .
		/// </summary> 
		public Double ChildOrder 
		{ 
			get 
			{
			    // The order is a Double, so it can take fractional values.
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<System.Double>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolder.Properties.ChildOrder);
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
			    return RawData.GetValue<ZalneZa.Common.ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolder.Properties.IDProjectContent);
			}
		}
		
		/// <summary>
		/// Indicator of state of exported authorization setting. Values:  0 - New   1 - Incoming copy    2 - Unsatisfied reference .
		/// </summary> 
		public Int32 ProjectContentState 
		{ 
			get 
			{
			    // Returned as a raw Int32, without any cast to the state enum.
			    OnAccess();
			    // Must not be a property reference to the current object because this is a history object 
			    return RawData.GetValue<System.Int32>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolder.Properties.ProjectContentState);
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
			    return RawData.GetValue<System.Boolean>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardFolder.Properties.IsProjectContentProtected);
			}
		}
		
	}
}
