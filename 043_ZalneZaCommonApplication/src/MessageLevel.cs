/*
 * Message severities, declared in rising order, so Information is 0 and the default.
 */
namespace ZalneZa.Common.Application {
	public enum MessageLevel {
		Information,
		Warning,
		Error
	}
}
