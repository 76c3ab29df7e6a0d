namespace ZalneZa.Common.Exceptions
{
	/// <summary>
	/// Exposes exception logging.
	/// </summary>
	public interface IExceptionFactory
	{
		/// <summary>
		/// Logs the exception.
		/// </summary>
		void LogException(CommonException e);
	}
}
