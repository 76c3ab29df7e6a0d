namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// Callback that assigns a caption to an element of type T.
	/// </summary>
#if SETCAPTION_192_COPY // a repeat: the built SetCaption<T> stands in 180_EltaNor (EltaNor.Common/Delegates.cs)
	public delegate void SetCaption<T>( T element, string caption );
#endif
}
