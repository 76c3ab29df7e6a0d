/*
 * Masks a password argument: Value and GetValue report four asterisks, while Password reads the
 * real text from the base Value and IsValid runs Validate on that real text.
 */
namespace ZalneZa.Common.CommandLine.Arguments
{
    public abstract class PasswordArgument : Argument
    {
        public static readonly string PasswordMask = new string('*', 4);

        #region Constructors

        protected PasswordArgument() : base()
        {
        }

        protected PasswordArgument(RawArgument rawArg)
            : base(rawArg)
        {
        }

        #endregion

        public override string Value
        {
            get { return PasswordMask; }
        }

        public virtual string Password
        {
            get { return base.Value; }
        }

        public override bool IsValid
        {
            // Uses Password, not the masked Value, so validation sees what was actually typed.
            get { return Validate(Password); }
        }

        /// <summary>
        /// Any text passes this check.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return true;
        }

        public override object GetValue()
        {
            return Value;
        }
    }
}
