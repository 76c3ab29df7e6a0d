/*
 * Base class for log-message decorators. By default both Prepend and Append return
 * Decoration.Empty, so a subclass overrides only the side it decorates.
 */
namespace ZalneZa.Common.CommandLine.Logging.Internal.Decorators
{
	/// <summary>
	/// Decorates logging messages with custom strings.
	/// </summary>
	[ZalneZa.Common.Annotations.ExcludeFromLogging]
	abstract class MessageDecorator : IMessageDecorator
	{
		public abstract string Id { get; }
		public virtual Decoration Prepend()
		{
			return Decoration.Empty;
		}

		public virtual Decoration Append()
		{
			return Decoration.Empty;
		}
	}
}
