#region Imports

using System;
using System.Collections;
using AlnoLix.LogAPI;

#endregion

namespace ZalneZa.Repository.OldClient.Log
{
	/// <summary>
	/// Collects the log objects for one sink and writes them in a single batch.
	/// </summary>
	public class LogWorkerThreadCache
	{
		#region Data members

		private ILogSink m_Sink;

		private ArrayList m_Array;

		#endregion

		#region Constructor and destructor

		public LogWorkerThreadCache(ILogSink iSink)
		{
			this.m_Sink = iSink;
			this.m_Array = new ArrayList();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Duplicate references are skipped, so an entry matched by several filters of the same
		/// type is written only once. Contains is a linear scan.
		/// </summary>
		public void Add(ILogObject iObject)
		{
			if (!this.m_Array.Contains(iObject))
				this.m_Array.Add(iObject);
		}

		public void Write()
		{
			this.m_Sink.Write((ILogObject[])this.m_Array.ToArray(typeof(ILogObject)));
		}

		public void Clear()
		{
			this.m_Array.Clear();
		}

		#endregion
	}
}
