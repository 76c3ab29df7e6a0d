namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// A client OLAP list (its model is a ClientListModel), global or local.
	/// </summary>
	public interface IClientOlapList : IOlapList { }
}
