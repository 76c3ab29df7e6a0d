using System;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Database;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Common
{
	/// <summary>
	/// Provides generic database task execution.
	/// </summary>
	[Obsolete]
	public class DatabaseTaskExecutor
	{
		#region members

		/// <summary>
		/// The <see cref="IArgumentLister">argument lister</see>.
		/// </summary>
		private readonly IArgumentLister _lister;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseTaskExecutor"/> class.
		/// </summary>
		/// <param name="lister">The argument lister.</param>
		public DatabaseTaskExecutor(IArgumentLister lister)
		{
			ArgumentValidator.IsNotNull("lister", lister);

			_lister = lister;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseTaskExecutor"/> class.
		/// </summary>
		/// <param name="provider">The provider.</param>
		public DatabaseTaskExecutor(ProviderType provider)
		{
			// Wraps a fixed provider into a one-item lister so the same dispatch path serves
			// callers without parsed arguments.
			_lister = new DbProviderArgLister(provider);
		}

		/// <summary>
		/// Gets the <see cref="IArgumentLister"/>.
		/// </summary>		
		protected IArgumentLister Lister
		{
			get { return _lister; }
		}

		/// <summary>
		/// Executes the specified <paramref name="task"/>.
		/// </summary>
		/// <param name="task">The task.</param>
		public void Execute(IDatabaseProviderTask task)
		{
			// Nothing runs at all, not even Before or After, unless a provider argument is
			// present; a missing provider is silently skipped rather than reported.
			if (IsPresent(DbProviderArg.ID))
			{
				// Do before logic
				task.Before();

				// Do provider dependent task
				ProviderType type = GetArgument<DbProviderArg>().FirstItem;
				// Only the two known providers are dispatched; any other value raises an exception
				// after Before has already run, so After is skipped.
				switch (type)
				{
					case ProviderType.SqlServer:
						task.SqlServer();
						break;

					case ProviderType.Oracle:
						task.Oracle();
						break;

					default:
						throw new CommonConsoleException(GetType(), "Unsupported database-provider type: {0}", type);
				}

				// Do after logic
				task.After();
			}
		}

		/// <summary>
		/// Determines that the argument represented by <paramref name="id"/> is present.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <returns></returns>
		private bool IsPresent(ArgId id)
		{
			Argument argument;
			return _lister.TryGetArgument(id, out argument);
		}

		#region Supplementary

		/// <summary>
		/// Resolves the argument of given type from in-memory registry.
		/// </summary>
		/// <returns>Instance of &lt;T&gt; or null if the registry doesn't contain an argument of type &lt;T&gt;.</returns>
		private T GetArgument<T>() where T : Argument
		{
			// The lookup id is derived from the argument type, so GetArgument only finds arguments
			// registered under that type's id.
			ArgId lookupId = ArgId.FromArgument(typeof(T));

			// Note: intentionally ignore the returned value, use null if not found
			Argument argument;
			_lister.TryGetArgument(lookupId, out argument);
			// Returns null both when the argument is absent and when it is of another type;
			// Execute only calls this after IsPresent succeeded.
			return argument as T;
		}

		#endregion

		/// <summary>
		/// Provides wrapper for <see cref="DbProviderArg"/> to be used in <see cref="DatabaseTaskExecutor"/>.
		/// </summary>
		private sealed class DbProviderArgLister : IArgumentLister
		{
			/// <summary>
			/// The provider argument inhabitant of list.	
			/// </summary>
			private readonly System.Collections.Generic.List<Argument> _list = new System.Collections.Generic.List<Argument>();

			/// <summary>
			/// Initializes a new instance of the <see cref="DbProviderArgLister"/> class.
			/// </summary>
			/// <param name="provider">The provider.</param>
			internal DbProviderArgLister(ProviderType provider)
			{
				DbProviderArg argument = new DbProviderArg();
				// The raw argument is built from the provider's enum name, so the argument later
				// yields the same provider type.
				argument.RawArg = RawArgument.Create(DbProviderArg.ID.AsString, true, provider.ToString());
				_list.Add(argument);
			}

			public bool TryGetArgument(ArgId id, out Argument argument)
			{
				// Only the provider id is answered; every other id reports absent, so tasks see no
				// optional connection arguments.
				argument = id.Equals(DbProviderArg.ID) ? _list[0] : null;
				return argument != null;
			}

			public bool IsPresent(ArgId id)
			{
				Argument argument;
				TryGetArgument(id, out argument);
				return argument != null;
			}

			public System.Collections.Generic.IEnumerator<Argument> GetEnumerator()
			{
				return _list.GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}
	}
}
