/*
 * Service that supplies a list executor for a list type and a parent name, and resolves the
 * hierarchy behind a server list model.
 */
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;

namespace Torvodex.Olap.ObjectModel.Services
{
    public interface IListCalculationService
    {
        IListExecutor GetListExecutor(ListType type, string parentName);
        IHierarchy GetHierarchy(ServerListModel model);
    }
}
