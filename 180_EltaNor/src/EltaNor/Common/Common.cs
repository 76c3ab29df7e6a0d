using System;
using System.Collections.Generic;

namespace EltaNor.Common
{
    // The engine's repository content object
    // that represents its type, i.e. what object it is
    public enum ContentType
    {
        /// <summary>
        /// Unknown is 0, the default for an uninitialised value.
        /// </summary>
        Unknown = 0,
        DatabaseAlias,
        Folder,
        Report,
        BookFolder,
        Book,
        ScheduledTask,
        // The names the package managers (this part and 190) set and read for the values above.
        NotSpecified = Unknown,
        Undefined = Unknown,
        SingleFolder = Folder,
        SingleReport = Report,
        CommandLineTask = ScheduledTask
    }

    public enum ContextObjectNamespaceType
    {
        /// <summary>
        /// The values are implicit, ProjectLists being 1, through ReportVariables at 5. Reordering
        /// them changes the stored numbers.
        /// </summary>
        None = 0,
        ProjectLists,
        ProjectVariables,
        PointOfViews,
        ReportObjects,
        ReportVariables,
        // Objects named by their ID in a formula's external form.
        External
    }

    public enum ContextObjectPropertyType
    {
        /// <summary>
        /// This is the kind of value an IContextObjectProperty holds.
        /// </summary>
        String = 0,
        Number,
        Object
    }

    // List of supported context objects
    public enum ContextObjectType
    {
        //No type
        None = 0,

        //Database Alias
        DatabaseAlias = 1,

        //String Object
        String = 2,

        //variable
        Variable = 3,

        //list
        List = 4,

        //report
        Report = 5,

        //point of view
        PointOfView = 6,

        //for report variables
        ReportVariable = 7,

        //for report lists
        ReportList = 8,

        // list view object
        ListView = 9,

        // hyperblock object
        HyperBlock = 10,

        //hierarchy
        Hierarchy = 11,

        // RT BISItems and BISFolders
        Folder,
        /// <summary>
        /// The values continue from Folder = 12, so BookFolder is 13, Book is 14 and ScheduledTask
        /// is 15. Reordering these changes persisted IDs.
        /// </summary>
        BookFolder,
        Book,
        ScheduledTask,
        // The kinds the client's context browser (182) tells apart: a report object's expression and a report page.
        ExpressionObject = 16,
        ReportPage = 17,
        // The names 181 uses for the same objects: its context objects are made under these and looked up under the above.
        ProjectVariable = Variable,
        SharedString = String,
        ProjectSharedString = String,
        // The names the client forms (186) use.
        Calculator = 18,
        EqualityList = 19,
        Filter = 20,
        Layout = 21,
        // The kinds the desktop client (160) names: a book's dispositions and the report catalog.
        AttributeDisposition = 22,
        EngineDisposition = 23,
        ReportCatalog = 24,
        // The kinds the client's panes (193) name.
        ListHistoryDeterminant = 25, VariableHistoryDeterminant = 26, ContextDimension = 27, ContextElement = 28,
        StringHierarchy = 29,
        // The names the spreadsheet dialogs (172) use.
        Sort = 30, ReportHeader = 31, ReportFooter = 32, PageHeader = 33, PageFooter = 34, Group = 35, Repeater = 36,
        Section = 37, Axis = 38,
        // The name the client's book execution (169) gives a parameter placed on a point of view.
        ObjectPositionOnPov = PointOfView,
    }

    // Represents the type of days in which a scheduled task should be launched
    public enum DaysMode
    {
        // The task is launched every day
        EveryDay = 0,
        
        // The task is launched on specific days in each month
        DaysOfMonth,

        // The task is launched each couple of days
        EveryPeriod,

        // The task is launched each specified day in a week
        DaysOfWeek,
    }

    public enum MonthsMode : int
    {
        /// <summary>
        /// EveryMonth ignores month selection. MonthsOfYear restricts the task to the chosen
        /// months.
        /// </summary>
        EveryMonth = 0,
        MonthsOfYear
    }

    public enum RepeatEveryMode
    {
        /// <summary>
        /// This is the unit of the TimeMode.RepeatEvery interval.
        /// </summary>
        Minutes = 0,
        Hours
    }

    public enum ReportingVersion
    {
        /// <summary>
        /// This is a virtual options included only to indicate
        ///  a value when version is not known ( like a not created
        ///  project)
        /// </summary>
        Undefined = -1,

        /// <summary>
        /// Represent a version prior to last supported one.
        /// </summary>
        Older,

        /// <summary>
        /// Represents the higher supported version from current plain assembly.
        /// </summary>
        Supported,

        /// <summary>
        /// Represent a version more recent that supported by current plain assembly.
        /// </summary>
        Newer,

        // The name the client's connection (182) compares with.
        Current = Supported,
    }

    // Represents the type of time for a scheduled task
    public enum TimeMode
    {
        // Once a day
        OncePerDay = 0,

        // Repeating within the specified hours interval
        RepeatEvery
    }
}
