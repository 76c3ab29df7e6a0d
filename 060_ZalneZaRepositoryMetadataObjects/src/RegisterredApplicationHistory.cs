/*
 * Exposes one stored version of a registered application as read-only Name, Description and Key
 * values. Each getter calls OnAccess and then reads RawData using the live object's property
 * descriptors.
 */
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a version of <see cref="RegisterredApplication"/>.
	/// </summary>
	public class RegisterredApplicationHistory : HistoryBase
	{
		internal RegisterredApplicationHistory(DataObjectBase parent) : base(parent)
		{
		}
		
		public string Name
		{
			get
			{
				// Every getter here calls OnAccess before reading RawData, and new getters should
				// keep that order.
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.RegisterredApplication.Properties.Name);
			}
		}
		
		public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.RegisterredApplication.Properties.Description);
			}
		}
		
		public string Key
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.RegisterredApplication.Properties.Key);
			}
		}
	}
}
