using QuateTo.Tools.CliTools.Common;

namespace QuateTo.Tools.CliTools.Arguments
{
    /// <summary>
    /// An argument whose value is a file name.
    /// </summary>
    public abstract class FileArgument : Argument
    {
        protected override bool IsValueValid(string value)
        {
            return ArgValueValidator.IsFilename(value);
        }
    }

    /// <summary>
    /// An argument whose value is a password.
    /// </summary>
    public abstract class PasswordArgument : Argument
    {
        public string Password
        {
            get { return Value; }
        }

        protected override bool IsValueValid(string value)
        {
            return ArgValueValidator.IsPasswordValid(value);
        }
    }
}
