using System;
using System.Collections;

using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{ 
	/// <summary>
	/// Helper class for accessing raw data of an HistoryBase instance.
	/// </summary>
	internal class ObjectHistoryRawData
	{
		private readonly HistoryBase _historyObject;
		
		private ArrayList _baseData;
		private ArrayList _historyData;

		private bool _historyDataLoaded;
		private bool _baseDataLoaded;

		#region Properties

		/// <summary>
		/// Sets the saved raw data array related to the original object (not history data)
		/// </summary>
		internal ArrayList BaseData
		{
			set
			{
				_baseData = value;
				// Setting null marks the base data as not loaded, so GetBaseValue then throws
				// instead of reading a stale array.
				_baseDataLoaded = (_baseData != null);
			}
		}

		/// <summary>
		/// Sets the saved raw data array related to the history version of the object
		/// </summary>
		internal ArrayList HistoryData
		{
			set
			{
				_historyData = value;
				_historyDataLoaded = (_historyData != null);
			}
		}

		/// <summary>
		/// Determines whether the history data belonging to the history version of the object is loaded
		/// </summary>
		internal bool HistoryLoaded
		{
			get { return _historyDataLoaded; }
		}
		#endregion

		#region Constructors

		internal ObjectHistoryRawData(HistoryBase historyObject)
		{
			_historyObject = historyObject;
		}
		#endregion

		#region Accessors

		/// <summary>
		/// Gets a generic value from the history data array according to the given property
		/// </summary>
		/// <param name="property">The property to get data for</param>
		/// <returns>The property value from the history data array</returns>
		internal T GetValue<T>(PropertyDescriptor property)
		{
			if (!_historyDataLoaded)
				throw new EmptyMemberPropertyException(_historyObject.GetType(), _historyObject.Parent.GetObjectType(), _historyObject.Parent.Id, property.Name);

			// OrdinalIndex is the property's position in the raw row; it is cast to int for the
			// range check and the indexer.
			var index = property.OrdinalIndex;
			if (index < 0 || index >= _historyData.Count)
				throw new IndexOutOfRangeException();
			
			// A null or DBNull entry both give default(T), for example null for String.
			if (_historyData[index] == null)
				return default(T);
			
			var type = _historyData[index].GetType();
			if (type == typeof(DBNull))
				return default(T);
			
			var mytype = typeof(T);
			// An exact type match is required, so a subtype, a boxed conversion or a Nullable<T>
			// request throws even where a cast would succeed.
			if (mytype != type)
				throw new InvalidCastException();
		
			
			return (T)_historyData[index]; 
		}

		/// <summary>
		/// Gets a generic value from the original data of the history version object
		/// </summary>
		/// <param name="property">The property to get data for</param>
		/// <returns>The property value from the original data array (not history data)</returns>
		internal T GetBaseValue<T>(PropertyDescriptor property)
		{
			// Unlike GetValue, this has no range, DBNull or type checks; a DBNull entry cast to a
			// reference type throws InvalidCastException.
			if (!_baseDataLoaded)
				throw new EmptyMemberPropertyException(_historyObject.GetType(), _historyObject.Parent.GetObjectType(), _historyObject.Parent.Id, property.Name);

			var value = _baseData[property.OrdinalIndex];
			return (T)value;
		}

		#endregion
	}
}
