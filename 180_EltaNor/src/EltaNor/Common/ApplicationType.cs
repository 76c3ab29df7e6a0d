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
    }
}
