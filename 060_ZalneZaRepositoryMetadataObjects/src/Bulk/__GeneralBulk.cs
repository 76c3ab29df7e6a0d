using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects.Bulk
{
	#region bulk

	///<summary>
	/// Bulk implementation which can contain child bulks of different types and execute them in optimized way.
	///</summary>
	///<seealso cref="BulkCollection"/>
	/// <remarks>
	/// <para>You cannot add GeneralBulk into itself.</para>
	/// </remarks>
	public class GeneralBulk : BulkInsertBase
	{
		private readonly Repository _repository;
		private readonly List<BulkCollection> _bulks;

		internal GeneralBulk(Repository repository)
		{
			_repository = repository;
			_bulks = new List<BulkCollection>();
		}

		/// <summary>
		/// Executes bulk by inserting objects in optimized manner.
		/// </summary>
		public void Execute()
		{
			Execute(null);
		}

		/// <summary>
		/// A null collection type means "notify and return nothing"; any other type makes the
		/// insert's rows come back to the caller without notifications.
		/// </summary>
		internal List<ArrayList> Execute(ObjectDescriptor collectionType)
		{
			var collection = new List<TypedObjectData>();
			foreach (var bulk in _bulks)
			{
				// Every child bulk appends into one shared list, so the whole tree of parents and
				// children goes to the repository in one insert call.
				bulk.PrepareBulkExecution(collection);
			}
			var resultData = _repository.Data.BulkInsert(collectionType, collection, _repository.CreateUniqueNames,
				AutomaticCheckin, CheckinRecursive, CheckinComment);
			if (collectionType == null)
			{
				// Parent ids are grouped per object type in a HashSet, so a parent that gained
				// many children of one type is notified only once for that type.
				var parentIDs = new Dictionary<ObjectDescriptor, HashSet<ObjectId>>();
				foreach (var typedObjectData in resultData)
				{
					var ot = typedObjectData.ObjectTypePacket.Unwrap();
					HashSet<ObjectId> objectIDs;
					if (!parentIDs.TryGetValue(ot, out objectIDs))
					{
						objectIDs = new HashSet<ObjectId>();
						parentIDs.Add(ot, objectIDs);
					}
					// Types with no parent properties are recorded under ObjectId.Empty, so their
					// notification carries the empty id instead of a real parent.
					if (ot.ParentProperties.Any())
					{
						foreach (var parentProperty in ot.ParentProperties)
						{
							var objectId = typedObjectData.Data[parentProperty.Index].ToObjectId();
							// Null parent ids are skipped, so a row whose parent slot is unset
							// triggers no notification for it.
							if (objectId != null)
								objectIDs.Add(objectId);
						}
					}
					else
						objectIDs.Add(ObjectId.Empty);
				}

				foreach (var parentID in parentIDs)
				{
					foreach (var objectID in parentID.Value)
					{
						_repository.NotifyObjectChildObjectsAddedInBulk(objectID, parentID.Key);
					}
				}
				return null;
			}
			else
			{
				var result = resultData.Select(td => td.Data).ToList();
				return result;
			}
		}

		/// <summary>
		/// Adds specified bulk to this bulk.
		/// </summary>
		/// <param name="bulk">Bulk to be added</param>
		/// <typeparam name="T">Type of bulk to be added.</typeparam>
		public void AppendBulk<T>(T bulk) where T : BulkCollection
		{
			_bulks.Add(bulk);
		}

		/// <summary>
		/// Merges specified bulk into this bulk. Specified bulk will serve as source 
		/// of data only and this bulk is to be executed.
		/// </summary>
		/// <param name="bulk">Bulk to be added</param>
		public void MergeBulk(GeneralBulk bulk)
		{
			// Merging copies only the references to the child bulks, so changes to those bulks
			// after the merge still reach this bulk when it runs.
			foreach (var b in bulk._bulks)
			{
				_bulks.Add(b);
			}
		}
	}
	#endregion
}
