using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using ZalneZa.Common.CommandLine.Help;
using ZalneZa.Common.CommandLine.Registry;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.CommandLine
{
	/// <summary>
	/// Represents argument of a job.
	/// Each argument is a key-value pair, but pair is not required (default value can be set in a job).
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public abstract class Argument : IRegistryValue, IHelpProvider
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Argument"/> class.
		/// </summary>
		protected Argument()
		{
			// The default validator is the overridable IsValueValid; the internal Validator setter
			// can replace it.
			_validate = IsValueValid;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Argument"/> class based on raw argument.
		/// </summary>
		/// <param name="rawArg">Raw parsed argument.</param>
		protected Argument(RawArgument rawArg)
			: this()
		{
			RawArg = rawArg;
		}

		#region Contracts

		/// <summary>
		/// Object invariant. 
		/// </summary>
		[ContractInvariantMethod]
		private void ContractInvariant()
		{
		}

		#endregion

		private ArgId _id;

		/// <summary>
		/// Gets the argument id.
		/// </summary>
		public ArgId Id
		{
			// The id is derived from the concrete type on first use and then cached.
			get { return _id ?? (_id = ArgId.FromArgument(GetType())); }
		}

		IRegistryKey IRegistryValue.Id
		{
			get{ return Id; }
		}

		private IEnumerable<string> _longNames;

		/// <summary>
		/// Gets a set of argument names.
		/// </summary>
		protected virtual IEnumerable<string> LongNames
		{
			get
			{
				// Without overridden long names, the id string is the only long name.
				return _longNames ?? (_longNames = (new [] {Id.AsString}));
			}
		}

		/// <summary>
		/// Gets a set of short argument names;
		/// </summary>
		protected virtual IEnumerable<string> ShortNames
		{
			get { return EmptyArray; }
		}

		/// <summary>
		/// Gets the argument value in the current context.
		/// </summary>
		public virtual string Value
		{
			get
			{
				// When there is no raw argument, Value is DefaultValue. If a raw argument exists,
				// the value set by RawArg is kept, including null.
				if (_rawArg == null && _value == null)
				{
					// null if argument was written
					// explicitly with an empty value
					_value = DefaultValue;
				}

				return _value;
			}
		}

		/// <summary>
		/// Gets the default argument value.
		/// </summary>
		protected virtual string DefaultValue
		{
			get { return null; }
		}

		/// <summary>
		/// Argument value validation predicate.
		/// </summary>
		/// <param name="value">Argument value to validate.</param>
		/// <returns>'true' if the value is valid; 'false' otherwise.</returns>
		public delegate bool ValueValidatorPredicate(string value);

		internal ValueValidatorPredicate Validator
		{
			get { return Validate; }
			set { _validate = value; }
		}

		private ValueValidatorPredicate _validate;

		#region Internal raw/parent information

		private RawArgument _rawArg;
		/// <summary>
		/// Gets or sets a reference to the raw argument.
		/// If set, it contains value written in command line.
		/// </summary>
		public RawArgument RawArg
		{
			get{ return _rawArg;}
			internal set 
			{
				_rawArg = value;
				// The raw value is validated right away, and an invalid one is replaced by
				// DefaultValue. This makes IsValid judge the substituted value, not the raw one.
				_value = _rawArg.Value;

				// check if value is valid
				// set the argument value to default otherwise

				if (!Validate(_value))
				{
					_value = DefaultValue;
				}
			}
		}

		private IArgumentProvider _arguments;
		/// <summary>
		/// Gets or sets a reference to the parent argument provider.
		/// </summary>
		public IArgumentProvider Arguments
		{
			get{return _arguments;}
			internal set { _arguments = value; }
		}

		private string _value;
		#endregion

		/// <summary>
		/// Gets a value indicating whether the value of the argument is valid in the current context.
		/// </summary>
		public virtual bool IsValid
		{
			get { return Validate(Value); }
		}

		/// <summary>
		/// Gets a value with the help description of this argument.
		/// </summary>
		public virtual string HelpDescription
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the validation predicate.
		/// </summary>
		protected ValueValidatorPredicate Validate
		{
			get { return _validate; }
		}

		private string DebuggerDisplay
		{
			get
			{
				// The value is shown only when it is valid.
				return string.Format("{0}: Value:{1}", GetType().Name, RawArg != null && IsValueValid(RawArg.Value) ? RawArg.Value : string.Empty);
			}
		}

		internal virtual bool ValidateValue(RawArgument rawArg)
		{
			var result = Validate(rawArg.Value);
			// In contract checks, these assertions require that no replaced Validator disagrees
			// with IsValueValid, and that the current value agrees as well.
			Contract.Assert(result == IsValueValid(rawArg.Value));
			Contract.Assert(result == IsValid);
			return result;
		}

		/// <summary>
		/// The raw argument and the stored value are cleared, so a later Value call goes back
		/// to the default.
		/// </summary>
		internal void Reset()
		{
			_rawArg = null;
			_value = null;
		}

		/// <summary>
		/// Validates the avalue of the argument.
		/// </summary>
		/// <param name="v">Argument value to validate.</param>
		/// <returns>'true' if the value is valid; 'false' otherwise.</returns>
		/// <remarks>This method is used for invocation of the validation delegate.</remarks>
		protected virtual bool IsValueValid(string v)
		{
			// The base rule accepts any non-null value, including an empty one.
			return v != null;
		}

		internal bool IsMatch(RawArgument rawArg)
		{
			string name = rawArg.Name;
			var argId = ArgId.Create(rawArg.Name);
			// A match on the id works whatever the name form; long and short name lists are
			// searched only when the raw argument uses that form, ignoring case.
			var result = Id.Equals(argId)
					  || (rawArg.IsLongName && IsLongNameMatch(name))
					  || (rawArg.IsShortName && IsShortNameMatch(name));
			return result;
		}

		/// <summary>
		/// Checks if the long name was specified to this argument.
		/// </summary>
		/// <param name="name">The long name to check.</param>
		/// <returns>Returns 'true' if the match was found; 'false' otherwise.</returns>
		private bool IsLongNameMatch(string name)
		{
			return LongNames.Any(n => string.Equals(name, n, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Checks if the short name was specified to this argument.
		/// </summary>
		/// <param name="name">The short name to check.</param>
		/// <returns>Returns 'true' if the match was found; 'false' otherwise.</returns>
		private bool IsShortNameMatch(string name)
		{
			return ShortNames.Any(n => string.Equals(name, n, StringComparison.InvariantCultureIgnoreCase));
		}

		internal bool IsNameConflict(Argument other)
		{
			var idStr = Id.AsString;
			var otherIdStr = other.Id.AsString;

			// Arguments conflict if their ids are equal, if either one's id equals the other's
			// long name ignoring case, or if they share a long or short name. Those last
			// shared-name checks are case-sensitive.
			var result = Id.Equals(other.Id)
			             || LongNames.Any(name => string.Equals(name, otherIdStr, StringComparison.InvariantCultureIgnoreCase))
			             || other.LongNames.Any(name => string.Equals(name, idStr, StringComparison.InvariantCultureIgnoreCase))
			             || LongNames.Intersect(other.LongNames).Any()
			             || ShortNames.Intersect(other.ShortNames).Any();

			return result;
		}

		/// <summary>
		/// Writes help for the argument.
		/// </summary>
		/// <param name="ctx">Help context to use for writing.</param>
		public virtual void WriteHelp(HelpContext ctx)
		{
			var rawArg = new RawArgument(Id.AsString, expectsValue: false);
			using (ctx.Text.AppendPara("{0}: {1}", rawArg.ToLongNameString(), HelpDescription))
			{
				if (LongNames.Any())
				{
					ctx.Text.AppendLine("alternate names: {0}", LongNames.ToCommaSeparatedList());
				}
			}
		}

		/// <summary>
		/// Gets the deserialized argument value.
		/// </summary>
		/// <returns>The argument value.</returns>
		public virtual object GetValue()
		{
			return null;
		}

		public static string Create(ArgId id, params Enum[] values)
		{
			var result = Create(id, values.ToCommaSeparatedList());
			return result;
		}

		public static string Create(ArgId id, params object[] values)
		{
			var result = Create(id, values.ToCommaSeparatedList());
			return result;
		}

		/// <summary>
		/// An empty array gives a name with no value; otherwise the values are joined into one
		/// comma-separated value. The result ends with a space so calls can be concatenated.
		/// </summary>
		public static string Create(ArgId id, params string[] values)
		{
			var rawArg = values.Length > 0 
						 ? RawArgument.Create(id.AsString, true, values.ToCommaSeparatedList())
						 : RawArgument.Create(id.AsString, true, null);

			var result = rawArg.ToLongNameString() + " ";
			return result;
		}

		private static readonly string[] EmptyArray = new string[] { };
	}
}
