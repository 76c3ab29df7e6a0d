/*
 * Internal state types for data collections and their objects. They cover change kinds reported to
 * CollectionChangesHandler along with the acting user, bit flags for collection and raw object
 * status, protocol action masks and invalidation kinds. They also hold the contracts for a
 * collection's content type and notifications, and for custom data slots keyed by an int index.
 * The plain enums start at 0 with their first member.
 */
using System;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using Contracts = ZalneZa.Repository.Contracts;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Helpers;

namespace ZalneZa.Repository.Metadata.Objects
{
	#region Data collection internal types

	internal enum CollectionChangeType
	{
		AddObject,
		RemoveObject,
		RemoveNotParent,
		ReplaceObject
	}

	/// <summary>
	/// The flags are backed by a byte and use bits 0 to 7, so KeepPrivateData is 128 and a ninth
	/// flag cannot fit. For example, ReadOnly | Loaded is 1 + 32 = 33.
	/// </summary>
	[Flags]
	internal enum CollectionStatus : byte
	{
		None                 = 0,
		ReadOnly             = (1 << 0),
		Outdated             = (1 << 1),
		RecursiveRefresh     = (1 << 2),
		RecoveryMode         = (1 << 3),
		Temporary            = (1 << 4),
		Loaded               = (1 << 5),
		PartiallyLoaded      = (1 << 6),
		KeepPrivateData      = (1 << 7)
	}

	internal delegate void CollectionChangesHandler(UserDescriptor user, DataObjectBase dataObject, CollectionChangeType changeType);

	/// <summary>
	/// A collection as the repository reaches it without its member type: the type it holds and its notification handler.
	/// </summary>
	internal interface IRootCollection
	{
		ObjectDescriptor ContentType { get; }
		ICollectionNotificationHandler NotificationHandler { get; }
	}

	internal interface ICollectionNotificationHandler
	{
		void HandleInsertNotification(ObjectInsertedNotification insertedNotification);
		/// <summary>
		/// Handle batch inserts of multiple objects.
		/// </summary>
		void HandleObjectsAddedInBulk();
	}

	/// <summary>
	/// Every generic member is constrained to class, so each slot holds a reference-type value.
	/// GetData has an overload with a factory, and one OverwriteData overload takes a condition and
	/// returns a bool.
	/// </summary>
	public interface ICustomData
	{
		T GetData<T>(int index) where T : class;
		T GetData<T>(int index, Func<T> factory) where T : class;
		bool HasValue(int index);
		void OverwriteData<T>(int index, T newValue) where T : class;
		bool OverwriteData<T>(int index, Func<T, bool> condition, T newValue) where T : class;
		void Perform<T>(int index, Action<T> action) where T : class;
		void ClearData(int index);
		void ClearAll();
	}

	internal interface ICustomDataEx : ICustomData
	{
		void RemoveRelatedCustomData(ObjectDescriptor collectionDescriptor);
		void RemoveRelatedCustomData(PropertyDescriptor property);
	}
	#endregion

	#region Protocol & redo types

	/// <summary>
	/// All is 1 | 2 | 4 = 7, so a new action flag must be OR'd into All by hand to be included.
	/// </summary>
	[Flags]
	internal enum ObjectProtocolActionType
	{
		None          = 0,

		ObjectCreated = (1 << 0),
		ObjectEdited  = (1 << 1),
		ObjectDeleted = (1 << 2),

		All           = ObjectCreated | ObjectEdited | ObjectDeleted
	}

	#endregion

	#region Invalidation types

	internal enum InvalidationType
	{
		Normal = 0,
		ForInvalidationQueue,
		Reinvalidation,
		// Members the collections' and objects' callers name.
		Clean,
		Full,
		InvalidateImmediately,
	}

	#endregion

	/// <summary>
	/// Int-backed flags on bits 0 to 16, with Recreated at 65536. Several can be set at once, for
	/// example CheckedOut | Changed = 4 + 256 = 260, so test a single flag with a mask, not with
	/// equality.
	/// </summary>
	[Flags]
	internal enum RawDataStatus
	{
		None                  = 0,
		LocalNew              = (1 << 0),
		Inserted              = (1 << 1),
		CheckedOut            = (1 << 2),
		CheckedOutRecursively = (1 << 3),
		Deleted               = (1 << 4),
		Static                = (1 << 5),
		Initial               = (1 << 6),
		Readonly              = (1 << 7),
		Changed               = (1 << 8),
		LazyDataChanged       = (1 << 9),
		RefreshRequested      = (1 << 10),
		RefreshRecoveryMode   = (1 << 11),
		ParentChanged         = (1 << 12),
		PrivateDelete         = (1 << 13),

		Invalid               = (1 << 14),
		PartiallyLoaded       = (1 << 15),
		Recreated             = (1 << 16)
	}
}
