using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Help;

namespace ZalneZa.Common.Console.Arguments
{
    /// <summary>
    /// Represents password argument
    /// </summary>
    public abstract class PasswordArgument : Argument
    {
        /// <summary>
        /// Fixed four-character mask, so the shown value never reveals the password length.
        /// </summary>
        public static readonly string PasswordMask = new string('*', 4);

        protected PasswordArgument()
        {
        }

        protected PasswordArgument(RawArgument rawArg)
            : base(rawArg)
        {
        }

        /// <summary>
        /// Represents the value of argument. The value of argument is not the password but a string mask i.e. "****" 
        /// </summary>
        public override string Value
        {
            get
            {
                // Value is masked so logs and help output never show the password; use Password
                // for the real text.
                return PasswordMask;
            }
        }

        /// <summary>
        /// Represents the password value of the argument (<see cref="Argument.Value"/>)
        /// </summary>
        public virtual string Password
        {
            get
            {
                return base.Value;
            }
        }

        /// <summary>
        /// Returns true if Password passes the validation
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Validates the real password, not the mask that Value returns.
                return Validate(Password);
            }
        }

        /// <summary>
        /// Any password text, including empty, passes value validation.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return true;
        }

        /// <summary>
        /// Represents the value of type object
        /// </summary>
        /// <returns>Returns the value of type string. The value is string mask</returns>
        public override object GetValue()
        {
            // Returns the mask, so generic value dumps stay masked.
            return this.Value;
        }
    }
}
