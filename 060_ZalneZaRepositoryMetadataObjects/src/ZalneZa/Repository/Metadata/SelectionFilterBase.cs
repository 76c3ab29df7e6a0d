/*
 * Gives every filter item a Filter property that wraps its ToString text in a new ObjectFilter on
 * each read.
 */
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata
{
	/// <summary>
	/// Lớp trung gian của Filter và Selection.
	/// </summary>
	public abstract class SelectionFilterBase
	{
		public ObjectFilter Filter
		{
			get { return new ObjectFilter(ToString()); }
		}

		protected SelectionFilterBase() {}
	}
}
