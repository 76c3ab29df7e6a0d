/*
 * Holds a From and To integer pair, which LogFilter keeps as a list.
 */
namespace ZalneZa.Log.Service.Contracts
{	
	public class EventType
	{
		#region properties

		public int From { get; set; }

		public int To { get; set; }

		#endregion
	}
}
