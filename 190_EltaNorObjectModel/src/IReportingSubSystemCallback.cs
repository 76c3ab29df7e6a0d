/*
 * Declares callbacks that work on a wrapped report: updating its stream, collecting its
 * dependencies through a ContextObjectIDManager, and returning its XML definition as an out
 * string.
 */
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectModel
{
    public interface IReportingSubSystemCallback : ISubSystemCallback
    {
        bool UpdateReportStream(EltaNor.ObjectModel.bridaLor.IReportBase report, ContextObjectIDManager updater, bool generateNewObjectIDs);
        bool GetDependencies(EltaNor.ObjectModel.bridaLor.IReportBase report, ContextObjectIDManager updater);
        bool GetXmlDefinition(EltaNor.ObjectModel.bridaLor.IReportBase report, out string xml);
    }
}
