namespace EltaNor.Common
{
    // Represents the list of supported applications
    public enum ApplicationType
    {
        // No specified application
        None = 0,

        // RT plain client application
        Plain,

        // Plain application responsible for converting
        // projects. OBSOLETE: No longer using this value.
        PlainConvertor,

        // Plain application providing functionality for reporting services.
        // OBSOLETE: No longer using this value.
        PlainReportingServices,

        // OnVision application
        onVision,

        // onVision application responsible for converting
        // projects. OBSOLETE: No longer using this value.
        onVisionConvertor,

        // RT web services application
        webServices,

        // RT WebExpert application
        webExpert,

        // RT OnVision Scheduler worker application
        onVisionSchedulerService,
        // The members the client (182), its common part (166), forms (160) and the scheduler (100, 101) use.
        ApplicationType_OnVision,
        ApplicationType_OnVisionStudio,
        ApplicationType_DwReportingServices,
        ApplicationType_MassAction,
        ApplicationType_All,
        Desktop,
        Editor,
        Excel,
        FRAMEWORK,
        Light,
        MicroStrategy,
        MT,
        OlapStudio,
        OlapViewer,
        Report,
        ReportingClient,
        Scheduler,
        SchedulingService,
        Scripting,
        SDK,
        SelectionSearch,
        Server,
        Smart,
        SmartKala,
        Studio,
        VBScriptTest,
        Viewer,
        // The members the other client parts (022, 036, 037, 040, 154, 155, 169, 175, 183, 185-193) use.
        AdHocViewServer, Adhoc, Alea, Automation, AxlcClient, BIStankin, Bis, Cde,
        Client, ComplexBrowser, Console, Converter, ConvertorWizard, DWServerAPI, DataServer, Decorator,
        Designer, Diagram, DocumentDesigner, EReportingLib, EditorMode, Explorer, ExtendedEdition, FormsServer,
        IntellectualDataManager, IntellectualDesigner, List, ListMaker, Local, MTWDW, Manage, Mapper,
        MapperFat, MapperWeb, Miscellaneous, Mondrian, OLAP, Olap, OlapSubsystem, Plugin,
        Portal, PrismAdHoc, PrismList, ProgressDesigner, Proxy, Query, Refresher, Report32,
        ReportAndDictionaryEditor, ReportDesigner, ReportPortal, SWE_ApplicationDesigner, ServerApplication, ServerManager, ServerReportExplorer, SingleProject,
        StepReporting, TORVODEXRichClient, TORVODEXSingleProcessServer, Team1C, WebApp, WebBased, WebExpert, WebPortalServer,
        WebServer, WebServices, WebsiteDimensions, eMM, iRXDesktop, onVisionDesk,
    }
}
