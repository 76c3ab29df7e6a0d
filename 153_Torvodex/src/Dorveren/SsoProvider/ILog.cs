/*
 * Logging contract: tagged text with an ID and level, or an exception.
 */
using System;
using AlnoLix.LogAPI;

namespace Torvodex.Dorveren.SsoProvider
{
	public interface ILog
	{
		void LOG(LogID logId, LogLevelType logType, params string[] Text);

		void LOG(Exception exception);
	}
}
