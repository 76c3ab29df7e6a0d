/*
 * A history entry for a role that gives read-only access to its recorded project or model id,
 * name, description, child order and project-content fields. Every getter calls OnAccess before
 * reading RawData with the matching property descriptor of ApplicationBookingStoreRole, typed per
 * property.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Security;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts;
	
	[global::System.CodeDom.Compiler.GeneratedCode("BI.Repository.Lib.Generator", "11.0.0.179")]
	public class ApplicationBookingStoreRoleHistory : HistoryBase
	{
		#region Constructors

		internal ApplicationBookingStoreRoleHistory(DataObjectBase parent)
			: base(parent)
		{
			
		}

		#endregion
		#region Properties

		/// <summary>
		/// The OnAccess call precedes the RawData read here and in each getter below.
		/// </summary>
		public ZalneZa.Common.ObjectId IDProjectOrModel
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ApplicationBookingStoreRole.Properties.IDProjectOrModel);
			}
		}

		public string Name
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingStoreRole.Properties.Name);
			}
		}

		public string Description
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingStoreRole.Properties.Description);
			}
		}

		/// <summary>
		/// Declared as a nullable double, unlike ProjectContentState and IsProjectContentProtected,
		/// which are read as plain int and bool.
		/// </summary>
		public double? ChildOrder
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<double?>(ObjectDescriptors.ApplicationBookingStoreRole.Properties.ChildOrder);
			}
		}

		public ZalneZa.Common.ObjectId IDProjectContent
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ApplicationBookingStoreRole.Properties.IDProjectContent);
			}
		}

		public int ProjectContentState
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.ApplicationBookingStoreRole.Properties.ProjectContentState);
			}
		}

		public bool IsProjectContentProtected
		{
			get 
			{ 
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ApplicationBookingStoreRole.Properties.IsProjectContentProtected);
			}
		}

		#endregion
	}
}
