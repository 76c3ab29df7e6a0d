/*
 * Models repository objects as snapshots of their object info. DatabaseObject copies the name,
 * description, id, unwrapped type and user-object flag at construction, and keeps the info for
 * subclasses. CheckedOutObject adds the checking-out user and status, which it reads live from the
 * info. It hands Commit and Rollback to its owning collection, which sets the Commited and
 * Rollbacked flags.
 */
namespace ZalneZa.Repository.Metadata.Administration
{
	using System;
	using System.Collections.Generic;
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Administration.Objects;
	using ZalneZa.Repository.Metadata.Objects;

	public class DatabaseObject
	{
		private readonly ObjectInfo _info;
		
		internal DatabaseObject(ObjectInfo info, DatabaseObject parent = null)
		{
			_info = info;
			Name = info.Name;
			Description = info.Description;
			ObjectType = info.ObjectTypePacket.Unwrap();
			Id = info.Id;
			UserObject = info.UserObject;
			Parent = parent;
		}

		public string Name { get; private set; }
		
		public string Description { get; private set; }

		public ObjectId Id { get; private set; }

		public DatabaseObject Parent { get; internal set; }

		public ObjectDescriptor ObjectType { get; private set; }

		public bool UserObject { get; private set; }

		internal ObjectInfo Info { get { return _info; } }
	}

	public class CheckedOutObject : DatabaseObject
	{
		private readonly CheckedOutObjects _owner;

		internal CheckedOutObject(CheckedOutObjectInfo info, CheckedOutObject parent, CheckedOutObjects owner)
			: base(info, parent)
		{
			_owner = owner;
		}

		public ObjectId UserId { get { return Info.UserId; } }

		public string UserName { get { return Info.UserName; } }

		public ObjectStatus Status { get { return (ObjectStatus)Info.Status; } } 

		/// <summary>
		/// Commits only this object. The returned sequence is empty if the object was already
		/// committed or rolled back.
		/// </summary>
		public IEnumerable<CheckedOutObject> Commit()
		{
			return _owner.Commit(new[] { this }); 
		}

		public IEnumerable<CheckedOutObject> Rollback()
		{
			return _owner.Rollback(new[] { this });
		}

		public Boolean Commited { get; internal set; }

		public Boolean Rollbacked { get; internal set; }

		/// <summary>
		/// Hides the base property with a cast, which holds because the only constructor takes a
		/// CheckedOutObjectInfo.
		/// </summary>
		internal new CheckedOutObjectInfo Info { get { return (CheckedOutObjectInfo)base.Info; } }
	}
}
