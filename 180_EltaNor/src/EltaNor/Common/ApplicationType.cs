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
    }
}
