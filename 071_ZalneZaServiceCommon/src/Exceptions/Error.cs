using ZalneZa.Common;

namespace ZalneZa.Service.Common
{
	/// <summary>
	/// Event ids of the framework's broken rules.
	/// </summary>
	public enum Error
	{
		Invariant = LogId.Infrastructure
	}
}
