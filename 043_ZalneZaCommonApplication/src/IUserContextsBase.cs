/*
 * Base contract for user-context collections, exposing only their count.
 */
namespace ZalneZa.Common.Application {
	public interface IUserContextsBase {
		int Count { get; }
	}
}
