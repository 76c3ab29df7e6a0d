using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a collection of history objects.
	/// </summary>
	public abstract class HistoryCollectionBase<T> : IEnumerable<T> where T : HistoryBase
	{
		/// <summary>
		/// Keyed by StampVersion, so two stamp rows with the same version make Add throw.
		/// </summary>
		private readonly IDictionary<Int32, T> _innerDictionary = new Dictionary<Int32, T>();
	
		/// <summary>
		/// Gets the parent object for the collection.
		/// </summary>
		protected DataObjectBase Parent { get; private set; }
	
		/// <summary>
		/// Gets the repository.
		/// </summary>
		internal Repository Repository { get; private set; }

		internal void Init(Repository repository, DataObjectBase parent)
		{
			this.Repository = repository;

			// A null parent keeps the earlier Parent; without one, GetMembers then fails on
			// Parent.
			if( parent != null )
				this.Parent = parent;

			this.InitializeCollection();
		}
	
		/// <summary>
		/// Initializes the collection.
		/// </summary>
		private void InitializeCollection()
		{
			// A collection that is already filled is not loaded again, so a later Init call does
			// not refresh it.
			if (_innerDictionary.Count != 0)
				return;
			
			this.GetMembers();
		}
	
		/// <summary>
		/// Creates history objects based on history data that will belong to the collection.
		/// </summary>
		private void GetMembers()
		{
			try
			{
				List<ArrayList> stampData = this.Repository.Data.SelectHistoryIds((ObjectDescriptorPacket)this.Parent.GetObjectType(), this.Parent.Id);
				// Members whose CreateHistory result is null are skipped rather than added.
				foreach (T obj in from data in stampData select CreateMember(data) into obj where obj != null select obj)
					this.AddMemberToCollection(obj);
			}
			catch (Exception) 
			{
				// Rethrows the exception unchanged, with its original stack trace.
				throw; 
			}
		}
	
		/// <summary>
		/// Adds history object to collection.
		/// </summary>
		/// <param name="obj"></param>
		private void AddMemberToCollection(T obj)
		{
			_innerDictionary.Add(obj.StampVersion, obj);
		}
	
		/// <summary>
		/// Gets the number of history objects in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return _innerDictionary.Count;
			}
		}

		/// <summary>
		/// Gets the history object at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public T this[Int32 index]
		{
			get
			{
				// Walks the dictionary until it reaches the given position, so each lookup costs
				// O(index); an index out of range returns null.
				Int32 counter = -1;
				foreach (T member in this)
				{
					counter++;
					if (counter == index)
						return member;
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the history object with the specified timeStamp.
		/// </summary>
		/// <param name="timeStamp"></param>
		/// <returns></returns>
		public T this[DateTime timeStamp]
		{
			get
			{
				// Requires an exact DateTime match, so a timestamp that is off by one tick finds
				// nothing and returns null.
				return this.FirstOrDefault(member => member.StampTime.Equals(timeStamp));
			}
		}

		/// <summary>
		/// Gets the history object with the specified version stamp.
		/// </summary>
		/// <param name="version"></param>
		/// <returns></returns>
		public T GetItemByVersion(Int32 version)
		{
			return this.FirstOrDefault(member => member.StampVersion == version);
		}

		/// <summary>
		/// Creates a history object based on the version stamp data passed in as a parameter.
		/// </summary>
		/// <param name="stampData"></param>
		/// <returns></returns>
		private T CreateMember(ArrayList stampData)
		{
			// The history object is built first and its stamp data loaded after, so StampVersion
			// is available only once LoadStampData has run.
			T history = CreateHistory();
			if (history != null)
				history.LoadStampData(stampData);
			return history;
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			// Enumeration follows the dictionary's internal order, which is not guaranteed to be
			// sorted by version.
			return _innerDictionary.Select(pair => pair.Value).GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _innerDictionary.Select(pair => pair.Value).GetEnumerator();
		}

		/// <summary>
		/// Creates history objects.
		/// </summary>
		protected abstract T CreateHistory();
	}
}
