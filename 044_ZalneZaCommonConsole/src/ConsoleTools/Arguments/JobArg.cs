/*
 * Declares the command-line argument identified as "job", which JobExecutor reads to choose the
 * job to run.
 */
namespace ZalneZa.Common.Console.ConsoleTools.Arguments
{
    public sealed class JobArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("job");
    }
}
