/*
 * Pairs a property name with a sort direction; the name is stored unchecked, even if null.
 */
namespace ZalneZa.Common.Database.Querying
{
	public class OrderByClause
	{
		public OrderByClause(string propertyName, bool isDescending)
		{
			PropertyName = propertyName;
			Descending = isDescending;
		}

		public string PropertyName { get; set; }
		public bool Descending { get; set; }
	}
}
