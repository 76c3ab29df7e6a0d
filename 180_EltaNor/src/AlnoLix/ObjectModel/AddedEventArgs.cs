/*
 * Event data carrying the added repository object; only subclasses can construct it, and the
 * object cannot be replaced afterwards.
 */
using System;


namespace AlnoLix.ObjectModel
{
	public class AddedEventArgs<T> : EventArgs where T : IRepositoryObject
	{
		protected AddedEventArgs(T o)
		{
			Object = o;
		}

		public T Object
		{
			get;
			private set;
		}
	}
}
