using System.Linq;

using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Common.Console.Arguments
{
    /// <summary>
    /// Represents BooleanArgument argument
    /// </summary>
    public abstract class BooleanArgument : Argument
    {
        /// <summary>
        /// Represents the logic values (true) which reperesents yes
        /// </summary>
        protected static readonly string[] YesValues = { "true", "yes", "1" };

        /// <summary>
        /// Represents the logic values (false) which reperesents NO
        /// </summary>
        protected static readonly string[] NoValues = { "false", "no", "0" };

        /// <summary>
        /// Defines the default value of the <see cref="BooleanArgument"/>
        /// </summary>
        /// <returns>Returns false if RawArg is null and true otherwise</returns>
        protected override string DefaultValue
        {
            get
            {
                // A flag given with no value still has a raw argument, so it defaults to "true";
                // only an absent flag defaults to "false".
                if (RawArg == null)
                {
                    return NoValues[0];
                }
                return YesValues[0];
            }
        }

        /// <summary>
        /// The value of argument in boolean type. Convert "yes" to "true" and "no" or any other value to "false"
        /// </summary>
        /// <returns>Returns true if the value of argument is "yes" and false otherwise</returns>
        public virtual bool IsTrue
        {
            get
            {
                // Comparison is lower-cased so "YES" or "True" are accepted; a null value counts
                // as not true.
                var loweredValue = this.Value != null ? this.Value.ToLower() : string.Empty;
                return BooleanArgument.YesValues.Contains(loweredValue);
            }
        }

        /// <summary>
        /// The value of argument in boolean type. Convert "no" to "true" and "yes" or any other value to "false"
        /// </summary>
        /// <returns>Returns true if the value of argument is "no" and false otherwise</returns>
        public bool IsFalse
        {
            get
            {
                // Any value outside the yes list, including null, reads as false.
                return !this.IsTrue;
            }
        }

        /// <summary>
        /// Uses the .NET "True"/"False" spellings rather than the raw value the user typed.
        /// </summary>
        public string TrueFalse
        {
            get
            {
                if (this.IsTrue)
                {
                    return bool.TrueString;
                }
                
                return bool.FalseString;
            }
        }

        /// <summary>
        /// The value of argument in Object type as Boolean. Returns true if argument exists or has "yes" as a value
        /// </summary>
        /// <returns>The value of the argument</returns>
        public override object GetValue()
        {
            return this.IsTrue;
        }

        /// <summary>
        /// Validate the value of the argument.
        /// </summary>
        /// <param name="value">Represent the value to be checked</param>
        /// <returns>Returns true if value is one of the yes or no values and false otherwise</returns>
        protected override bool IsValueValid(string value)
        {
            string valueToCompare = value != null ? value.ToLower() : string.Empty;
            return BooleanArgument.YesValues.Contains(valueToCompare) || BooleanArgument.NoValues.Contains(valueToCompare);
        }

        /// <summary>
        /// Verifies the existance of argument or a value
        /// </summary>
        /// <param name="rawArg">The raw arguments to be checked</param>
        /// <returns>True if argument exists or has a value and false otherwise</returns>
        internal override bool ValidateValue(RawArgument rawArg)
        {
            // A bare flag with an empty value fails the base check but is accepted here, matching
            // the "no value results to true" help text.
            bool result = base.ValidateValue(rawArg);
            if(!result)
            {
                result = string.IsNullOrEmpty(rawArg.Value);
            }
            return result;
        }

        /// <summary>
        /// Builds the help message
        /// </summary>
        /// <param name="argdoc">Represents the argument document</param>
        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);

            argdoc.Notes.Add(
                new HighlightUnit("Available values: "),
                new TextUnit(
                "boolean value ({0},{1} or no value (results to \'true\'))",
                YesValues.ToCommaSeparatedList(),
                NoValues.ToCommaSeparatedList())
            );
        }
    }
}
