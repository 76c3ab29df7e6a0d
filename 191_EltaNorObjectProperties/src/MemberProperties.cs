/*
 * Groups a tuple reader with the dimension index and name to display.
 */
using EltaNor.DatabaseObjectModel.Olap;


namespace EltaNor.ObjectProperties
{
	public class MemberProperties
	{
		public ITupleDataReader TupleDataReader;
		public int DimensionIndex = -1;
		public string DimensionName = "";
	}
}
