/*
 * Factory stub that returns a null logger for any type and does nothing on Close.
 */
using System;

namespace ZalneZa.Common.CommandLine.Logging
{
	internal class ILoggerFactoryContract : ILoggerFactory
	{
		#region ILogFactory Members

		public ILogger GetLogger(Type loggerType) { return null; }
		public void Close() { }

		#endregion
	}
}
