#region Imports
using System;
using AlnoLix.LogAPI;
using ZalneZa.Common;

#endregion

namespace ZalneZa.Repository.OldClient.Log
{
	/// <summary>
	/// Implements a sink that writes the log objects to the debug output.
	/// </summary>
	public class DebugOutputSink : ILogSink
	{
		#region Constructors and destructors
		public DebugOutputSink() { }

		#endregion Constructors and destructors

		#region Writing

		/// <summary>
		/// Writes an log object array to the debug window
		/// </summary>
		/// <param name="arrlogObject">The array of log objects</param>
		protected void DoWrite(ILogObject[] arrlogObject)
		{
			if (arrlogObject != null)
			{
				foreach (ILogObject lObj in arrlogObject)
				{
					DoWrite(lObj);
				}
			}
		}

		/// <summary>
		/// Writes a log object to the debug window
		/// </summary>
		/// <param name="logObject">The log object</param>
		protected void DoWrite(ILogObject  logObject)
		{
			if (logObject == null)
			{
				return ;
			}

			try
			{
				// Each line gets the prefix "LOG: " and uses the entry's ToString.
				WinApi.OutputDebugString(string.Format("LOG: {0}", logObject));
				
			}
			catch (Exception) {}
		}

		/// <summary>
		/// Writes a log object to the debug window
		/// </summary>
		/// <param name="logObject">The log object</param>
		public void Write(ILogObject logObject)
		{
			DoWrite(logObject);
		}

		/// <summary>
		/// Writes a log array of objects to the debug output
		/// </summary>
		/// <param name="arrlogObject">The log array of objects</param>
		public void Write(ILogObject[] arrlogObject)
		{
			DoWrite(arrlogObject);
		}

        /// <summary>
        /// Writes a log file from the stream data in a byte array
        /// </summary>
        /// <param name="arrlogObjectStream">The log entries</param>
        public void Write(byte[] arrlogObjectStream)
        {
            
        }

        /// <summary>
        /// Retrieves the log sink type
        /// </summary>
        public LogType LogType
        {
            get
            {
                return LogType.DebugOutput;
            }
        }
		#endregion Writing
	}
}
