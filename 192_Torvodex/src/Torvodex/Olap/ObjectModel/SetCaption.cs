namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// Callback that assigns a caption to an element of type T.
	/// </summary>
	public delegate void SetCaption<T>( T element, string caption );
}
