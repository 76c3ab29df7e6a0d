/*
 * Describes one message: a severity level paired with its text.
 */
namespace ZalneZa.Common.Application {
	public interface IMessage {
		MessageLevel Level { get; }
		string Text { get; }
	}
}
