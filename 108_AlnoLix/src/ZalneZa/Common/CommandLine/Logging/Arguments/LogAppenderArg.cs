/*
 * Lets the command line choose log appenders from Console, DebugOut and File, matching names
 * without regard to case. Each supported name has a wrapper whose list value is a proxy appender.
 * Setup asks each wrapper in Items to build its real appender through DoCreate, points that
 * wrapper's proxy at it, and adds the appender to the Settings. The proxies cannot be used until
 * Setup has run. WriteHelp adds the supported names and the default appenders from Settings to the
 * base help.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;
using ZalneZa.Common.CommandLine.Logging.Internal;
using ZalneZa.Common.CommandLine.Logging.Internal.Appenders;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Common.CommandLine.Logging.Arguments
{
	internal class LogAppenderArg : ListArgument<LogAppenderArg.LogAppenderWrapper>, ILogArgument
	{
		public static readonly ArgId ID = ArgId.Create("log-appender");

		/// <summary>
		/// These are static, so every LogAppenderArg shares these three wrappers and their proxies;
		/// calling Create through one instance changes what the proxies of all other instances
		/// forward to.
		/// </summary>
		private static readonly IEnumerable<LogAppenderWrapper> SupportedValues = new LogAppenderWrapper[]
		{
			new ConsoleAppenderWrapper(), new DebugOutAppenderWrapper(), new FileAppenderWrapper()
		};

		public LogAppenderArg() : base(SelectionType.Multi, SupportedValues, new LogAppenderConverter()) { }

		public override string HelpDescription { get { return "Where to write/display log-entries"; } }

		public void Setup(Settings settings)
		{
			foreach (var value in Items)
			{
				settings.AddAppender(value.Create(settings));
			}
		}

		public override void WriteHelp(HelpContext ctx)
		{
			base.WriteHelp(ctx);

			using (ctx.Text.AppendPara())
			{
				ctx.Text.AppendLine("One of {0}", SupportedValues.Select(item => item.Name).ToCommaSeparatedList());
				ctx.Text.AppendLine("Default: {0}", Settings.DefaultAppenders.ToCommaSeparatedList());
			}
		}

		private class LogAppenderConverter : IListItemConverter<LogAppenderWrapper>
		{
			/// <summary>
			/// Matches names ignoring case and keeps the typed text as the item name; for example,
			/// "file" gives an item wrapping FileAppenderWrapper. Unknown text returns false with a
			/// null item.
			/// </summary>
			public bool TryConvert(string value, out IListItem<LogAppenderWrapper> item)
			{
				item = null;

				var wrapper = SupportedValues.FirstOrDefault(wrp => string.Equals(wrp.Name, value, StringComparison.OrdinalIgnoreCase));

				if (wrapper != null)
				{
					item = new ListItem<LogAppenderWrapper>(value, wrapper);
				}

				return item != null;
			}
		}

		internal abstract class LogAppenderWrapper : ListItem<ILogAppender>
		{
			private readonly LogAppenderProxy _proxy;

			/// <summary>
			/// The base item stores the proxy as its value; the cast keeps a typed handle so that
			/// Create can retarget it.
			/// </summary>
			protected LogAppenderWrapper(string name) : base(name, new LogAppenderProxy())
			{
				_proxy = (LogAppenderProxy)Value;
			}

			public ILogAppender Create(Settings settings)
			{
				var inner = DoCreate(settings);
				_proxy.Inner = inner;
				return inner;
			}

			protected abstract ILogAppender DoCreate(Settings settings);
			
			/// <summary>
			/// Forwards to the real appender once Create has set Inner; before that, every member,
			/// including Equals, GetHashCode and ToString, throws.
			/// </summary>
			private class LogAppenderProxy : ILogAppender
			{
				private ILogAppender _inner;

				internal ILogAppender Inner
				{
					get { return _inner; }
					set { _inner = value; }
				}

				public string Id
				{
					get
					{
						if (_inner == null) throw new Exception("Not initialized yet.");
						return _inner.Id;
					}
				}

				public void Write(string text)
				{
					if (_inner == null) throw new Exception("Not initialized yet.");
					_inner.Write(text);
				}

				#region overrides

				public override bool Equals(object obj)
				{
					if (_inner == null) throw new Exception("Not initialized yet.");
					return _inner.Equals(obj);
				}

				public override int GetHashCode()
				{
					if (_inner == null) throw new Exception("Not initialized yet.");
					return _inner.GetHashCode();
				}

				public override string ToString()
				{
					if (_inner == null) throw new Exception("Not initialized yet.");
					return _inner.ToString();
				}

				#endregion
			}
		}

		#region provider implementations

		private class ConsoleAppenderWrapper : LogAppenderWrapper
		{
			public ConsoleAppenderWrapper() : base("Console") { }

			protected override ILogAppender DoCreate(Settings settings)
			{
				return new ConsoleAppender();
			}
		}

		private class DebugOutAppenderWrapper : LogAppenderWrapper
		{
			public DebugOutAppenderWrapper() : base("DebugOut") { }

			protected override ILogAppender DoCreate(Settings settings)
			{
				return new DebugOutputAppender();
			}
		}

		private class FileAppenderWrapper : LogAppenderWrapper
		{
			public FileAppenderWrapper() : base("File") { }

			protected override ILogAppender DoCreate(Settings settings)
			{
				return new FileWriter(settings);
			}
		}

		#endregion
	}
}
