/*
 * Declares managed interfaces for the COM API's coclasses, each bound by CoClass to its class so
 * that new on the interface creates that class, plus the convertor's UpdateListXML event and its
 * provider. The provider forwards subscriptions to its add_ and remove_ methods, and Finalize
 * unadvises every registered sink and releases the connection point.
 */
namespace EvroLix.InteropComApi
{
    using System.Runtime.InteropServices;

    // The coclass interfaces and the event interface that tlbimp writes beside the classes of the COM API's
    // type library; the coclasses themselves are the native client's COM server, which is not here.

    [ComImport, Guid("AFEE0574-F7ED-480E-99EA-96AB83EFEDF2"), CoClass(typeof(ApplicationClass))]
    public interface Application : IApplication
    {
    }

    [ComImport, Guid("E8DB3345-E561-4E33-98E7-889955B6AD0F"), CoClass(typeof(ApplicationStudioClass))]
    public interface ApplicationStudio : IApplicationStudio
    {
    }

    /// <summary>
    /// Only Convertor also joins an event interface, so it is the only one here that exposes an
    /// event, UpdateListXML.
    /// </summary>
    [ComImport, Guid("D7CB3345-E561-4E33-98E7-889955B6AD0F"), CoClass(typeof(ConvertorClass))]
    public interface Convertor : IConvertor, IConvertorEvents_Event
    {
    }

    [ComImport, Guid("C7E9CEA4-CD86-48BE-93E2-815CE4DF73F1"), CoClass(typeof(RepositoryClass))]
    public interface Repository : IRepository
    {
    }

    [ComImport, Guid("360E3A05-764F-4046-B3DB-C2E48506456B"), CoClass(typeof(RepositoriesClass))]
    public interface Repositories : IRepositories
    {
    }

    [ComImport, Guid("F45682A6-B4DE-4C64-AE53-57F946D116DD"), CoClass(typeof(ReportEngineClass))]
    public interface ReportEngine : IReportEngine
    {
    }

    [ComImport, Guid("A018C5DE-291D-4960-BE5A-01A9DE878BCB"), CoClass(typeof(ReportEnginesClass))]
    public interface ReportEngines : IReportEngines
    {
    }

    /// <summary>
    /// ComEventInterface ties this event interface to IConvertorEvents and to the provider class
    /// that implements its add and remove methods.
    /// </summary>
    [ComEventInterface(typeof(IConvertorEvents), typeof(IConvertorEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface IConvertorEvents_Event
    {
        event IConvertorEvents_UpdateListXMLEventHandler UpdateListXML;
    }

    internal sealed partial class IConvertorEvents_EventProvider
    {
        /// <summary>
        /// Explicit implementation forwarding the handler to add_UpdateListXML or
        /// remove_UpdateListXML.
        /// </summary>
        event IConvertorEvents_UpdateListXMLEventHandler IConvertorEvents_Event.UpdateListXML
        {
            add { add_UpdateListXML(value); }
            remove { remove_UpdateListXML(value); }
        }

        // Unadvises every sink and releases the connection point (Dispose calls it).
        private void Finalize()
        {
            lock (this)
            {
                // A null connection point means nothing is connected or it was already released,
                // so repeated calls do nothing.
                if (m_ConnectionPoint != null)
                {
                    // Every sink is unadvised with its own cookie before the connection point
                    // itself is released and both fields are cleared.
                    foreach (IConvertorEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
