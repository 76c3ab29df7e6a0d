using ZalneZa.Common;

namespace ZalneZa.Service.Common.Exceptions
{
	/// <summary>
	/// Event ids of the framework's own exceptions.
	/// </summary>
	public static class CommonErrorCode
	{
		public const int NotSupported = LogId.ServiceNotSupported;
	}
}
