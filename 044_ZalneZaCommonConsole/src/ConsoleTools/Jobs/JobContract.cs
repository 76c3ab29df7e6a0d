/*
 * Serves as an abstract job base whose jobs declare no mandatory arguments and whose execution
 * does nothing.
 */
namespace ZalneZa.Common.Console.ConsoleTools.Jobs
{
    using System.Collections.Generic;

    internal abstract class JobContract : Job
    {
        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get { return null; }
        }

        protected override void DoExecute()
        {
            return;
        }
    }
}
