using System;
using System.Collections;

namespace Ixritra.PM
{
	// Stores an ordered list of objects and maps a RangeOfValues to each object.
	public class MapRangeToObject
	{
		/// <summary>
		/// The three lists always have the same length, and index i of each describes one range, so
		/// they must only be changed together.
		/// </summary>
		protected ArrayList _lowerBounds;
		protected ArrayList _upperBounds;
		protected ArrayList _mappedValue;
		/// <summary>
		/// These flags apply to every range at lookup time. With the defaults a range is (lower,
		/// upper], so for ranges 0.0-10.0 and 10.0-20.0, 10.0 goes to the first and 10.5 to the
		/// second.
		/// </summary>
		protected bool _includeLower = false;	// Include lower in range?
		protected bool _includeUpper = true;	// Include upper in range?

		public MapRangeToObject(int initialCapacity)
		{
			_lowerBounds = new ArrayList(initialCapacity);
			_upperBounds = new ArrayList(initialCapacity);
			_mappedValue = new ArrayList(initialCapacity);
		}

		public MapRangeToObject()
		{
			_lowerBounds = new ArrayList();
			_upperBounds = new ArrayList();
			_mappedValue = new ArrayList();
		}

		// Is the upperbound in the range when comparing.
		public bool UpperInclusive
		{
			get
			{
				return _includeUpper;
			}
			set
			{
				_includeUpper = value;
			}
		}

		// Is the lowerbound in the range when comparing.
		public bool LowerInclusive
		{
			get
			{
				return _includeLower;
			}
			set
			{
				_includeLower = value;
			}
		}

		public int RangeCount
		{
			get
			{
				return _lowerBounds.Count;
			}
		}

		/// <summary>
		/// Get the object that is associated with this range by Index.
		/// </summary>
		/// <param name="rangeId">Index of range to find.</param>
		/// <returns>The object associated with this range or null.</returns>
		/// <exception cref="ArgumentOutOfRangeException">If rangeId is less than 0 or not less than the number of ranges.</exception>
		public virtual object GetRangeObjectByIndex(int rangeId)
		{
			if (rangeId < 0 || rangeId >= _mappedValue.Count)
			{
				throw new ArgumentOutOfRangeException("rangeId", rangeId, "rangeId is less than zero, or greater than the number of ranges.");
			}
			return _mappedValue[rangeId];
		}

		/// <summary>
		/// Store an object associated with a range of values. If lowerBound is null this has an
		/// infinitely low lower bound.
		/// </summary>
		/// <param name="lowerBound">The beginning of the range or null.</param>
		/// <param name="upperBound">The end of the range or null.</param>
		/// <param name="objectForRange">Object associated with this range.</param>
		/// <exception cref="ArgumentException">
		/// If upperBound is not the same type as lowerBound, or if any bounds are not IComparable.
		/// </exception>
		public virtual void AddRange(object lowerBound, object upperBound, object objectForRange)
		{
			if (lowerBound != null && !(lowerBound is IComparable))
			{	// Value must implement IComparable to allow a comparison of any value types.
				throw new ArgumentException("lowerBound must implement IComparable.", "lowerBound");
			}
			if (upperBound != null && !(upperBound is IComparable))
			{	// Value must implement IComparable to allow a comparison of any value types.
				throw new ArgumentException("upperBound must implement IComparable.", "upperBound");
			}
			// Bounds are not checked for order, so a range whose lower bound exceeds its upper
			// never matches. Two null bounds make a catch-all that matches every non-null
			// comparable value.
			if (lowerBound != null && upperBound != null && lowerBound.GetType() != upperBound.GetType())
			{
				throw new ArgumentException("lowerBound and upperBound must be of the same type.", "upperBound");
			}
			_lowerBounds.Add(lowerBound);
			_upperBounds.Add(upperBound);
			_mappedValue.Add(objectForRange);
		}

		/// <summary>
		/// Find the object associated with a range of values.
		/// </summary>
		/// <param name="lookupValue">Value within a range we want to find.</param>
		/// <returns>Associated object or null if value not within a range.</returns>
		/// <exception cref="ArgumentException">If lookupValue is not IComparable.</exception>
		public virtual object GetRangeObject(object lookupValue)
		{
			// NaN is turned away before comparing because double.CompareTo ranks NaN below every
			// number, which would match any range with no lower bound.
			if(lookupValue == null || lookupValue == System.DBNull.Value || (lookupValue is double && double.IsNaN((double)lookupValue)))
			{
				return null;
			}
			IComparable lookupValueComparable = lookupValue as IComparable;
			if (lookupValueComparable == null)
			{	
				// Value must implement IComparable to allow a comparison of any value types.
				throw new ArgumentException("lookupValue must implement IComparable.", "lookupValue");
			}
			// Ranges are tested in the order they were added and the first match wins. Overlaps
			// are therefore settled by insertion order, and a catch-all range belongs last.
			for (int i = 0; i < _lowerBounds.Count; i++)
			{	// Look for the first matching range.
				// Does value contain a lower bound?
				if(_lowerBounds[i] != null)
				{
					// Types must match exactly, with no conversion: an int lookup of 5 skips a
					// range whose bounds are the doubles 0.0 and 10.0.
					if(lookupValue.GetType() != _lowerBounds[i].GetType())
					{	// Compare only same type.
						continue;
					}

					// Each IComparable type has a compareTo that can compare itself to any other object of the same type.
					// 1 = lookupValue greater than than lower bound.
					// 0 = lookupValue same as lower bound and _includeLower is true.
					// -1 = lookupValue is less than lower bound (stop this iteration and go to the next possible range).
					int lowerResult = lookupValueComparable.CompareTo(_lowerBounds[i]);
					if (lowerResult < 0 || (lowerResult == 0 && _includeLower == false))
					{
						continue; // Try next range.
					}
				}
				// Does value contain an upper bound?
				if(_upperBounds[i] != null)
				{
					if(lookupValue.GetType() != _upperBounds[i].GetType())
					{	// Compare only same type.
						continue;
					}
					// Each IComparable type has a compareTo that can compare itself to any other object of the same type.
					// 1 = lookupValue greater than Upper bound (stop this iteration and go to the next possible range).
					// 0 = lookupValue same as Upper bound and _includeUpper is true.
					// -1 = lookupValue is less than Upper bound.
					int upperResult = lookupValueComparable.CompareTo(_upperBounds[i]);
					if (upperResult > 0 || (upperResult == 0 && _includeUpper == false))
					{
						continue; // Try next range.
					}
				}
				// Well, looks like we have found a valid range, exit this for statement and return the mapped value.
				return _mappedValue[i]; // Map
			}
			return null; // Not found, return null.
		}

	}
}
