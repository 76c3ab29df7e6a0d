namespace QuaneRaControls.Common {

	public static class PrimitivesExtensions {
		/// <summary>
		/// Checks that value in range of (min, max) including boundaries
		/// </summary>
		public static bool InBounds(this int value, int min, int max) {
			// Both ends inclusive: 5.InBounds(1, 5) is true, 6.InBounds(1, 5) is false. If min is
			// greater than max, the result is always false.
			return min <= value && !(value > max);
		}
		public static bool NotInBounds(this int value, int min, int max) {
			return !value.InBounds(min, max);
		}
	}
}
