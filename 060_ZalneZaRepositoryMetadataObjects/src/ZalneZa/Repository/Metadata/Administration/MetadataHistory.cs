/*
 * Exposes history settings for each object type, loaded lazily from the data layer. The first
 * lookup or enumeration fetches the full list through OnAccess, and the list stays cached for the
 * life of the instance. GetStatistics bypasses the cache and fetches fresh counts up to a date.
 * Each ObjectHistoryInformation is both a setting that can be enabled, queried or dropped, and a
 * statistic that carries counts.
 */
namespace ZalneZa.Repository.Metadata.Administration
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Objects;

	internal class MetadataHistory : IMetadataHistory
	{
		private RepositoryAdministration _administration;
		private List<ObjectHistoryInformation> _history;

		public MetadataHistory(RepositoryAdministration administration)
		{
			_administration = administration;
		}

		public IObjectHistory this[String objectTypeName] 
		{ 
			get 
			{
				OnAccess();
				// Compares metadata type names ignoring case and returns null when no type
				// matches.
				return _history.FirstOrDefault(h => String.Compare(h.ObjectType.MetadataType, objectTypeName, true) == 0);
			} 
		}

		public IObjectHistory this[ObjectDescriptor objectType] 
		{ 
			get
			{
				OnAccess();
				// Compares base descriptors on both sides, so descriptors that share a base type
				// resolve to the same entry.
				return _history.FirstOrDefault(h => h.ObjectType.BaseDescriptor == objectType.BaseDescriptor);
			} 
		}

		public IEnumerable<IObjectHistoryStatistic> GetStatistics(DateTime beforeDate)
		{
			var targets = new List<IObjectHistoryStatistic>();
			// Builds a new list on each call, querying with true and the given date, and never
			// touches the cached history.
			foreach (var info in _administration.Data.GetObjectHistory(null, true, beforeDate))
			{
				targets.Add(new ObjectHistoryInformation(_administration, info));
			}
			return targets;
		}

		public IEnumerator<IObjectHistory> GetEnumerator()
		{
			OnAccess();
			return _history.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// The null check is repeated inside the lock, and the list is assigned only after it is
		/// filled, so callers never see a partial list and the list is loaded once.
		/// </summary>
		private void OnAccess()
		{
			if (_history != null) 
			{
				return;
			}

			lock (this)
			{
				if (_history != null)
				{
					return;
				}
				var history = new List<ObjectHistoryInformation>();
				foreach (var info in _administration.Data.GetObjectHistory(null, false, DateTime.MinValue))
				{
					history.Add(new ObjectHistoryInformation(_administration, info));
				}
				System.Threading.Volatile.Write(ref _history, history);
			}
		}
	}

	internal class ObjectHistoryInformation : IObjectHistory, IObjectHistoryStatistic
	{
		private RepositoryAdministration _administration;
		private ObjectHistoryInfo _data;

		public ObjectHistoryInformation(RepositoryAdministration administration, ObjectHistoryInfo data)
		{
			_administration = administration;
			_data = data;
		}
		
		public ObjectDescriptor ObjectType { get { return _data.ObjectTypePacket.Unwrap(); } }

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
						// An unchanged value makes no data layer call, and the local flag changes
						// only after the call succeeds.
						_administration.Data.EnableDisableHistory(_data.ObjectTypePacket, value);
						_data.Enabled = value;
					}
				}
			}
		}

		public IObjectHistoryStatistic GetStatistic(DateTime beforeDate)
		{
			var info = _administration.Data.GetObjectHistory(_data.ObjectTypePacket, true, beforeDate);
			// Only a single returned row counts as a statistic; a null result or any other count
			// gives null.
			if ((info != null) && (info.Count == 1))
			{
				return new ObjectHistoryInformation(_administration, info[0]);
			}
			return null;
		}

		public void Drop(DateTime beforeDate)
		{
			// CountAll and CountDate on this instance keep their loaded values after the drop.
			_administration.Data.DropHistory(_data.ObjectTypePacket, beforeDate);
		}

		public Int32 CountAll { get { return _data.CountAll; } }

		public Int32 CountDate { get { return _data.CountDate; } }
	}
}
