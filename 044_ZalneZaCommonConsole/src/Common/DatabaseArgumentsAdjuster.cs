using System;
using System.Collections.Generic;

using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Database;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Common
{
	/// <summary>
	/// Conventional arguments adjuster 
	/// </summary>
	[Obsolete]
	public sealed class DatabaseArgumentsAdjuster : DatabaseTaskExecutor
	{
		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseArgumentsAdjuster"/> class.
		/// </summary>
		/// <param name="lister">The argument-lister.</param>
		public DatabaseArgumentsAdjuster(IArgumentLister lister)
			: base(lister) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseArgumentsAdjuster"/> class.
		/// </summary>
		/// <param name="provider">The provider.</param>
		public DatabaseArgumentsAdjuster(ProviderType provider)
			: base(provider) { }

		#endregion

		/// <summary>
		/// Adjust arguments in <paramref name="mandatory"/> and <paramref name="optional"/> lists.
		/// </summary>
		public void Adjust(List<ArgId> mandatory, List<ArgId> optional)
		{
			// Mandatory runs first; the two lists are filled independently and neither is checked
			// against the other.
			AdjustMandatory(mandatory);
			AdjustOptional(optional);
		}

		/// <summary>
		/// Both this Add and MandatoryArgsFiller.Before put the provider id on the list; the first
		/// is unconditional and can duplicate an id already there.
		/// </summary>
		public void AdjustMandatory(List<ArgId> mandatory)
		{
			// Add database provider mandatory argument - always request for provider are mandated
			mandatory.Add(DbProviderArg.ID);

			// Execute 'mandatory' schema 
			Execute(new MandatoryArgsFiller(Lister, mandatory));
		}

		public void AdjustOptional(List<ArgId> optional)
		{
			// Execute 'optional' schema 
			Execute(new OptionalArgsFiller(Lister, optional));
		}

		#region supplementary classes

		/// <summary>
		/// Arguments filler proxy class.
		/// </summary>
		public abstract class ArgsFiller : DatabaseProviderTask
		{
			/// <summary>
			/// The <see cref="IArgumentLister"/> argument.
			/// </summary>
			private readonly IArgumentLister _lister;

			/// <summary>
			/// The argument to be filled.
			/// </summary>
			private readonly List<ArgId> _arguments;

			/// <summary>
			/// Initializes a new instance of the <see cref="ArgsFiller"/> class.
			/// </summary>
			/// <param name="lister">The argument-lister.</param>
			/// <param name="arguments">The arguments.</param>
			protected ArgsFiller(IArgumentLister lister, List<ArgId> arguments)
			{
				ArgumentValidator.IsNotNull("lister", lister);
				ArgumentValidator.IsNotNull("arguments", arguments);

				_lister = lister;
				_arguments = arguments;
			}

			/// <summary>
			/// Safely adds the specified <paramref name="item"/> to argument list.
			/// </summary>
			/// <param name="item">The item.</param>
			protected void Add(ArgId item)
			{
				ArgumentValidator.IsNotNull("item", item);

				// Add skips duplicates, but AddRange does not, so ids added through AddRange may
				// appear twice.
				if (!_arguments.Contains(item))
				{
					_arguments.Add(item);
				}
			}

			/// <summary>
			/// Adds the specified range <paramref name="items"/> to argument list.
			/// </summary>
			/// <param name="items">The items.</param>
			protected void AddRange(IEnumerable<ArgId> items)
			{
				ArgumentValidator.IsNotNull("items", items);

				// No duplicate check here, unlike Add.
				_arguments.AddRange(items);
			}

			protected bool IsPresent(ArgId id)
			{
				Argument argument;
				return _lister.TryGetArgument(id, out argument);
			}
		}

		/// <summary>
		/// Fills the 'mandatory' argument schema.
		/// </summary>
		public class MandatoryArgsFiller : ArgsFiller
		{
			public MandatoryArgsFiller(IArgumentLister lister, List<ArgId> arguments)
				: base(lister, arguments) { }

			public override void Before()
			{
				Add(DbProviderArg.ID);
			}

			public override void SqlServer()
			{
				// Mandatory
				AddRange(new List<ArgId>
				         	{
				         		DbServerArg.ID
				         	});

				// Mandatory for sql authentication, not present elsewise
				if (IsPresent(IntegratedSecurityArg.ID))
				{
					// Integrated security is required only when given; otherwise user and password
					// become mandatory instead.
					Add(IntegratedSecurityArg.ID);
				}
				else
				{
					AddRange(new List<ArgId>
					         	{
					         		DbUserArg.ID,
					         		DbPasswordArg.ID
					         	});
				}
			}

			/// <summary>
			/// Tablespace credentials are always mandatory for Oracle; the connection part is
			/// either a TNS name or server plus SID.
			/// </summary>
			public override void Oracle()
			{
				// Mandatory
				AddRange(new List<ArgId>
				         	{
				         		TablespaceUserArg.ID,
				         		TablespacePasswordArg.ID
				         	});

				// Mandatory for regular tns connection, not present elsewise
				if (IsPresent(OracleTnsArg.ID))
				{
					Add(OracleTnsArg.ID);
				}
				else
				{
					AddRange(new List<ArgId>
					         	{
					         		DbServerArg.ID,
					         		OracleSidArg.ID
					         	});
				}
			}
		}

		/// <summary>
		/// Fills the 'optional' argument schema.
		/// </summary>
		public class OptionalArgsFiller : ArgsFiller
		{
			public OptionalArgsFiller(IArgumentLister lister, List<ArgId> arguments)
				: base(lister, arguments) { }

			public override void Before()
			{
				// The port is optional for every provider, so it is added before dispatch.
				Add(DbServerPortArg.ID);
			}

			public override void SqlServer()
			{
				// Optional if not present, mandatory otherwise 
				if (!IsPresent(IntegratedSecurityArg.ID))
				{
					Add(IntegratedSecurityArg.ID);
				}
				else
				{
					AddRange(new List<ArgId>
					         	{
					         		DbUserArg.ID,
					         		DbPasswordArg.ID
					         	});
				}
			}

			public override void Oracle()
			{
				// Optional if not present, mandatory otherwise 
				if (!IsPresent(OracleTnsArg.ID))
				{
					Add(OracleTnsArg.ID);
				}
				else
				{
					AddRange(new List<ArgId>
					         	{
					         		DbServerArg.ID,
					         		OracleSidArg.ID
					         	});
				}
			}
		}

		#endregion
	}
}
