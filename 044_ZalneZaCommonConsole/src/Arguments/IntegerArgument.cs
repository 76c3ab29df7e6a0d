using ZalneZa.Common.Console.Help;

namespace ZalneZa.Common.Console.Arguments
{
    /// <summary>
    /// Represents the integer argument
    /// </summary>
    public abstract class IntegerArgument : Argument
    {
        /// <summary>
        /// Represent the integer value of the argument
        /// </summary>
        public int ValueInt
        {
            get
            {
                // Throws if Value is null or not an integer, so callers should check validity
                // first.
                return int.Parse(this.Value);
            }
        }

        /// <summary>
        /// Represents the argument value
        /// </summary>
        /// <returns>Returns the value of the argument as integer</returns>
        public override object GetValue()
        {
            return this.ValueInt;
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);

            // Subclasses may replace this note; PortArgument clears it.
            argdoc.Notes.Add(new TextUnit("Accepts integer value"));
        }
    }
}
