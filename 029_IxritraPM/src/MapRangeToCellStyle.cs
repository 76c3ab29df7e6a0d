using System;
using System.Drawing;

using Ixritra.PM;

namespace Ixritra.PM
{
	public class MapRangeToCellStyle : MapRangeToObject
	{
		/// <summary>
		/// GetRangeObject never falls back to this style. It returns null, and the caller applies
		/// MissingValueStyle itself.
		/// </summary>
		private CellStyle _missingValueStyle = new CellStyle(Color.Empty, Color.Empty, Color.Empty, null);
		
		public MapRangeToCellStyle(int initialCapacity) : base(initialCapacity)
		{
		}

		public MapRangeToCellStyle() : base()
		{
		}

		/// <summary>
		/// Default CellStyle to use when value to map cannot be found.
		/// </summary>
		public CellStyle MissingValueStyle
		{
			get
			{
				return _missingValueStyle;
			}
			set
			{
				_missingValueStyle = value;
			}
		}

		/// <summary>
		/// Add a range and an associated CellStyle to use when a value falls in that range.
		/// </summary>
		/// <param name="lowerBound">The beginning of the range or null.</param>
		/// <param name="upperBound">The end of the range or null.</param>
		/// <param name="styleForRange">CellStyle object for this range.</param>
		public void AddRange(object lowerBound, object upperBound, CellStyle styleForRange)
		{
			// This overload is chosen at compile time when the argument's static type is
			// CellStyle. The override below handles calls made through the base class or with an
			// object argument.
			base.AddRange(lowerBound, upperBound, styleForRange);
		}

		/// <summary>
		/// Add a range and an associated object to use when a value falls in that range.
		/// Checks type to ensure this is a CellStyle object.
		/// </summary>
		/// <param name="lowerBound">The beginning of the range or null.</param>
		/// <param name="upperBound">The end of the range or null.</param>
		/// <param name="styleForRange">CellStyle object for this range.</param>
		/// <exception cref="ArgumentException">If the styleForRange is not a CellStyle object.</exception>
		public override void AddRange(object lowerBound, object upperBound, object styleForRange)
		{
			// A null style also fails this test, so every stored mapped value is a non-null
			// CellStyle, which the casts below rely on.
			if (!(styleForRange is CellStyle))  // Am I storing the correct thing?
			{
				throw new ArgumentException("styleForRange must be a CellStyle object.", "styleForRange");
			}
			base.AddRange(lowerBound, upperBound, styleForRange);
		}

		/// <summary>
		/// Get the CellStyle associated with a value. Returns null if no mapping can be found.
		/// </summary>
		/// <param name="lookupValue">Value to find a mapping for.</param>
		/// <returns>CellStyle to use to present lookupValue.</returns>
		public CellStyle GetRangeObject(object lookupValue)
		{
			// This method hides the base one rather than overriding it, so a call through a
			// MapRangeToObject reference returns a plain object.
			object result = base.GetRangeObject(lookupValue);
			if (result != null)
			{
				return (CellStyle) result;
			}
			return null; // Not mapped, can't look up.
		}

		/// <summary>
		/// Get the CellStyle associated with a range by index.
		/// </summary>
		/// <param name="rangeId">Id to find.</param>
		/// <returns>CellStyle to use to present rangeId.</returns>
		/// <exception cref="ArgumentOutOfRangeException">If rangeId is less than 0 or not less than the number of ranges.</exception>
		public CellStyle GetRangeObjectByIndex(int rangeId)
		{
			object result = base.GetRangeObjectByIndex(rangeId);
			if (result != null)
			{
				return (CellStyle) result;
			}
			return null; // Not mapped, can't look up.
		}
	}
}
