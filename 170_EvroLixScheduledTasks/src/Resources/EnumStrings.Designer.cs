namespace EvroLix.ScheduledTasks.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class EnumStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EnumStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvroLix.ScheduledTasks.Resources.EnumStrings", typeof(EnumStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DaysEnum_All {
            get {
                return ResourceManager.GetString("DaysEnum_All", resourceCulture);
            }
        }
        
        internal static string DaysEnum_Friday {
            get {
                return ResourceManager.GetString("DaysEnum_Friday", resourceCulture);
            }
        }
        
        internal static string DaysEnum_Monday {
            get {
                return ResourceManager.GetString("DaysEnum_Monday", resourceCulture);
            }
        }
        
        internal static string DaysEnum_None {
            get {
                return ResourceManager.GetString("DaysEnum_None", resourceCulture);
            }
        }
        
        internal static string DaysEnum_Saturday {
            get {
                return ResourceManager.GetString("DaysEnum_Saturday", resourceCulture);
            }
        }
        
        internal static string DaysEnum_Sunday {
            get {
                return ResourceManager.GetString("DaysEnum_Sunday", resourceCulture);
            }
        }
        
        internal static string DaysEnum_Thursday {
            get {
                return ResourceManager.GetString("DaysEnum_Thursday", resourceCulture);
            }
        }
        
        internal static string DaysEnum_Tuesday {
            get {
                return ResourceManager.GetString("DaysEnum_Tuesday", resourceCulture);
            }
        }
        
        internal static string DaysEnum_Wednesday {
            get {
                return ResourceManager.GetString("DaysEnum_Wednesday", resourceCulture);
            }
        }
        
        internal static string DaysEnum_Workdays {
            get {
                return ResourceManager.GetString("DaysEnum_Workdays", resourceCulture);
            }
        }
        
        internal static string Duplex_Default {
            get {
                return ResourceManager.GetString("Duplex_Default", resourceCulture);
            }
        }
        
        internal static string Duplex_Horizontal {
            get {
                return ResourceManager.GetString("Duplex_Horizontal", resourceCulture);
            }
        }
        
        internal static string Duplex_Simplex {
            get {
                return ResourceManager.GetString("Duplex_Simplex", resourceCulture);
            }
        }
        
        internal static string Duplex_Vertical {
            get {
                return ResourceManager.GetString("Duplex_Vertical", resourceCulture);
            }
        }
        
        internal static string ExecutionStatus_Failed {
            get {
                return ResourceManager.GetString("ExecutionStatus_Failed", resourceCulture);
            }
        }
        
        internal static string ExecutionStatus_Success {
            get {
                return ResourceManager.GetString("ExecutionStatus_Success", resourceCulture);
            }
        }
        
        internal static string ExecutionStatus_Terminated {
            get {
                return ResourceManager.GetString("ExecutionStatus_Terminated", resourceCulture);
            }
        }
        
        internal static string ExecutionStatus_Unknown {
            get {
                return ResourceManager.GetString("ExecutionStatus_Unknown", resourceCulture);
            }
        }
        
        internal static string FileDeliveryTarget_FileSystem {
            get {
                return ResourceManager.GetString("FileDeliveryTarget_FileSystem", resourceCulture);
            }
        }
        
        internal static string FileDeliveryTarget_Ftp {
            get {
                return ResourceManager.GetString("FileDeliveryTarget_Ftp", resourceCulture);
            }
        }
        
        internal static string FileDeliveryTarget_None {
            get {
                return ResourceManager.GetString("FileDeliveryTarget_None", resourceCulture);
            }
        }
        
        internal static string FileDeliveryTarget_Sharepoint {
            get {
                return ResourceManager.GetString("FileDeliveryTarget_Sharepoint", resourceCulture);
            }
        }
        
        internal static string NameGenerationMode_Date {
            get {
                return ResourceManager.GetString("NameGenerationMode_Date", resourceCulture);
            }
        }
        
        internal static string NameGenerationMode_DateTime {
            get {
                return ResourceManager.GetString("NameGenerationMode_DateTime", resourceCulture);
            }
        }
        
        internal static string NameGenerationMode_None {
            get {
                return ResourceManager.GetString("NameGenerationMode_None", resourceCulture);
            }
        }
        
        internal static string NameGenerationMode_Random {
            get {
                return ResourceManager.GetString("NameGenerationMode_Random", resourceCulture);
            }
        }
        
        internal static string NameGenerationMode_Time {
            get {
                return ResourceManager.GetString("NameGenerationMode_Time", resourceCulture);
            }
        }
        
        internal static string PageMode_All {
            get {
                return ResourceManager.GetString("PageMode_All", resourceCulture);
            }
        }
        
        internal static string PageMode_Even {
            get {
                return ResourceManager.GetString("PageMode_Even", resourceCulture);
            }
        }
        
        internal static string PageMode_Odd {
            get {
                return ResourceManager.GetString("PageMode_Odd", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_All {
            get {
                return ResourceManager.GetString("RepeatEveryList_All", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_EightHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_EightHours", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_ElevenHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_ElevenHours", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_FiftheenMinutes {
            get {
                return ResourceManager.GetString("RepeatEveryList_FiftheenMinutes", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_FiftyMinutes {
            get {
                return ResourceManager.GetString("RepeatEveryList_FiftyMinutes", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_FiveHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_FiveHours", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_FourHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_FourHours", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_FourtyFiveMinutes {
            get {
                return ResourceManager.GetString("RepeatEveryList_FourtyFiveMinutes", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_FourtyMinutes {
            get {
                return ResourceManager.GetString("RepeatEveryList_FourtyMinutes", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_NineHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_NineHours", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_OneHour {
            get {
                return ResourceManager.GetString("RepeatEveryList_OneHour", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_SevenHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_SevenHours", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_SixHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_SixHours", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_TenHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_TenHours", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_TenMinutes {
            get {
                return ResourceManager.GetString("RepeatEveryList_TenMinutes", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_ThirtyMinutes {
            get {
                return ResourceManager.GetString("RepeatEveryList_ThirtyMinutes", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_ThreeHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_ThreeHours", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_TwelveHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_TwelveHours", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_TwentyMinutes {
            get {
                return ResourceManager.GetString("RepeatEveryList_TwentyMinutes", resourceCulture);
            }
        }
        
        internal static string RepeatEveryList_TwoHours {
            get {
                return ResourceManager.GetString("RepeatEveryList_TwoHours", resourceCulture);
            }
        }
        
        internal static string ScheduleOutputFormat_Excel {
            get {
                return ResourceManager.GetString("ScheduleOutputFormat_Excel", resourceCulture);
            }
        }
        
        internal static string ScheduleOutputFormat_ExcelValue {
            get {
                return ResourceManager.GetString("ScheduleOutputFormat_ExcelValue", resourceCulture);
            }
        }
        
        internal static string ScheduleOutputFormat_Html {
            get {
                return ResourceManager.GetString("ScheduleOutputFormat_Html", resourceCulture);
            }
        }
        
        internal static string ScheduleOutputFormat_Pdf {
            get {
                return ResourceManager.GetString("ScheduleOutputFormat_Pdf", resourceCulture);
            }
        }
        
        internal static string ScheduleOutputFormat_Unknown {
            get {
                return ResourceManager.GetString("ScheduleOutputFormat_Unknown", resourceCulture);
            }
        }
        
        internal static string ScheduleOutputFormat_Xml {
            get {
                return ResourceManager.GetString("ScheduleOutputFormat_Xml", resourceCulture);
            }
        }
        
        internal static string ScheduleType_Export {
            get {
                return ResourceManager.GetString("ScheduleType_Export", resourceCulture);
            }
        }
        
        internal static string ScheduleType_Print {
            get {
                return ResourceManager.GetString("ScheduleType_Print", resourceCulture);
            }
        }
        
        internal static string ScheduleType_Unknown {
            get {
                return ResourceManager.GetString("ScheduleType_Unknown", resourceCulture);
            }
        }
    }
}
