using System;
using System.Xml.Serialization;

using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a ZalneZa.Repository.Metadata.Objects.DatabaseProviderHistory.
	/// </summary>
	public class DatabaseProviderHistory : HistoryBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderHistory"/> class.
		/// </summary>
		/// <param name="parent">the Parent <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase"/> of the new instance.</param>
		internal DatabaseProviderHistory(DataObjectBase parent) : base(parent) {}
		
		/// <summary>
		/// Gets the Name.
		/// </summary>
		public String Name
		{
			get
			{
				// OnAccess runs before every read so the raw data is ready; each value is read
				// from the provider's property set, not from a history-specific one.
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.DatabaseProvider.Properties.Name);
			}
		}
		
		/// <summary>
		/// Gets the Description.
		/// </summary>
		public String Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<String>(ObjectDescriptors.DatabaseProvider.Properties.Description);
			}
		}
		
		/// <summary>
		/// Gets the UseODBO.
		/// </summary>
		public Boolean UseODBO
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.DatabaseProvider.Properties.UseODBO);
			}
		}
		
		/// <summary>
		/// Gets the NTAuthPossible.
		/// </summary>
		public Boolean NTAuthPossible
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.DatabaseProvider.Properties.NTAuthPossible);
			}
		}
		
		/// <summary>
		/// Gets the IsRDBMS.
		/// </summary>
		public Boolean IsRDBMS
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.DatabaseProvider.Properties.IsRDBMS);
			}
		}
		
		/// <summary>
		/// Gets the IsOLAP.
		/// </summary>
		public Boolean IsOLAP
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.DatabaseProvider.Properties.IsOLAP);
			}
		}
		
		/// <summary>
		/// Gets the IsSAP.
		/// </summary>
		public Boolean IsSAP
		{
			get
			{
				OnAccess();
				return RawData.GetValue<Boolean>(ObjectDescriptors.DatabaseProvider.Properties.IsSAP);
			}
		}
	}
}
