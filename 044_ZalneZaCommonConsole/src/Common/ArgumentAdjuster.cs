/*
 * Base for objects that fill and then adjust a job's mandatory and optional argument collections.
 * Each phase runs the subclass's own step first, then each fixture in list order, then an
 * overridable after-hook that does nothing by default. Every fixture is initialized with the job
 * arguments right before its call. Help building is delegated to the fixtures alone. Fixtures come
 * from the optional constructor sequence and can be changed later through Fixtures.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Validation;

// ReSharper disable CheckNamespace

namespace ZalneZa.Common.Console.Common
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class ArgumentAdjuster
    {
        private readonly IArgumentProvider _jobArguments;
        private readonly ArgumentFixtures _fixtures;

        /// <summary>
        /// A null jobArguments is rejected by the validator, while a null fixtures sequence simply
        /// yields an empty collection.
        /// </summary>
        protected ArgumentAdjuster(IArgumentProvider jobArguments, IEnumerable<ArgumentFixture> fixtures = null)
        {
            ArgumentValidator.IsNotNull("jobArguments", jobArguments);

            _jobArguments = jobArguments;
            _fixtures = new ArgumentFixtures(fixtures);
        }

        public ArgumentFixtures Fixtures
        {
            get
            {
                return _fixtures;
            }
        }

        protected IArgumentProvider JobArguments
        {
            get
            {
                return _jobArguments;
            }
        }

        private string DebuggerDisplay
        {
            get
            {
                return string.Format("Fixtures Count = {0}", _fixtures.Count);
            }
        }

        public void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            DoFillArguments(mandatoryArgs, optionalArgs);

            foreach (var fixture in _fixtures)
            {
                // Initialize runs again before every phase, so a fixture has the job arguments
                // even when only one phase is called.
                fixture.Initialize(JobArguments);
                fixture.Fill(mandatoryArgs, optionalArgs);
            }

            // Runs after all fixtures, so an override sees the collections with the fixtures'
            // changes applied.
            OnAfterFill(mandatoryArgs, optionalArgs);
        }

        protected virtual void OnAfterFill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
        }

        public void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            DoAdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);

            foreach (var fixture in _fixtures)
            {
                fixture.Initialize(JobArguments);
                fixture.Adjust(argumentRegistry, mandatoryArgs, optionalArgs);
            }

            // Like the fill hook, this runs last and sees the result of every fixture's Adjust.
            OnAfterAdjust(argumentRegistry, mandatoryArgs, optionalArgs);
        }

        protected virtual void OnAfterAdjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
        }

        /// <summary>
        /// No subclass logic contributes help here; each fixture writes into the same job document
        /// in list order.
        /// </summary>
        public void BuildHelp(IJobDocument jobdoc)
        {
            foreach (var fixture in _fixtures)
            {
                fixture.BuildHelp(jobdoc);
            }
        }

        protected abstract void DoFillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs);

        protected abstract void DoAdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs);
    }
}
