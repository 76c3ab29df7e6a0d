using System;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Event handler of the collecting SharedStrings
	/// </summary>
	/// <remarks>
	/// This type is used for the optimize the computation if we process the SharedStrings as a collection instead as a single. 
	/// If the SharedStrings collection will be computed over threads, over windows messages, or with additianal informations
	/// with another event handler
	/// </remarks>
	public class SharedStringCollectionInfoEventArgs : EventArgs
	{
		private int m_TotalNumberOfSharedStrings = 0;
		private int m_Current = 0;

		/// <summary>
		/// Creates an SharedStrings event argument.
		/// </summary>
		public SharedStringCollectionInfoEventArgs(int iTotalNumberOfSharedStrings, int iCurrent)
		{
			// Neither value is checked, so Current can be outside zero to
			// TotalNumberOfSharedStrings and a total of zero reaches handlers unchanged.
			this.m_TotalNumberOfSharedStrings = iTotalNumberOfSharedStrings;
			this.m_Current = iCurrent;
		}

		/// <summary>
		/// Total number of SharedStrings
		/// </summary>
		public int TotalNumberOfSharedStrings
		{
			get { return m_TotalNumberOfSharedStrings; }
		}

		/// <summary>
		/// Current position of processing SharedStrings
		/// </summary>
		public int Current
		{
			get { return m_Current; }
		}
	}
}
