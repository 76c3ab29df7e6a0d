using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Console.Registry;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console
{
    /// <summary>
    /// Base class for all supported argument types.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq")]
    public abstract class Argument : IRegistryValue
    {
        #region Nested Types

        /// <summary>Validation predicate (used by validator-logic).</summary>
        /// <param name="value">Value to validate.</param>
        /// <returns>Is value valid?</returns>
        public delegate bool ValueValidatorPredicate(string value);

        #endregion

        #region Statics

        /// <summary>Empty array.</summary>
        private static readonly string[] EmptyArray = new string[0];

        #endregion

        #region Members

        /// <summary>Id of this argument.</summary>
        private ArgId _id;

        /// <summary>Long-names for this argument.</summary>
        private IEnumerable<string> _longNames;

        /// <summary>Raw arg containing this argument (if any).</summary>
        private RawArgument _rawArg;

        /// <summary>Argument-provider containing this argument.</summary>
        private IArgumentProvider _arguments;

        /// <summary>Current value.</summary>
        private string _value;

        /// <summary>Validation logic.</summary>
        private ValueValidatorPredicate _validate;

        /// <summary>Staticised default-long-name.</summary>
        private string _defaultLongName;

        #endregion

        #region Properties

        /// <summary>Id for this argument.</summary>
        public ArgId Id
        {
            // The id is derived from the concrete argument type on first access and cached, so
            // every instance of the same subclass gets an equal id.
            get { return _id ?? (_id = ArgId.FromArgument(GetType())); }
        }

        /// <summary>Explicit implementation of IRegistryValue.Id.</summary>
        IRegistryKey IRegistryValue.Id
        {
            get { return Id; }
        }

        /// <summary>Long-names for this argument.</summary>
        protected virtual IEnumerable<string> LongNames
        {
            // Without an override, the only declared long name is the id's own string, cached on
            // first access.
            get { return _longNames ?? (_longNames = new[] { Id.AsString }); }
        }

        /// <summary>Short-names for this argument.</summary>
        protected virtual IEnumerable<string> ShortNames
        {
            get { return EmptyArray; }
        }

        /// <summary>Default-long-name for that argument (staticised).</summary>
        private string DefaultLongName
        {
            // Computed once from the id string and cached; IsLongNameMatch accepts it in addition
            // to LongNames, but IsNameConflict never checks it.
            get { return _defaultLongName ?? (_defaultLongName = ConsoleTools.Job.CreateAlternateName(Id.AsString)); }
        }

        /// <summary>Get current value.</summary>
        public virtual string Value
        {
            get
            {
                // With no raw argument bound, the default value is taken and cached. A null
                // default stays null, so it is looked up again on each read.
                if (_rawArg == null && _value == null)
                {
                    _value = DefaultValue;
                }

                return _value;
            }
        }

        /// <summary>Gets default-value (i.e. if nothing else specified).</summary>
        protected virtual string DefaultValue
        {
            get { return null; }
        }

        /// <summary>Using default value?</summary>
        protected virtual bool IsDefaultValue
        {
            get { return true; }
        }

        /// <summary>Accessor of validator logic.</summary>
        internal ValueValidatorPredicate Validator
        {
            get { return Validate; }
            set
            {
                // Null is rejected so that Validate can always be invoked without a null check.
                ArgumentValidator.IsNotNull("value", value);
                _validate = value;
            }
        }

        /// <summary>Raw arg containing this argument (if any).</summary>
        public RawArgument RawArg
        {
            get { return _rawArg; }
            internal set
            {
                ArgumentValidator.IsNotNull("value", value);

                // The raw argument stays bound even when its value is rejected below; a bound raw
                // argument also stops the Value getter from taking the default again.
                _rawArg = value;
                _value = _rawArg.Value;

                // Runs the current predicate, which is the virtual IsValueValid unless Validator
                // was replaced. A rejected value is replaced by DefaultValue, which may be null.
                if (!Validate(_value))
                {
                    _value = DefaultValue;
                }
            }
        }

        /// <summary>Full-raw-arg (if any).</summary>
        public string FullRawArg
        {
            // Needs a bound raw argument; when none is bound, this throws a
            // NullReferenceException.
            get { return RawArg.ToLongNameString(); }
        }

        /// <summary>Argument-provider containing this argument.</summary>
        public IArgumentProvider Arguments
        {
            get { return _arguments; }
            internal set
            {
                ArgumentValidator.IsNotNull("value", value);
                _arguments = value;
            }
        }

        /// <summary>Validate current state of argument.</summary>
        public virtual bool IsValid
        {
            // Checks Value rather than the raw value, so an unbound argument is judged by its
            // default. With no default, the base rule rejects the null.
            get { return Validate(Value); }
        }

        /// <summary>Description of help-entry of this argument.</summary>
        public virtual string HelpDescription
        {
            get { return string.Empty; }
        }

        /// <summary>Accessor of validator logic.</summary>
        protected ValueValidatorPredicate Validate
        {
            get { return _validate; }
        }

        /// <summary>Display-string for debugging purpose.</summary>
        private string DebuggerDisplay
        {
            get
            {
                // The raw value is shown only if IsValueValid accepts it; otherwise the display
                // ends with an empty value.
                return string.Format(
                    "{0}: Value:{1}", GetType().Name,
                    RawArg != null && IsValueValid(RawArg.Value) ? RawArg.Value : string.Empty);
            }
        }

        #endregion

        #region Constructors

        /// <summary>Ctor.</summary>
        protected Argument()
        {
            // Bound to the virtual method, so validation always uses the most derived IsValueValid
            // override.
            _validate = IsValueValid;
        }

        /// <summary>Ctor.</summary>
        /// <param name="rawArg">Raw-argument to bind to.</param>
        protected Argument(RawArgument rawArg)
            : this()
        {
            ArgumentValidator.IsNotNull("rawArg", rawArg);

            // This runs the setter, and so the virtual IsValueValid, before any derived
            // constructor body has run. Overrides reached through this constructor must not rely
            // on derived-class fields.
            RawArg = rawArg;
        }

        #endregion

        #region Methods

        /// <summary>Validate value of a raw-argument for this argument.</summary>
        /// <param name="rawArg">The raw-argument.</param>
        /// <returns>Is specified value basically valid?</returns>
        /// <remarks>This method is intended to be called before Combine(..).</remarks>
        internal virtual bool ValidateValue(RawArgument rawArg)
        {
            ArgumentValidator.IsNotNull("rawArg", rawArg);

            // Only checks the value; nothing is bound and no state changes.
            return Validate(rawArg.Value);
        }

        /// <summary>Reset to initial (non-specified) state.</summary>
        internal void Reset()
        {
            _rawArg = null;
            _value = null;
        }

        /// <summary>Validation against this argument's set of acceptable values.</summary>
        /// <param name="v">Value to validate (not <c>null</c>).</param>
        /// <returns>Is value valid?</returns>
        protected virtual bool IsValueValid(string v)
        {
            // The base rule accepts any non-null string, including an empty one.
            return v != null;
        }

        /// <summary>Combine this argument with another instance.</summary>
        /// <param name="rawArg">The another instance (not <c>null</c>).</param>
        internal virtual void CombineValue(RawArgument rawArg)
        {
            ArgumentValidator.IsNotNull("rawArg", rawArg);

            // In the base behaviour a later occurrence replaces the earlier binding, so the last
            // one wins, and it is revalidated through the setter.
            RawArg = rawArg;
        }

        /// <summary>Is specified raw-argument handled by this argument?</summary>
        /// <param name="rawArg">The raw-argument.</param>
        /// <returns>Is a match?</returns>
        internal bool IsMatch(RawArgument rawArg)
        {
            ArgumentValidator.IsNotNull("rawArg", rawArg);

            var name = rawArg.Name;
            // The id comparison comes first and applies whether the raw argument is flagged as
            // long or short.
            var nameId = ArgId.Create(rawArg.Name);

            return
                (Id.Equals(nameId)) ||
                (rawArg.IsLongName && IsLongNameMatch(name)) ||
                (rawArg.IsShortName && IsShortNameMatch(name));
        }

        /// <summary>Long-name match?</summary>
        /// <param name="name">Name to check.</param>
        /// <returns>Is a match?</returns>
        private bool IsLongNameMatch(string name)
        {
            // Both comparisons use the invariant culture and ignore case.
            return string.Equals(DefaultLongName, name, StringComparison.InvariantCultureIgnoreCase) ||
                   LongNames.Any(n => string.Equals(name, n, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>Short-name match?</summary>
        /// <param name="name">Name to check.</param>
        /// <returns>Is a match?</returns>
        private bool IsShortNameMatch(string name)
        {
            // The base class declares no short names, so here only an id match or a long-name
            // match can succeed.
            return ShortNames.Any(n => string.Equals(name, n, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>Is other specified argument conflicting with this one in some respect?</summary>
        /// <param name="other">The other argument (not <c>null</c>).</param>
        /// <returns>Is a conflict?</returns>
        internal bool IsNameConflict(Argument other)
        {
            ArgumentValidator.IsNotNull("other", other);

            var thisIdStr = Id.AsString;
            var otherIdStr = other.Id.AsString;

            // The id-versus-long-name checks ignore case. Intersect uses default string equality,
            // which is ordinal and case-sensitive, so "Out" and "out" in two LongNames lists do
            // not count as a conflict.
            return
                Id.Equals(other.Id) ||

                LongNames.Any(name => string.Equals(name, otherIdStr, StringComparison.InvariantCultureIgnoreCase)) ||
                other.LongNames.Any(name => string.Equals(name, thisIdStr, StringComparison.InvariantCultureIgnoreCase)) ||
                LongNames.Intersect(other.LongNames).Any() ||

                ShortNames.Intersect(other.ShortNames).Any();
        }

        /// <summary>Build help entry in prepared document.</summary>
        /// <returns>Document with component and notes.</returns>
        public IArgumentDocument BuildHelp()
        {
            // The document is seeded with the id, description and default settings before
            // subclasses add notes. ListArgument reads IsDefaultValue and DefaultValue back from
            // it for its default-value note.
            var argdoc = new Help.Impl.ArgumentDocument(
                Id, HelpDescription, IsDefaultValue, DefaultValue);

            DoBuildHelp(argdoc);
            return argdoc;
        }

        /// <summary>Build help entry in prepared document.</summary>
        /// <param name="argdoc">Document with component and notes.</param>
        protected virtual void DoBuildHelp(IArgumentDocument argdoc)
        {
        }

        /// <summary>Use default-value (if any).</summary>
        internal void UseDefaultValue()
        {
            // Binds a synthetic long-name raw argument named after the id. It goes through the
            // RawArg setter, so the default is validated like user input.
            if (IsDefaultValue)
            {
                RawArg = RawArgument.Create(Id.AsString, true, DefaultValue);
            }
        }

        /// <summary>Typed access to argument value.</summary>
        /// <remarks>Absolutely required to avoid generics.</remarks>
        public virtual object GetValue()
        {
            // The base class has no typed value; subclasses override this.
            return null;
        }

        /// <summary>Helper for create string representation (from arg-id).</summary>
        /// <param name="id">Id to create for (not <c>null</c>).</param>
        /// <returns>String-representation.</returns>
        public static string Create(ArgId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            // An empty value list leads to a raw argument whose value is null.
            return Create(id, new string[0]);
        }

        /// <summary>Helper for create string representation (from arg-id).</summary>
        /// <param name="id">Id to create for (not <c>null</c>).</param>
        /// <param name="values">Values to set.</param>
        /// <returns>String-representation.</returns>
        public static string Create(ArgId id, params Enum[] values)
        {
            ArgumentValidator.IsNotNull("id", id);

            // All values are joined into a single element, so the string overload always takes its
            // "has values" branch, even when this array is empty.
            return Create(id, new[] { values.ToCommaSeparatedList() });
        }

        /// <summary>Helper for create string representation (from arg-id).</summary>
        /// <param name="id">Id to create for (not <c>null</c>).</param>
        /// <param name="values">Values to set.</param>
        /// <returns>String-representation.</returns>
        public static string Create(ArgId id, params object[] values)
        {
            ArgumentValidator.IsNotNull("id", id);

            // Same as the Enum overload: the values are joined into one element before the string
            // overload is called.
            return Create(id, new[] { values.ToCommaSeparatedList() });
        }

        /// <summary>Helper for create string representation (from arg-id).</summary>
        /// <param name="id">Id to create for (not <c>null</c>).</param>
        /// <param name="values">Values to set.</param>
        /// <returns>String-representation.</returns>
        public static string Create(ArgId id, params string[] values)
        {
            ArgumentValidator.IsNotNull("id", id);

            // Several strings are joined into one comma-separated value; with none, the value is
            // null.
            var raw = (values.Length > 0) ?
                RawArgument.Create(id.AsString, true, values.ToCommaSeparatedList()) :
                RawArgument.Create(id.AsString, true, null);

            // The trailing space lets several results be concatenated straight into one command
            // line.
            var desc = raw.ToLongNameString() + " ";
            return desc;
        }

        #endregion
    }
}
