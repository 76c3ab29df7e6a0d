namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="BookEditMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    [System.FlagsAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BookEditMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Reports = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Parameters = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Layout = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 7,
    }

    [Flags()]
    public enum DaysEnum : int {

        None = 1,

        Monday = 2,

        Tuesday = 4,

        Wednesday = 8,

        Thursday = 16,

        Friday = 32,

        Saturday = 64,

        Sunday = 128,

        All = 254,

        Workdays = 62,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DaysMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum DaysMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EveryDay = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DaysOfMonth = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EveryPeriod = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DaysOfWeek = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Duplex", Namespace="http://schemas.datacontract.org/2004/07/System.Drawing.Printing")]
    public enum Duplex : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Simplex = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Horizontal = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Vertical = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExecutionStatus", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum ExecutionStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Terminated = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileDeliveryTarget", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum FileDeliveryTarget : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileSystem = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sharepoint = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ftp = 3,
    }

    [System.FlagsAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FontStyle", Namespace="http://schemas.datacontract.org/2004/07/System.Drawing")]
    public enum FontStyle : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Regular = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bold = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Italic = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Underline = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Strikeout = 8,
    }

    [Flags()]
    public enum MonthsEnum : int {

        None = 1,

        January = 2,

        February = 4,

        March = 8,

        April = 16,

        May = 32,

        June = 64,

        July = 128,

        August = 256,

        September = 512,

        October = 1024,

        November = 2048,

        December = 4096,

        All = 8190,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonthsMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum MonthsMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EveryMonth = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MonthsOfYear = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NameGenerationMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum NameGenerationMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Time = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DateTime = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PageMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum PageMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Even = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Odd = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParameterSelectionMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    public enum ParameterSelectionMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Automatic = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllElements = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Selection = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ParameterSelectionType", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    public enum ParameterSelectionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Member = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Level = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Children = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Descendants = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RangeOnLevel = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RangeOverLevels = 5,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PrintPagesMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum PrintPagesMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FromTo = 1,
    }

    public enum RepeatEveryList : int {
        
        TenMinutes = 10,
        
        FiftheenMinutes = 15,
        
        TwentyMinutes = 20,
        
        ThirtyMinutes = 30,
        
        FourtyMinutes = 40,
        
        FourtyFiveMinutes = 45,
        
        FiftyMinutes = 50,
        
        OneHour = 60,
        
        TwoHours = 120,
        
        ThreeHours = 180,
        
        FourHours = 240,
        
        FiveHours = 300,
        
        SixHours = 360,
        
        SevenHours = 420,
        
        EightHours = 480,
        
        NineHours = 540,
        
        TenHours = 600,
        
        ElevenHours = 660,
        
        TwelveHours = 720,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RepeatEveryMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum RepeatEveryMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Minutes = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Hours = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportDescriptorType", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    public enum ReportDescriptorType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Standard = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CoverPage = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommentaryPage = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TableOfContent = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BurstingController = 5,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportLayoutMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    public enum ReportLayoutMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FromBook = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FromReport = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScalingMode", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
    public enum ScalingMode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Horizontal = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Vertical = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Both = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleOutputFormat", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum ScheduleOutputFormat : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Html = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pdf = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Xml = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Excel = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExcelValue = 5,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleType", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum ScheduleType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Print = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Export = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduledTaskBookType", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    public enum ScheduledTaskBookType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GlobalBook = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LocalBook = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleReport = 3,
    }
}
