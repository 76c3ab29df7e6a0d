/*
 * Wraps one database interface record for reading and lets an administrator switch it on or off.
 * Every getter reads straight from the held record. The Enabled setter first checks the
 * AdministerCOS permission, then, under a lock, calls the data layer and updates the local flag
 * only when the value actually changes.
 */
namespace ZalneZa.Repository.Metadata.Administration
{
	using System;
	using System.ComponentModel;
	using ZalneZa.Common;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Objects;

	internal class DatabaseInterface : IDatabaseInterface
	{
		private RepositoryAdministration _administration;
		private DatabaseInterfaceInfo _data;
		
		public DatabaseInterface(RepositoryAdministration administration, DatabaseInterfaceInfo data)
		{
			_administration = administration;
			_data = data;
		}

		public ObjectId Id { get { return _data.Id; } }

		public String Name { get { return _data.Name; } }
		
		public String Description { get { return _data.Description; } }

		public String Interface { get { return _data.Interface; } }
		
		public Version Version { get { return _data.Version; } }
		
		public Boolean Enabled 
		{
			get { return _data.Enabled; }
			set
			{
				_administration.Repository.CheckPermission(GetType(), PermissionID.RepositoryPermission.AdministerCOS);
				lock (this)
				{
					if (_data.Enabled != value)
					{
						// The data layer is called before the cached flag is updated, so if the
						// call throws, Enabled keeps its old value.
						_administration.Data.EnableDisableDatabaseInterface(_data.Interface, value);
						_data.Enabled = value;
					}
				}
			}
		}

		public Boolean IsCurrent { get { return _data.IsCurrent; } }
	}
}
