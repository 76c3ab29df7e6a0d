/*
 * Keeps an ordered list of ArgId values with no duplicates behind IArgumentCollection. Every
 * insertion path, including the constructor and both AddRange overloads, goes through Add, which
 * skips ids already present, so each id appears once in first-added order.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	internal class ArgumentCollection : IArgumentCollection
	{
		#region Fields
		private readonly List<ArgId> _argIds;
		#endregion

		#region Constructors
		internal ArgumentCollection()
		{
			_argIds = new List<ArgId>();
		}

		/// <summary>
		/// A null ids sequence gives an empty collection here, whereas passing null to AddRange
		/// directly is rejected by the validator.
		/// </summary>
		internal ArgumentCollection(IEnumerable<ArgId> ids)
		{
			_argIds = new List<ArgId>();

			if (ids != null)
			{
				AddRange(ids);
			}
		}
		#endregion

		#region Public Properties
		public int Count
		{
			get { return _argIds.Count; }
		}
		#endregion

		#region Private Properties
		private string DebuggerDisplay
		{
			get { return string.Format("Count = {0}", _argIds.Count); }
		}
		#endregion

		#region Public Methods
		public void Add(ArgId id)
		{
			ArgumentValidator.IsNotNull("id", id);

			// Contains uses ArgId equality, so adding an equal id twice leaves one entry.
			if (!_argIds.Contains(id)) _argIds.Add(id);
		}

		public void AddRange(IEnumerable<ArgId> ids)
		{
			ArgumentValidator.IsNotNull("ids", ids);

			foreach (var id in ids) Add(id);
		}

		public void Remove(ArgId id)
		{
			ArgumentValidator.IsNotNull("id", id);

			// An absent id is ignored, and because Add blocks duplicates, one Remove takes the id
			// out completely.
			_argIds.Remove(id);
		}

		public void RemoveRange(IEnumerable<ArgId> ids)
		{
			ArgumentValidator.IsNotNull("ids", ids);

			foreach (var id in ids) Remove(id);
		}

		public void AddRange(params ArgId[] ids)
		{
			// The cast selects the IEnumerable overload; without it the call would bind back to
			// this params overload and recurse.
			AddRange((IEnumerable<ArgId>)ids);
		}

		public void RemoveRange(params ArgId[] ids)
		{
			RemoveRange((IEnumerable<ArgId>)ids);
		}

		public void Clear()
		{
			_argIds.Clear();
		}

		public ArgId[] ToArray()
		{
			return _argIds.ToArray();
		}

		public IEnumerator<ArgId> GetEnumerator()
		{
			return _argIds.GetEnumerator();
		}
		#endregion

		#region IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion
	}
}
