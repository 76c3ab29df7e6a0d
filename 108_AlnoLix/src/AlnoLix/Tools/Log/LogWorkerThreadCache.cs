namespace AlnoLix.Tools.Log {
	using System;
	using System.Collections;
	using AlnoLix.LogAPI;
	
	/// <summary>
	/// Los logobjects van acumulándose en una lista que después de un tiempo se informará
	/// </summary>
	public class LogWorkerThreadCache {
		/// <summary>
		/// Collects log objects and passes them to the sink in a single batch when Write is called.
		/// </summary>
		private ILogSink m_Sink;
		private ArrayList m_Array;
		public LogWorkerThreadCache(ILogSink iSink) {
			this.m_Sink = iSink;
			this.m_Array = new ArrayList();
		}
		public void Add(ILogObject iObject) {
			// Contains uses Equals and a linear scan, so each Add costs O(n) and equal objects are
			// kept only once.
			if ((this.m_Array.Contains(iObject) == false)) {
				this.m_Array.Add(iObject);
			}
		}
		public void Write() {
			// The sink gets a snapshot array; Write does not clear the list, so Clear must be
			// called to avoid resending entries.
			this.m_Sink.Write(((ILogObject[])(this.m_Array.ToArray(typeof(ILogObject)))));
		}
		public void Clear() {
			this.m_Array.Clear();
		}
	}
}
