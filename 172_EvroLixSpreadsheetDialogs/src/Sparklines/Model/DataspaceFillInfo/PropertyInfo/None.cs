namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo
{
	/// <summary>
	/// A PropertyInfo object representing no member description.
	/// </summary>
	public class None:PropertyInfo
	{
		/// <summary>
		/// Returns a copy of the current instance.
		/// </summary>
		public override PropertyInfo Clone()
		{
			// Has no state, so a fresh instance is a complete copy.
			return new None();
		}
	}
}
