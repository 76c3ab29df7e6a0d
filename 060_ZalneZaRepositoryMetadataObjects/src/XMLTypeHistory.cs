/*
 * Exposes one past snapshot of an XMLType as read-only string properties. Each getter calls
 * OnAccess from HistoryBase before reading RawData with the live XMLType's property descriptors.
 * That way Name, Version, Description, XSD and DefaultXML match the current object's fields. There
 * are no setters, so a snapshot cannot be edited.
 */
using System;
using ZalneZa.Repository.Contracts.DataContracts;
using C = ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class XMLTypeHistory : HistoryBase
    {
		internal XMLTypeHistory(DataObjectBase parent) : base(parent)
		{ }

		#region Historical data access
		public string Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(XMLType.ObjectType.Properties.Name);
			}
		}

		public string Version
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(XMLType.ObjectType.Properties.Version);
			}
		}

		public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(XMLType.ObjectType.Properties.Description);
			}
		}

		public string XSD
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(XMLType.ObjectType.Properties.XSD);
			}
		}

        public string DefaultXML
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(XMLType.ObjectType.Properties.DefaultXML);
            }
        }
		#endregion
	}
}
