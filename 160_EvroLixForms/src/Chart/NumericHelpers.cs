using System;

namespace EvroLix.Forms.Chart
{
	/// <summary>
	/// Comparison helpers for any IComparable type. They assume min &lt;= max.
	/// </summary>
	public class NumericHelpers
	{
		/// <summary>
		/// Ensures that a value is between boundaries.
		/// </summary>
		/// <typeparam name="T">The type of values to compare.</typeparam>
		/// <param name="value">The value.</param>
		/// <param name="min">Minimum value allowed.</param>
		/// <param name="max">Maximum value allowed.</param>
		/// <returns>The value if it's between boundaries, either the min
		/// or max otherwise.</returns>
		public static T EnsureBoundaries<T> (T value, T min, T max) where T : IComparable <T>
		{
			// Bounds are inclusive, so EnsureBoundaries(15, 0, 10) returns 10 and
			// CheckBoundaries(10, 0, 10) returns true.
			if (value.CompareTo (min) < 0)
				return min;
			if (value.CompareTo (max) > 0)
				return max;
			return value;
		}

		/// <summary>
		/// Checks that a value is between boundaries.
		/// </summary>
		/// <typeparam name="T">The type of values to compare.</typeparam>
		/// <param name="value">The value.</param>
		/// <param name="min">Minimum value allowed.</param>
		/// <param name="max">Maximum value allowed.</param>
		/// <returns>True if the value is between boundaries,
		/// false otherwise.</returns>
		public static bool CheckBoundaries<T> (T value, T min, T max) where T : IComparable<T>
		{
			if (value.CompareTo (min) < 0)
				return false;
			if (value.CompareTo (max) > 0)
				return false;

			return true;
		}
	}
}
