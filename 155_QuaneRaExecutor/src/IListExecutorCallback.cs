/*
 * Declares two calculation hooks, for client lists and relational lists, each taking model,
 * parameters and context and returning a member reader.
 */
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor.ListObjectModel;

namespace QuaneRa.Executor
{
    public interface IListExecutorCallback
    {
        IMemberDataReader CalculateClientList(ListModel listModel, CalculationParameters parameters, IContextObject context);

        IMemberDataReader CalculateRelationalList(ListModel listModel, CalculationParameters parameters, IContextObject context);
    }
}
