using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Reads a column value of a data row (or its text) as the tree's members store it, by DWConvertion's rules.
	/// </summary>
	internal static class DataValueExtender
	{
		public static Guid ToGuid(this object value)
		{
			return DWConvertion.ToGuid(value);
		}

		public static bool ToBoolean(this object value)
		{
			return DWConvertion.ToBoolean(value);
		}
	}
}
