/*
 * Defines fixed Guid identifiers for named settings, sorted into nested classes by area: Project,
 * Application, Reporting, ReportingFolder and ReportingReport hold values, while Global,
 * GlobalSecurity, Planning, VisualFramework and Unknown hold none. Each identifier is a public
 * static readonly field, parsed once from a string literal when its nested class is first
 * initialized. Callers reach a value through two type names, as in
 * SettingID.Reporting.Reporting_Alea. None of these classes can be instantiated from outside
 * because every constructor is private. There is no state to share and no required call order;
 * only field initialization happens.
 */
using System;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Serves only as an outer scope for the nested classes. Each nested class is its own type with
    /// its own type initializer. Reading a field of SettingID.Reporting therefore parses only the
    /// Reporting literals, and leaves the Project or Application fields unparsed until those
    /// classes are touched.
    /// </summary>
    public class SettingID
    {
        #region ........... Init ...........
        /// <summary>
        /// Being private, this constructor keeps code outside SettingID from writing new
        /// SettingID(). The class declares no fields, so an instance would carry nothing anyway.
        /// </summary>
        private SettingID()
        {
        }
        #endregion

        #region ......... Project .........
        /// <summary>
        /// Groups the identifiers whose names begin with Project_. Its two fields initialize
        /// together the first time either one is read.
        /// </summary>
        public class Project
        {
            #region ..... Init .....
            /// <summary>
            /// Private, like every constructor in this file, so the class can only be used through
            /// its static fields.
            /// </summary>
            private Project()
            {
            }
            #endregion
            #region ..... Fields ......
            /// <summary>
            /// The fields are static readonly rather than const because C# does not allow a Guid
            /// constant. A practical result is that compiled callers read the current field value
            /// at run time instead of embedding a copy. Changing a literal here therefore reaches
            /// every caller without recompiling them.
            /// </summary>
            public static readonly Guid Project_CurrentLanguageOfPlain = new Guid("a4f618ae-b273-4788-8fa7-825af103c086");
            public static readonly Guid Project_CustomHierarchyUniqueNameStyle = new Guid("6d04d141-0eee-4107-85e8-df25e1b10617");
            #endregion
        }
        #endregion

        #region ......... Application .........
        /// <summary>
        /// Holds the identifiers whose names begin with Consolidation_. Despite the class name,
        /// none of its fields carries an Application prefix, so callers must write names such as
        /// SettingID.Application.Consolidation_Year.
        /// </summary>
        public class Application
        {
            #region ..... Init .....
            private Application()
            {
            }
            #endregion
            #region ..... Fields ......
            /// <summary>
            /// The eight Consolidation fields are listed in alphabetical order of their suffixes.
            /// Each literal uses the hyphenated 8-4-4-4-12 hexadecimal form that the Guid(string)
            /// constructor accepts. A malformed literal in this class would throw FormatException
            /// inside the type initializer, and every later access to any Application field would
            /// then throw TypeInitializationException.
            /// </summary>
            public static readonly Guid Consolidation_Company = new Guid("aca022e0-d2c4-430e-aa35-cd3e981c365a");
            public static readonly Guid Consolidation_CompanyCurrency = new Guid("ad29b182-aa05-416b-9c08-efe328878448");
            public static readonly Guid Consolidation_Group = new Guid("910c5c9d-508f-481e-92cb-be53cfd5394b");
            public static readonly Guid Consolidation_GroupCurrency = new Guid("df80149c-0e75-451a-9a9e-758f7c429984");
            public static readonly Guid Consolidation_Module = new Guid("fb1bf5b2-36bf-4c1d-b95b-d7cbd5a4d2af");
            public static readonly Guid Consolidation_Period = new Guid("e4bec4ce-1824-4c20-baf7-38fdf4968a9e");
            public static readonly Guid Consolidation_Scenario = new Guid("3e209e29-263b-461c-88db-ba230400d989");
            /// <summary>
            /// Guid equality compares all 16 bytes. Parsing the same hexadecimal text, in upper or
            /// lower case, yields a value equal to this field, while a value parsed from any other
            /// literal compares unequal.
            /// </summary>
            public static readonly Guid Consolidation_Year = new Guid("34d37129-f462-4d21-adb3-9865a0beb0e3");
            #endregion
        }
        #endregion
        #region ......... Global .........
        /// <summary>
        /// Declares only a private constructor and no fields. The name can appear in code, but it
        /// yields no identifiers and cannot be instantiated from outside.
        /// </summary>
        public class Global
        {
            #region ..... Init .....
            private Global()
            {
            }
            #endregion
        }
        #endregion

        #region ......... GlobalSecurity .........
        /// <summary>
        /// Like Global, this class has a private constructor and no fields, so it provides no
        /// values to read.
        /// </summary>
        public class GlobalSecurity
        {
            #region ..... Init .....
            private GlobalSecurity()
            {
            }
            #endregion
        }
        #endregion

        #region ......... Planning .........
        /// <summary>
        /// Contains nothing but a private constructor, so SettingID.Planning exposes no members to
        /// callers.
        /// </summary>
        public class Planning
        {
            #region ..... Init .....
            private Planning()
            {
            }
            #endregion
        }
        #endregion

        #region ......... VisualFramework .........
        /// <summary>
        /// Holds a private constructor and nothing else, so it supplies no identifiers.
        /// </summary>
        public class VisualFramework
        {
            #region ..... Init .....
            private VisualFramework()
            {
            }
            #endregion
        }
        #endregion


        #region ......... Reporting .........
        /// <summary>
        /// By far the largest group. Most names start with Reporting_ followed by
        /// underscore-separated segments, such as Reporting_DefView_Grid. The fields at the end
        /// instead join Reporting directly to the next word, for example ReportingCalcManually, and
        /// callers must use each spelling exactly as declared.
        /// </summary>
        public class Reporting
        {
            #region ..... Init .....
            private Reporting()
            {
            }
            #endregion

            #region ..... Fields ......
            /// <summary>
            /// The names form a prefix tree: Reporting_Alea is followed by
            /// Reporting_Alea_EmptySliceData and two more Alea entries. That link exists only in
            /// the names. Each value is an independent literal, and nothing here derives a child
            /// value from its parent, so Reporting_Alea == Reporting_Alea_EmptySliceData is false.
            /// </summary>
            public static readonly Guid Reporting_Alea = new Guid("0c7a2f3b-58da-4e79-8c8f-ef3b1c211a3f");
            public static readonly Guid Reporting_Alea_EmptySliceData = new Guid("74629b7a-4f3c-4093-8b9c-59b5353a4f60");
            public static readonly Guid Reporting_Alea_EmptySliceDataString = new Guid("bcbb09bb-bf0c-44e5-bc6a-4b3ca9b60bcf");
            public static readonly Guid Reporting_Alea_SplashingZeroValues = new Guid("f955bf5e-29c9-4202-9654-a8c4046e6721");
            /// <summary>
            /// AS is used as it stands. This parent is followed by three suffixed entries, and only
            /// the names tie them to it.
            /// </summary>
            public static readonly Guid Reporting_AS = new Guid("8ae9f46c-a670-4009-ac36-56f8ccce0475");
            public static readonly Guid Reporting_AS_ClientCacheSize = new Guid("af1c87bb-9d9a-4f3e-b9f3-180a08dcbb44");
            public static readonly Guid Reporting_AS_DefaultIsolationMode = new Guid("95e97d0b-cff2-4dd7-ad48-3987cd37c9c7");
            public static readonly Guid Reporting_AS_EmptySliceData = new Guid("1fe99038-f545-4ae3-bb13-f7576970285d");
            /// <summary>
            /// A lone entry with no suffixed children. It sits between the AS and DefView groups.
            /// </summary>
            public static readonly Guid Reporting_DefaultUserName = new Guid("d379f3d0-4beb-43ca-a146-f9052e6b9b19");
            /// <summary>
            /// The DefView children listed here (ColumnHeader, DrawingObjects, Formula, Grid,
            /// HorzScroll, Notes, RowHeader, VertScroll, Zeroes) reappear by suffix under QuickView
            /// and ReportView further down. Matching suffixes do not mean matching values:
            /// Reporting_DefView_Grid and Reporting_QuickView_Grid are built from different
            /// literals and compare unequal.
            /// </summary>
            public static readonly Guid Reporting_DefView = new Guid("fec36ed2-e551-4e41-b8b3-e82217ffa849");
            public static readonly Guid Reporting_DefView_ColumnHeader = new Guid("dde15714-d5ff-4e16-8992-060eb78789f8");
            public static readonly Guid Reporting_DefView_DrawingObjects = new Guid("711d97d7-e044-4efc-ad58-810ab94bfa75");
            public static readonly Guid Reporting_DefView_Formula = new Guid("a8efb619-ea2d-4649-84e7-5aeee8c08f36");
            public static readonly Guid Reporting_DefView_Grid = new Guid("0378f4a8-ad62-4207-b38f-1220e89fb6ba");
            public static readonly Guid Reporting_DefView_HorzScroll = new Guid("dfeaa380-0209-459d-9e66-982f5f96f962");
            public static readonly Guid Reporting_DefView_Notes = new Guid("7ddcf2f0-4001-4a20-9b7b-6bd17f868e2c");
            public static readonly Guid Reporting_DefView_RowHeader = new Guid("c2fce0cc-f53f-4c50-b887-ab40eb4b31fb");
            public static readonly Guid Reporting_DefView_VertScroll = new Guid("e9a48cc3-7a27-4123-b8eb-ee27b12cbcec");
            public static readonly Guid Reporting_DefView_Zeroes = new Guid("e475dc4f-311e-436f-a97f-6e3940f773b2");
            public static readonly Guid Reporting_EssBase = new Guid("20a873a8-8896-4b10-b248-197455d51aa8");
            public static readonly Guid Reporting_EssBase_EmptySliceData = new Guid("030196bf-eb1d-4bb7-b6e7-1b95ec01071c");
            /// <summary>
            /// Reporting_General has deeper descendants than the other groups.
            /// Reporting_General_DefView is itself followed by three entries, which gives names
            /// three segments after Reporting.
            /// </summary>
            public static readonly Guid Reporting_General = new Guid("cf7fdd38-1853-454f-bbc9-69288cb21751");
            public static readonly Guid Reporting_General_CacheSize = new Guid("1d6ff533-cc00-47cd-b1fe-8ed2df28e1ab");
            public static readonly Guid Reporting_General_ClientCache = new Guid("00307fc0-bc0f-45a1-a404-fa7463b167aa");
            public static readonly Guid Reporting_General_DefaultStyle = new Guid("23807168-fbb1-4c79-a57c-487102cd75b6");
            /// <summary>
            /// Note that Reporting_General_DefView and Reporting_DefView are separate fields with
            /// different literals, even though one name contains the other.
            /// </summary>
            public static readonly Guid Reporting_General_DefView = new Guid("f657605a-c8dc-4be7-873c-5805dc5fb3b4");
            public static readonly Guid Reporting_General_DefView_CalculateROCFormulas = new Guid("bbe0bb3d-4709-427a-bfec-08741d3bcb62");
            public static readonly Guid Reporting_General_DefView_MoveCellCursor = new Guid("369da546-00a5-4659-bbef-a3289bf9bdd3");
            public static readonly Guid Reporting_General_DefView_SetHyperblockElement = new Guid("f13babbb-9de4-49ae-820a-615af8dc23c7");
            public static readonly Guid Reporting_General_DrawSplitterLine = new Guid("50ba5438-89e0-42ad-93b7-303b5739c4e6");
            public static readonly Guid Reporting_General_ListSeparator = new Guid("f86ced29-f53f-4c75-8208-44ee3aabbd8f");
            public static readonly Guid Reporting_General_ReportExportType = new Guid("155d88e3-0392-455f-943e-5d06c7f8e191");
            public static readonly Guid Reporting_General_VersionHistory = new Guid("485da984-3bf3-46f1-9d86-abff2e6a4c43");
            public static readonly Guid Reporting_General_Writeback = new Guid("fd4cf7e9-122e-4572-93c8-ac62fbc3ed49");
            public static readonly Guid Reporting_General_WritebackBehavior = new Guid("346355b7-4b0b-4483-a4ac-2b337bc18fcd");
            public static readonly Guid Reporting_GroupVariable = new Guid("18f2cc96-d3f9-4853-bc6b-7f84b6f16209");
            public static readonly Guid Reporting_LanguageVariable = new Guid("a68ed567-5b59-4b32-95ce-39ece42dd0e9");
            /// <summary>
            /// OlapPane is followed by five Show-prefixed children. Each is an independent
            /// identifier, so reading one parent does not tell a caller anything about the values
            /// of its children.
            /// </summary>
            public static readonly Guid Reporting_OlapPane = new Guid("a2b192fc-7e85-4e15-8514-15e40237d449");
            public static readonly Guid Reporting_OlapPane_ShowBisColumns = new Guid("75c4379d-7e86-4fc2-8c3f-0f6a337e20ac");
            public static readonly Guid Reporting_OlapPane_ShowBisParameters = new Guid("84c13295-7fc3-4b02-af18-3469b7ace00d");
            public static readonly Guid Reporting_OlapPane_ShowCalculations = new Guid("4304f5e0-32d8-4ecc-9b8e-80d2333c6058");
            public static readonly Guid Reporting_OlapPane_ShowLevels = new Guid("906fa431-6703-4d1f-8b5c-141dd21faf71");
            public static readonly Guid Reporting_OlapPane_ShowSets = new Guid("c64ac2fd-a44c-42f5-9156-31d6d37c246e");
            /// <summary>
            /// These two single entries sit between the OlapPane and QuickView groups. Each is a
            /// separate identifier with no children.
            /// </summary>
            public static readonly Guid Reporting_PrintRangesForSingleReport = new Guid("39220e8f-c015-4266-8d44-4522e2061ee6");
            public static readonly Guid Reporting_PublicAdHocReportingRole = new Guid("d70f0a82-a443-499a-b9c9-c673fd7ed249");
            /// <summary>
            /// QuickView repeats the DefView suffixes and adds IgnoreDataFilters, MaxNumListElems
            /// and UseMaxNumListElems. Every one of these has a value of its own.
            /// </summary>
            public static readonly Guid Reporting_QuickView = new Guid("41bbe647-e0f4-46c1-a991-de38e3e75e71");
            public static readonly Guid Reporting_QuickView_ColumnHeader = new Guid("e61d2928-5eca-442c-91dd-9c16c0cef5a9");
            public static readonly Guid Reporting_QuickView_DrawingObjects = new Guid("f032e410-ef55-4591-981b-d61c594ccbb5");
            public static readonly Guid Reporting_QuickView_Formula = new Guid("eb8261ef-7644-49f8-826b-40c165ce1ecd");
            public static readonly Guid Reporting_QuickView_Grid = new Guid("f51f4a5e-2206-4bab-bab1-03ed9035d20b");
            public static readonly Guid Reporting_QuickView_HorzScroll = new Guid("39aca839-db8a-4341-8690-48a0d16387ad");
            public static readonly Guid Reporting_QuickView_IgnoreDataFilters = new Guid("3926f5ef-1c3f-42bf-9870-74b66859340f");
            public static readonly Guid Reporting_QuickView_MaxNumListElems = new Guid("0de95663-913d-4aaf-b465-9dc12fe0b84c");
            public static readonly Guid Reporting_QuickView_Notes = new Guid("40f23c29-b4df-46fe-a689-4e9d47e739ec");
            public static readonly Guid Reporting_QuickView_RowHeader = new Guid("e8cdd732-0880-4a3a-8496-58dc70412ae9");
            public static readonly Guid Reporting_QuickView_UseMaxNumListElems = new Guid("123f9e8b-5731-496c-bd22-fd601ae6836a");
            public static readonly Guid Reporting_QuickView_VertScroll = new Guid("d3c30f4e-1b1f-4324-a66b-756ae6c8c010");
            public static readonly Guid Reporting_QuickView_Zeroes = new Guid("e447fb58-831c-4afa-acf7-96ccc4a3b0e7");
            public static readonly Guid Reporting_RelationalDatabases = new Guid("2ef65e52-0ef1-42d5-9516-02c7484e3908");
            /// <summary>
            /// ReportPane has only one child, SelectionMode.
            /// </summary>
            public static readonly Guid Reporting_ReportPane = new Guid("cf4e92bf-4292-450d-9d9a-528f4fc06b97");
            public static readonly Guid Reporting_ReportPane_SelectionMode = new Guid("73d1188c-bd87-43b1-878c-8776d4c1c56c");
            /// <summary>
            /// ReportView repeats the DefView suffixes and adds ProtectSheet and
            /// ShowHyperblockCalcError, 11 children in all.
            /// </summary>
            public static readonly Guid Reporting_ReportView = new Guid("69e6b0fc-9f3f-42d6-947a-1d081edf8998");
            public static readonly Guid Reporting_ReportView_ColumnHeader = new Guid("0396f8c8-a4f0-41cd-b130-12145400ceb5");
            public static readonly Guid Reporting_ReportView_DrawingObjects = new Guid("91d98bff-e1e4-4cd7-94a5-5fb0a385bb40");
            public static readonly Guid Reporting_ReportView_Formula = new Guid("85f15ec8-ec65-4dec-bb5d-d8b669edbf0c");
            public static readonly Guid Reporting_ReportView_Grid = new Guid("ad9c0e12-a863-4d1e-aba3-83c5ca177d8b");
            public static readonly Guid Reporting_ReportView_HorzScroll = new Guid("c29b1068-6499-4c82-a01c-21408cc68b76");
            public static readonly Guid Reporting_ReportView_Notes = new Guid("2c8babd7-a2b0-4924-bee0-94da185943fc");
            public static readonly Guid Reporting_ReportView_ProtectSheet = new Guid("548a95ee-7e8a-4f49-b2e3-dd3292213345");
            public static readonly Guid Reporting_ReportView_RowHeader = new Guid("9880f3d9-dba4-4b71-903e-d4889e5f5002");
            public static readonly Guid Reporting_ReportView_ShowHyperblockCalcError = new Guid("081d0e9c-28a6-4487-bbfd-286d17fc8713");
            public static readonly Guid Reporting_ReportView_VertScroll = new Guid("f7f581f8-e4c3-4c8e-a5d9-28ad23bf81af");
            public static readonly Guid Reporting_ReportView_Zeroes = new Guid("ed0cb79a-e07e-4e96-b528-87e99e0e1419");
            /// <summary>
            /// These entries stand alone, without suffixed children, between the ReportView and SAP
            /// groups.
            /// </summary>
            public static readonly Guid Reporting_RepresentationOfEmptyCells = new Guid("ce47c4a0-e7d7-416c-a6e7-3783fb987a47");
            public static readonly Guid Reporting_RoleVariable = new Guid("02b59268-94eb-4815-bc82-c63d98a0e93e");
            /// <summary>
            /// The SAP group has four children. RestrictListSize and RestrictListSizeNumber are
            /// separate fields with separate values, so reading one says nothing about the other.
            /// </summary>
            public static readonly Guid Reporting_SAP = new Guid("91c7638d-ddc1-47c1-911b-99329495a311");
            public static readonly Guid Reporting_SAP_EmptySliceData = new Guid("0adfabc1-71d0-4742-8fe7-a594f59ed2ea");
            public static readonly Guid Reporting_SAP_RestrictListSize = new Guid("29e1d92e-cfee-4f43-afd5-9baf34a4bda5");
            public static readonly Guid Reporting_SAP_RestrictListSizeNumber = new Guid("8b490ab7-7e4f-475b-a0f2-19257753f03a");
            public static readonly Guid Reporting_SAP_UseHashElement = new Guid("ab843d67-b376-4ae6-a581-2aa30744e8c2");
            /// <summary>
            /// The Scheduler group includes five Smtp-named entries. As elsewhere in this file,
            /// each field holds only a Guid. None of the server, port, user or password values that
            /// the names mention is stored here.
            /// </summary>
            public static readonly Guid Reporting_Scheduler = new Guid("cf67d565-2ee9-4512-8b77-5d6337f1053a");
            public static readonly Guid Reporting_Scheduler_Protocol = new Guid("7a20af47-c342-4399-b220-78c23ad2f769");
            public static readonly Guid Reporting_Scheduler_ProtocolLevel = new Guid("00a1ab68-ab32-4046-9958-1b9d6827e215");
            public static readonly Guid Reporting_Scheduler_ProtocolLimit = new Guid("f8394917-dff4-4cc4-98cb-fce7f47da3a5");
            public static readonly Guid Reporting_Scheduler_RootFolder = new Guid("f856df9e-fa4d-42b3-aac9-ccb4b7d0039d");
            public static readonly Guid Reporting_Scheduler_RootFolderDisplayName = new Guid("b95d9a02-b37c-4840-bcab-7abea14edaf0");
            public static readonly Guid Reporting_Scheduler_SmtpFrom = new Guid("9c8b7451-b48d-4418-9b8a-215cef77c74e");
            public static readonly Guid Reporting_Scheduler_SmtpPassword = new Guid("eb2b1c33-5155-431c-b8c6-e0c18afe9084");
            public static readonly Guid Reporting_Scheduler_SmtpPort = new Guid("c9ac3367-2fa7-4a53-a2b6-f337617ef581");
            public static readonly Guid Reporting_Scheduler_SmtpServer = new Guid("4106c8a6-c4d4-4b43-9fa6-c9d47e582350");
            public static readonly Guid Reporting_Scheduler_SmtpUser = new Guid("ad01a2ca-e5d0-4c90-a775-5372bfba7f1d");
            public static readonly Guid Reporting_SimulateOldComboboxInitBehavior = new Guid("4377b204-3139-4db8-b1b9-0c1a3422b979");
            /// <summary>
            /// Suppress is followed by CheckIn, CheckOut and UndoCheckOut, each with its own
            /// literal.
            /// </summary>
            public static readonly Guid Reporting_Suppress = new Guid("fd1acdef-70e4-4c7f-b5b6-c3e15d84bc75");
            public static readonly Guid Reporting_Suppress_CheckIn = new Guid("f837a250-7d6d-43b0-8be9-503661541b5b");
            public static readonly Guid Reporting_Suppress_CheckOut = new Guid("67b084b4-9db4-436c-9cae-6979b4b45115");
            public static readonly Guid Reporting_Suppress_UndoCheckOut = new Guid("e8a27c24-565f-4116-b4d5-edf05eb8c7db");
            /// <summary>
            /// These three entries have no children. They sit between the Suppress and WS_PDF
            /// groups.
            /// </summary>
            public static readonly Guid Reporting_SystemUserVariable = new Guid("141225a3-538f-4f50-89ce-7a0bd2ea6c03");
            public static readonly Guid Reporting_UserVariable = new Guid("f6f2ce5c-8c42-4ecb-a5d1-c91496c96fa3");
            public static readonly Guid Reporting_Views_StartupMode = new Guid("d1347489-ea8f-498d-bfc8-113c33fbabce");
            /// <summary>
            /// WS_PDF keeps an underscore inside its segment, so its children have names such as
            /// Reporting_WS_PDF_EmbedFonts. Unlike WSGS and WSVS below, it is not written as one
            /// word.
            /// </summary>
            public static readonly Guid Reporting_WS_PDF = new Guid("99070ee1-fc90-497d-a5a7-76014dc1652f");
            public static readonly Guid Reporting_WS_PDF_EmbedFonts = new Guid("7d66277e-e35d-4af6-a867-721d69f3f4a9");
            public static readonly Guid Reporting_WS_PDF_ImageCompression = new Guid("06936acf-0e91-4774-b7eb-55c52c679839");
            public static readonly Guid Reporting_WS_PDF_MultilingualSupport = new Guid("3ae267f3-68f0-493a-aef2-4fbca657d4b4");
            /// <summary>
            /// WSGS is used as it stands and has ten children. Reporting_WSGS_ImmediateWriteback
            /// and Reporting_Report_ImmediateWriteback, in ReportingReport, share a suffix but are
            /// different fields with different values.
            /// </summary>
            public static readonly Guid Reporting_WSGS = new Guid("1c4110dc-3953-4e5a-a719-735db6376f48");
            public static readonly Guid Reporting_WSGS_AutomaticUpdateSelections = new Guid("56f88549-3c65-4e31-ab7a-684d772237d7");
            public static readonly Guid Reporting_WSGS_DeleteTemporaryFiles = new Guid("e9854807-d191-4236-ab51-ae226a3cf6de");
            public static readonly Guid Reporting_WSGS_EnableMultiTabbedBrowsing = new Guid("74625f48-ef49-4155-ae51-1e2324bb5a81");
            public static readonly Guid Reporting_WSGS_EnablePDFPrint = new Guid("27c337af-f1cc-402e-8727-88c3b819f001");
            public static readonly Guid Reporting_WSGS_ImmediateWriteback = new Guid("e8c208c4-2970-4f87-aff2-b2007d996f2c");
            public static readonly Guid Reporting_WSGS_InterchangeTabEnter = new Guid("b3f99429-b3ff-4238-87de-6679bd2d9eb3");
            public static readonly Guid Reporting_WSGS_PDFPrinterName = new Guid("90eb25fc-899a-460e-b6af-b51bdce4a35d");
            public static readonly Guid Reporting_WSGS_PDFTargetWindow = new Guid("0e61356b-b36a-4406-b8a8-a194ce64d1ce");
            public static readonly Guid Reporting_WSGS_SelfTermination = new Guid("49538c66-6656-4fe3-8285-37899c3e3918");
            public static readonly Guid Reporting_WSGS_UseClientRegionalOptions = new Guid("69972a87-a71f-4d1e-9e2f-526b57646ff7");
            /// <summary>
            /// WSVS is used as it stands and has 20 children, the largest family in this class.
            /// Most of them start with Show.
            /// </summary>
            public static readonly Guid Reporting_WSVS = new Guid("2505b9f9-927e-4412-a97e-40bf9f5cef0b");
            public static readonly Guid Reporting_WSVS_EmptyCellText = new Guid("5d5aa6d1-e46b-4b77-8ef0-f21bbd942cf1");
            public static readonly Guid Reporting_WSVS_EnableDynamicLoad = new Guid("0301afdd-b83a-4daa-a36c-c9e8f0244a84");
            public static readonly Guid Reporting_WSVS_EnableDynamicLV = new Guid("cbb795d3-3149-4f1c-9bc7-ad88606d4f82");
            public static readonly Guid Reporting_WSVS_MinPOVWidth = new Guid("c19942fb-1f8e-403c-9406-6bcb8efdacaf");
            public static readonly Guid Reporting_WSVS_POVHeightInPercent = new Guid("bd06b3f5-c9e0-485e-981d-d06595aee2dc");
            public static readonly Guid Reporting_WSVS_PovsPerRow = new Guid("fbe2a363-44bf-44c2-a01d-6787c6cebc07");
            public static readonly Guid Reporting_WSVS_ShowBackButton = new Guid("c8a8eda4-9004-4dfb-a2f3-e5468819ea81");
            public static readonly Guid Reporting_WSVS_ShowChangeAliasPasswordsButton = new Guid("63a9613b-ebc3-4d0b-a631-859dfa0b9f21");
            public static readonly Guid Reporting_WSVS_ShowChangePasswordButton = new Guid("5d8a0569-d33e-4651-84b5-65be4bb18efc");
            public static readonly Guid Reporting_WSVS_ShowExportToExcelButton = new Guid("50de907a-f266-4a2e-a234-802c684f97b1");
            public static readonly Guid Reporting_WSVS_ShowHelpButton = new Guid("ef00a8df-954e-41a1-aeca-0cc0a8ef909d");
            public static readonly Guid Reporting_WSVS_ShowLogOffButton = new Guid("5ba2082a-3a7b-4f06-aeda-d8d10b180532");
            public static readonly Guid Reporting_WSVS_ShowPDFButton = new Guid("9bc8a5a2-5b82-4fdc-af33-e090cdbeb59c");
            public static readonly Guid Reporting_WSVS_ShowPovs = new Guid("71195d87-0820-4557-9a98-cd9812db0dee");
            public static readonly Guid Reporting_WSVS_ShowPrintFolderWizardButton = new Guid("56c2779c-14ad-4362-b7a0-980afd168db0");
            public static readonly Guid Reporting_WSVS_ShowSchedulingButton = new Guid("c955e234-d3e4-40a2-b07f-f0ac42f57847");
            public static readonly Guid Reporting_WSVS_ShowUpdateSelectionButton = new Guid("49fa599c-fa0a-4b3e-9395-798c7b565e71");
            public static readonly Guid Reporting_WSVS_ShowWriteBackButton = new Guid("8f0d60e4-dcf4-45a3-8fa2-017fb5e32e3a");
            public static readonly Guid Reporting_WSVS_UnderlineWriteableCells = new Guid("3a4921af-c1e2-4ac4-872a-f77f145ae82a");
            public static readonly Guid Reporting_WSVS_UseScrollLayerForPOV = new Guid("4dc92079-e2b0-41ac-94e5-196bf842991b");
            /// <summary>
            /// From here to the end of the class, names drop the underscore after Reporting. A
            /// caller writing Reporting_Views instead of ReportingViews would not compile.
            /// ReportingViews and Reporting_Views_StartupMode are unrelated fields.
            /// </summary>
            public static readonly Guid ReportingANSIConversionCodePage = new Guid("9eb686c5-02e6-43e7-b4c1-553e8ae9ee33");
            public static readonly Guid ReportingCalcManually = new Guid("871a8bd8-fdfe-4ea1-940d-e574c1911ff6");
            public static readonly Guid ReportingSaveListsWithoutAsking = new Guid("12439bec-b0f4-41d6-a080-a882957fc5fd");
            public static readonly Guid ReportingSaveWithoutAsking = new Guid("a8ca2f22-6c53-4cd4-b349-6a53fe8268c1");
            public static readonly Guid ReportingSplasher = new Guid("02ba72de-1d53-44de-89b4-8602782b203b");
            public static readonly Guid ReportingStartReport = new Guid("8d9a38e7-30e7-4203-bc83-126d4783853a");
            public static readonly Guid ReportingTable = new Guid("ce912f41-cb8e-430b-940d-e8618ee831e8");
            public static readonly Guid ReportingUseStartReport = new Guid("697508cf-66d4-4fa7-ae2b-39a4a5896fc5");
            public static readonly Guid ReportingViews = new Guid("158329ba-f403-4d73-b906-3283f169d447");
            /// <summary>
            /// This is the last field in the class. All the Reporting literals are parsed in
            /// declaration order the first time the class is initialized, so a bad literal anywhere
            /// in the list makes the whole class unusable.
            /// </summary>
            public static readonly Guid ReportingZ1S1Mode = new Guid("2097d31c-d3d4-45e5-a378-ed1f591136ea");
            #endregion
        }
        #endregion

        #region ......... ReportingFolder .........
        /// <summary>
        /// Holds the folder-level identifiers: a parent and one child. These are kept apart from
        /// the Reporting class, so they initialize separately from its many fields.
        /// </summary>
        public class ReportingFolder
        {
            #region ..... Init .....
            private ReportingFolder()
            {
            }
            #endregion
            #region ..... Fields ......
            /// <summary>
            /// Reporting_Folder and Reporting_Folder_AllowBatchPrint follow the same naming pattern
            /// as the Reporting class. However, callers reach them through
            /// SettingID.ReportingFolder, not SettingID.Reporting.
            /// </summary>
            public static readonly Guid Reporting_Folder = new Guid("3bf52f83-736d-4574-840d-48f1ebbde910");
            public static readonly Guid Reporting_Folder_AllowBatchPrint = new Guid("6f43c15b-1222-48e8-ab17-5ed7f1c9a025");
            #endregion
        }
        #endregion

        #region ......... ReportingReport .........
        /// <summary>
        /// Holds the report-level identifiers: one parent followed by eight suffixed children.
        /// Several suffixes, such as Writeback and WritebackBehavior, also occur under
        /// Reporting_General, but with different values.
        /// </summary>
        public class ReportingReport
        {
            #region ..... Init .....
            private ReportingReport()
            {
            }
            #endregion
            #region ..... Fields ......
            /// <summary>
            /// Reporting_Report_Writeback and Reporting_General_Writeback both end in Writeback.
            /// Because their literals differ, code that compares against one of them will not match
            /// the other.
            /// </summary>
            public static readonly Guid Reporting_Report = new Guid("20cdfe50-68dc-4187-af1f-73fc158ed9ed");
            public static readonly Guid Reporting_Report_AvailableInWizard = new Guid("00bbca38-a2c4-44d9-9acb-420735dbe619");
            public static readonly Guid Reporting_Report_CalculateActions = new Guid("e539e5ca-2aa5-4af2-8225-9827811ae67c");
            public static readonly Guid Reporting_Report_CalcVisibleRegionOnly = new Guid("337f7d2a-4b94-49a9-8e82-5cddad68cb8a");
            public static readonly Guid Reporting_Report_HideInWS = new Guid("b8683f4c-181f-49fb-9753-982e3c715d5f");
            public static readonly Guid Reporting_Report_ImmediateWriteback = new Guid("8e1fa1ad-b38c-4094-aa35-205345aa6d2f");
            public static readonly Guid Reporting_Report_Recalculation = new Guid("97a718ae-990b-4af8-8091-0b0472daef7f");
            public static readonly Guid Reporting_Report_Writeback = new Guid("1baa1f66-46b3-413a-9b2c-c3866c197041");
            public static readonly Guid Reporting_Report_WritebackBehavior = new Guid("4df692ec-bd73-4e42-a1d0-f0af94e1c125");
            #endregion
        }
        #endregion

        #region ......... Unknown .........
        /// <summary>
        /// Like Global, this class has only a private constructor and declares no fields.
        /// SettingID.Unknown can be referenced as a type but supplies no identifiers.
        /// </summary>
        public class Unknown
        {
            #region ..... Init .....
            private Unknown()
            {
            }
            #endregion
        }
        #endregion
    }
}
