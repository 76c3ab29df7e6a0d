using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Common
{
    /// <summary>
    /// The argument fixture.
    /// </summary>
    public abstract class ArgumentFixture
    {
        /// <summary>
        /// The job arguments.
        /// </summary>
        private IArgumentProvider _jobArguments;

        /// <summary>
        /// Gets the job arguments.
        /// </summary>
        protected IArgumentProvider JobArguments
        {
            get
            {
                // This stays null until Initialize is called, so derived members should not read
                // it before then.
                return this._jobArguments;
            }
        }

        /// <summary>
        /// The initialize.
        /// </summary>
        /// <param name="jobArguments">
        /// The job arguments.
        /// </param>
        internal void Initialize(IArgumentProvider jobArguments)
        {
            // This is internal, so only this assembly can supply the arguments. A null provider is
            // rejected here instead of failing later when JobArguments is read.
            ArgumentValidator.IsNotNull("jobArguments", jobArguments);
            this._jobArguments = jobArguments;
        }

        /// <summary>
        /// The fill.
        /// </summary>
        /// <param name="mandatoryArgs">
        /// The mandatory args.
        /// </param>
        /// <param name="optionalArgs">
        /// The optional args.
        /// </param>
        public virtual void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
        }

        /// <summary>
        /// The adjust.
        /// </summary>
        /// <param name="argumentRegistry">
        /// The argument registry.
        /// </param>
        /// <param name="mandatoryArgs">
        /// The mandatory args.
        /// </param>
        /// <param name="optionalArgs">
        /// The optional args.
        /// </param>
        public virtual void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
        }

        /// <summary>
        /// The build help.
        /// </summary>
        /// <param name="jobdoc">
        /// The jobdoc.
        /// </param>
        public virtual void BuildHelp(IJobDocument jobdoc)
        {
        }
    }
}
