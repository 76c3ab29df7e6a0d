/*
 * Holds an item and produces its display text through a supplied function. The single-argument
 * constructor uses the item's own ToString.
 */
using System;

namespace EltaNor.Controls
{
	public class CustomItemHolder<TItem>
	{
		#region Functions

		private static readonly Func<TItem, string> DefaultFuncToString = item => item.ToString();

		#endregion

		#region Fields

		private readonly Func<TItem, string> _funcToString;
		private readonly TItem _item;

		#endregion

		#region .ctor

		public CustomItemHolder( TItem item ) : this( item, DefaultFuncToString )
		{
		}

		public CustomItemHolder( TItem item, Func<TItem, string> funcFuncToString )
		{
			_item = item;
			_funcToString = funcFuncToString;
		}

		#endregion

		#region Properties

		public TItem Item
		{
			get
			{
				return _item;
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// A null item gives an empty string without calling the function, so the function never
		/// receives null.
		/// </summary>
		public override string ToString()
		{
			if ( _item != null )
			{
				return _funcToString( _item );
			}
			return String.Empty;
		}

		#endregion
	}
}
