/*
 * Maps the members of many enumerations to fixed Guid identifiers, with one Id extension method
 * per enumeration, each in its own static class. Every method switches on the enum value and
 * builds a Guid from a hyphenated literal for each named case, Unknown included. Any value that
 * has no case label falls to default and yields Guid.Empty. The classes share no state and need no
 * call order, so each type.Id() call stands on its own and gives the same result for the same
 * value.
 */
using System;

namespace AlnoLix.Tree
{
    #region EReportingScriptLanguage
    /// <summary>
    /// Extender for EReportingScriptLanguage. Extends EReportingScriptLanguage by Id.
    /// </summary>
    public static class ExtenderEReportingScriptLanguage
    {
        #region EReportingScriptLanguage.Id
        /// <summary>
        /// Maps a script-language value to its fixed Guid; for example
        /// EReportingScriptLanguage.vbScript.Id() parses and returns the third literal below.
        /// Unknown has its own non-empty Guid, so callers can tell Unknown apart from a value that
        /// has no case, which returns Guid.Empty.
        /// </summary>
        public static Guid Id(this EReportingScriptLanguage type)
        {
            // The switch runs on this copy of the argument, so it behaves exactly as a switch on
            // type would.
            EReportingScriptLanguage valueType = type;
            switch (valueType)
            {
                case EReportingScriptLanguage.Unknown:
                    // new Guid(string) parses the literal on every call and returns a new
                    // value-type Guid, so callers may keep or compare the result freely; editing a
                    // literal changes the Id that every caller receives for that member.
                    return new System.Guid("9DCF56E3-C202-485E-BC7E-0660DCC177E8");
                case EReportingScriptLanguage.jScript:
                    return new System.Guid("10FB7FF8-4BD5-439A-9CBA-267E7193C819");
                case EReportingScriptLanguage.vbScript:
                    return new System.Guid("0F158C30-4164-46AD-B31C-E57601B99A2D");
                // Reached by any value without a case label, such as an integer cast to the enum
                // that matches no named member; a member added to the enum without a matching case
                // also lands here and silently gets Guid.Empty.
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region ESsoPropertyDataType
    /// <summary>
    /// Extender for ESsoPropertyDataType. Extends ESsoPropertyDataType by Id.
    /// </summary>
    public static class ExtenderESsoPropertyDataType
    {
        #region ESsoPropertyDataType.Id
        /// <summary>
        /// Returns the Guid for an SSO property data type: four named cases, each with its own
        /// literal, and Guid.Empty otherwise. ESsoPropertyDataType.String maps to a different Guid
        /// than ESettingDataType.String, so Ids are unique per enumeration and member, not per
        /// member name.
        /// </summary>
        public static Guid Id(this ESsoPropertyDataType type)
        {
            ESsoPropertyDataType valueType = type;
            switch (valueType)
            {
                case ESsoPropertyDataType.Unknown:
                    return new System.Guid("A5143760-7451-4583-A2C2-10870D04D8B6");
                case ESsoPropertyDataType.String:
                    return new System.Guid("15A78006-CA1E-4FB2-8474-2C6731414F7A");
                case ESsoPropertyDataType.Xml:
                    return new System.Guid("6FBAAEED-0E80-48F5-A7BC-2156EFE4F8F4");
                case ESsoPropertyDataType.Binary:
                    return new System.Guid("FBEAC12E-E446-44A9-9B0A-56067BC48A0E");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EReportingType
    /// <summary>
    /// Extender for EReportingType. Extends EReportingType by Id.
    /// </summary>
    public static class ExtenderEReportingType
    {
        #region EReportingType.Id
        /// <summary>
        /// Resolves a reporting type to its Guid; Unknown, ApplicationStudio and OfficePlus each
        /// return a distinct literal, and anything else returns Guid.Empty.
        /// </summary>
        public static Guid Id(this EReportingType type)
        {
            EReportingType valueType = type;
            switch (valueType)
            {
                case EReportingType.Unknown:
                    return new System.Guid("B622A2A7-65D0-443B-8657-6A0274DE9F9E");
                case EReportingType.ApplicationStudio:
                    return new System.Guid("7E7007C8-2513-418B-8B20-11F20CFE3342");
                case EReportingType.OfficePlus:
                    return new System.Guid("F6814440-7EC3-4111-86DF-7ECB5134794A");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region ESettingAuthenticationLevel
    /// <summary>
    /// Extender for ESettingAuthenticationLevel. Extends ESettingAuthenticationLevel by Id.
    /// </summary>
    public static class ExtenderESettingAuthenticationLevel
    {
        #region ESettingAuthenticationLevel.Id
        /// <summary>
        /// Maps the five named authentication levels to Guids. All and User here return different
        /// Guids from the members with the same names in EProjectCacheType, so the enum type must
        /// be known before an Id can be matched back to a member.
        /// </summary>
        public static Guid Id(this ESettingAuthenticationLevel type)
        {
            ESettingAuthenticationLevel valueType = type;
            switch (valueType)
            {
                case ESettingAuthenticationLevel.Unknown:
                    return new System.Guid("1D809C66-8848-4A0F-AE73-DC1C7F83BEB9");
                case ESettingAuthenticationLevel.Independent:
                    return new System.Guid("1D24B9F8-6547-440F-A5CA-BDF66F3C47B5");
                case ESettingAuthenticationLevel.All:
                    return new System.Guid("536178DA-17CF-4DD3-BB58-D22763BBD22F");
                case ESettingAuthenticationLevel.User:
                    return new System.Guid("4A49438B-B68C-424A-80F8-BBBEAFABCF49");
                case ESettingAuthenticationLevel.EveryLevel:
                    return new System.Guid("EE1568D6-53FB-4FEB-B3C6-04951D40D753");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EVisualFrameworkStatusBarItemType
    /// <summary>
    /// Extender for EVisualFrameworkStatusBarItemType. Extends EVisualFrameworkStatusBarItemType by Id.
    /// </summary>
    public static class ExtenderEVisualFrameworkStatusBarItemType
    {
        #region EVisualFrameworkStatusBarItemType.Id
        /// <summary>
        /// Gives each status-bar item kind (Unknown, Date, Time, Text, Progress) its own Guid; a
        /// value outside these five returns Guid.Empty, which no named case produces.
        /// </summary>
        public static Guid Id(this EVisualFrameworkStatusBarItemType type)
        {
            EVisualFrameworkStatusBarItemType valueType = type;
            switch (valueType)
            {
                case EVisualFrameworkStatusBarItemType.Unknown:
                    return new System.Guid("5F7DB564-7228-439A-A5AC-EB2D25AE16C1");
                case EVisualFrameworkStatusBarItemType.Date:
                    return new System.Guid("69E4E0CC-36D3-44FD-9A62-8B22C66FCE7C");
                case EVisualFrameworkStatusBarItemType.Time:
                    return new System.Guid("72182965-0209-47A0-83A3-2478D7B3AF65");
                case EVisualFrameworkStatusBarItemType.Text:
                    return new System.Guid("A588FCC0-0A9A-47D6-A65F-3A5B2C2EB49A");
                case EVisualFrameworkStatusBarItemType.Progress:
                    return new System.Guid("A15B7E8E-1AA5-4AAC-85B6-102DAFD5F109");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EAuthorizationObjectType
    /// <summary>
    /// Extender for EAuthorizationObjectType. Extends EAuthorizationObjectType by Id.
    /// </summary>
    public static class ExtenderEAuthorizationObjectType
    {
        #region EAuthorizationObjectType.Id
        /// <summary>
        /// Maps authorization object kinds to Guids. Manual and custom variants of user and group
        /// each get their own literal, so a caller comparing Ids distinguishes all four as well as
        /// Unknown.
        /// </summary>
        public static Guid Id(this EAuthorizationObjectType type)
        {
            EAuthorizationObjectType valueType = type;
            switch (valueType)
            {
                case EAuthorizationObjectType.Unknown:
                    return new System.Guid("08E39D29-09CC-4638-9E14-E50B066A5399");
                case EAuthorizationObjectType.ManualUser:
                    return new System.Guid("CBDF3849-24F6-4162-A1CF-40820E174BFA");
                case EAuthorizationObjectType.ManualGroup:
                    return new System.Guid("57E2F1AA-9E96-46B4-9E11-C437711F1A98");
                case EAuthorizationObjectType.CustomUser:
                    return new System.Guid("C0248421-1639-405E-A576-314B151BABFD");
                case EAuthorizationObjectType.CustomGroup:
                    return new System.Guid("7DDFB027-6931-4CDF-BF87-AE5602C65B57");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region ESettingDataType
    /// <summary>
    /// Extender for ESettingDataType. Extends ESettingDataType by Id.
    /// </summary>
    public static class ExtenderESettingDataType
    {
        #region ESettingDataType.Id
        /// <summary>
        /// Returns the Guid for a setting data type. For example ESettingDataType.Boolean takes the
        /// fourth case and returns that literal, while a cast value with no case returns
        /// Guid.Empty.
        /// </summary>
        public static Guid Id(this ESettingDataType type)
        {
            ESettingDataType valueType = type;
            switch (valueType)
            {
                case ESettingDataType.Unknown:
                    return new System.Guid("E0F3450D-2050-440A-AB22-839FDA093702");
                case ESettingDataType.String:
                    return new System.Guid("398DEDF5-3EE9-434B-AC46-D5B74B728305");
                case ESettingDataType.Int:
                    return new System.Guid("F5B407A3-1317-4FDA-B15B-1E73041FA787");
                case ESettingDataType.Boolean:
                    return new System.Guid("53DE165E-48C4-4910-82A6-5FF73FAC3DF7");
                case ESettingDataType.Directory:
                    return new System.Guid("401857F1-D54E-4841-A04D-EFAA02305750");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EReportingBookType
    /// <summary>
    /// Extender for EReportingBookType. Extends EReportingBookType by Id.
    /// </summary>
    public static class ExtenderEReportingBookType
    {
        #region EReportingBookType.Id
        /// <summary>
        /// Maps book types to Guids. Standard and ScheduleBound also exist in
        /// EReportingBookFolderType, but there they return different literals, so a book Id and a
        /// book-folder Id never coincide for these members.
        /// </summary>
        public static Guid Id(this EReportingBookType type)
        {
            EReportingBookType valueType = type;
            switch (valueType)
            {
                case EReportingBookType.Unknown:
                    return new System.Guid("81CA7D22-7635-4544-9732-BEFA7CCE7EB4");
                case EReportingBookType.Standard:
                    return new System.Guid("1D4AEBAB-9D73-4AB4-ACD3-3DE25C8EF3E4");
                case EReportingBookType.ScheduleBound:
                    return new System.Guid("054E4B7E-67AA-46BC-8E70-C06398A37499");
                case EReportingBookType.SingleReportBound:
                    return new System.Guid("E7811CAF-5954-4277-BCEA-8E6D87A3471C");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EApplicationAccountProperty
    /// <summary>
    /// Extender for EApplicationAccountProperty. Extends EApplicationAccountProperty by Id.
    /// </summary>
    public static class ExtenderEApplicationAccountProperty
    {
        #region EApplicationAccountProperty.Id
        /// <summary>
        /// Maps the four account categories and Unknown to Guids; each of the five cases returns
        /// its own literal.
        /// </summary>
        public static Guid Id(this EApplicationAccountProperty type)
        {
            EApplicationAccountProperty valueType = type;
            switch (valueType)
            {
                case EApplicationAccountProperty.Unknown:
                    return new System.Guid("39EBD2D7-422F-4E57-9A4B-327AEB5382C9");
                case EApplicationAccountProperty.Assets:
                    return new System.Guid("C0961130-9DA8-4139-BE87-36723FB558E7");
                case EApplicationAccountProperty.Liabilities:
                    return new System.Guid("3C708D10-694B-4DEA-B10D-3952F154CBF9");
                case EApplicationAccountProperty.Expenses:
                    return new System.Guid("B976DF53-0A3A-4578-A927-192BA3E29693");
                case EApplicationAccountProperty.Revenue:
                    return new System.Guid("4E6E8D1D-18EB-48B2-952D-0C366D471945");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EReportingReportType
    /// <summary>
    /// Extender for EReportingReportType. Extends EReportingReportType by Id.
    /// </summary>
    public static class ExtenderEReportingReportType
    {
        #region EReportingReportType.Id
        /// <summary>
        /// Handles the largest set of report kinds in this file, thirteen named cases, each
        /// returning its own parsed Guid. Report kinds with related names (AdHocReport,
        /// onVisionAdHocReport, RelationalAdHocReport, DatalinkAdHocReport) still get separate Ids,
        /// so callers must not group them by Id.
        /// </summary>
        public static Guid Id(this EReportingReportType type)
        {
            EReportingReportType valueType = type;
            switch (valueType)
            {
                case EReportingReportType.Unknown:
                    return new System.Guid("E565E392-8833-4265-8C09-80801AE3513D");
                case EReportingReportType.onVisionReport:
                    return new System.Guid("C737993A-CB9F-4050-97AB-0B3CFA01357E");
                case EReportingReportType.AdHocReport:
                    return new System.Guid("13138E5C-2AC5-4926-8A0C-DB184894F661");
                case EReportingReportType.ReportLink:
                    return new System.Guid("EDCC4CC5-85AE-4411-87EE-A0D1608C32D1");
                case EReportingReportType.onVisionAdHocReport:
                    return new System.Guid("0116BFD1-6C64-41C5-ADA1-58ACF0DF6B33");
                case EReportingReportType.ExcelReport:
                    return new System.Guid("8F938604-6BF4-4478-BB38-C27C6CC4E3D3");
                case EReportingReportType.ExcelReportTemplate:
                    return new System.Guid("95E9C87C-830C-4D91-906B-8394A8BA5F9E");
                case EReportingReportType.TemplateReport:
                    return new System.Guid("60533F12-7E7E-4401-85F8-7AF5C7803B79");
                case EReportingReportType.StyleReport:
                    return new System.Guid("8E02A5AB-79F4-4ADA-94E4-A242D78837A2");
                case EReportingReportType.AleaViewReport:
                    return new System.Guid("59948948-6B83-49D6-92AB-CEEDC6393966");
                case EReportingReportType.RelationalAdHocReport:
                    return new System.Guid("74F9AE71-B553-4FC9-96C8-F50020BF1708");
                case EReportingReportType.ReportSnapshot:
                    return new System.Guid("E6C7C507-40BD-41C1-9C33-07693D19EF67");
                case EReportingReportType.DatalinkAdHocReport:
                    return new System.Guid("7EADE996-B590-47B6-8E6A-CA1503B50A93");
                // A report type added to the enumeration needs a new case above, or its Id is
                // Guid.Empty, the same as for any other unmatched value.
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EProjectCacheType
    /// <summary>
    /// Extender for EProjectCacheType. Extends EProjectCacheType by Id.
    /// </summary>
    public static class ExtenderEProjectCacheType
    {
        #region EProjectCacheType.Id
        /// <summary>
        /// Maps cache scopes to Guids. All, Group, Role and User each return a literal different
        /// from the one used for the same name in other enumerations in this file.
        /// </summary>
        public static Guid Id(this EProjectCacheType type)
        {
            EProjectCacheType valueType = type;
            switch (valueType)
            {
                case EProjectCacheType.Unknown:
                    return new System.Guid("76CEA6D1-F008-4313-A02F-BD2A8C3F03A7");
                case EProjectCacheType.All:
                    return new System.Guid("2222B31F-8906-433D-BC1C-A24739A8962A");
                case EProjectCacheType.Group:
                    return new System.Guid("67C26025-22AF-4B5B-BD49-74C8ACBAF7A1");
                case EProjectCacheType.Role:
                    return new System.Guid("AB15A0D5-0522-436F-A31A-4C1E7F031009");
                case EProjectCacheType.User:
                    return new System.Guid("167C5FA2-8813-479E-BFFA-CE11A1838FFD");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EPermissionType
    /// <summary>
    /// Extender for EPermissionType. Extends EPermissionType by Id.
    /// </summary>
    public static class ExtenderEPermissionType
    {
        #region EPermissionType.Id
        /// <summary>
        /// Returns the Guid of a permission category; ten named cases are handled, from Unknown
        /// through PlanningPermission, and any other value returns Guid.Empty.
        /// </summary>
        public static Guid Id(this EPermissionType type)
        {
            EPermissionType valueType = type;
            switch (valueType)
            {
                case EPermissionType.Unknown:
                    return new System.Guid("F6D539C1-986D-4231-8EA1-8D31CB6F8E8C");
                case EPermissionType.RepositoryPermission:
                    return new System.Guid("C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F");
                case EPermissionType.ReportCatalogPermission:
                    return new System.Guid("D0EBF788-393A-4C4D-997F-99B022538488");
                case EPermissionType.ObjectPermission:
                    return new System.Guid("2B0A30EA-E817-419A-9F18-067F9B658AA0");
                case EPermissionType.ProjectPermission:
                    return new System.Guid("BC499A06-9120-40FF-A14B-30AA5A199554");
                case EPermissionType.ModelPermission:
                    return new System.Guid("C16F1935-5039-416C-9057-C5D4A6ACD0D3");
                case EPermissionType.AleaPermission:
                    return new System.Guid("9B23562E-BE72-4CDF-A97C-D5CD65660D8C");
                case EPermissionType.VisualFrameworkPermission:
                    return new System.Guid("F03C8294-E44A-47E1-9866-4710CDD8E61C");
                case EPermissionType.ApplicationDataPermission:
                    return new System.Guid("F5C5D539-D8E6-42A6-8364-BB9C5DF012BF");
                case EPermissionType.PlanningPermission:
                    return new System.Guid("8566B8CB-1951-4AED-959B-24C531CE7CD0");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EReportingScheduleResultType
    /// <summary>
    /// Extender for EReportingScheduleResultType. Extends EReportingScheduleResultType by Id.
    /// </summary>
    public static class ExtenderEReportingScheduleResultType
    {
        #region EReportingScheduleResultType.Id
        /// <summary>
        /// Maps schedule run outcomes (Unknown, Success, Failed, Terminated) to Guids; the lookup
        /// is a pure switch, so the same outcome always yields an equal Guid.
        /// </summary>
        public static Guid Id(this EReportingScheduleResultType type)
        {
            EReportingScheduleResultType valueType = type;
            switch (valueType)
            {
                case EReportingScheduleResultType.Unknown:
                    return new System.Guid("6F1D531D-0F15-463C-9113-5DD4DDC4B063");
                case EReportingScheduleResultType.Success:
                    return new System.Guid("02B32186-69F2-4BA9-B094-AEB4CFF1B0F0");
                case EReportingScheduleResultType.Failed:
                    return new System.Guid("A88F0E27-7A4A-4F4B-8D39-399287A76095");
                case EReportingScheduleResultType.Terminated:
                    return new System.Guid("474CFC49-1068-4FD3-9F2F-EFD799714EA5");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EProjectSharedStringType
    /// <summary>
    /// Extender for EProjectSharedStringType. Extends EProjectSharedStringType by Id.
    /// </summary>
    public static class ExtenderEProjectSharedStringType
    {
        #region EProjectSharedStringType.Id
        /// <summary>
        /// Maps the nine shared-string kinds to Guids. Each name-like kind (report, folder, POV,
        /// book folder, book, schedule) and ObjectDescription has its own literal, so an Id
        /// identifies the kind of string, not the object it names.
        /// </summary>
        public static Guid Id(this EProjectSharedStringType type)
        {
            EProjectSharedStringType valueType = type;
            switch (valueType)
            {
                case EProjectSharedStringType.Unknown:
                    return new System.Guid("D995FD01-757F-44B4-AD0F-FBA2D973EE55");
                case EProjectSharedStringType.Reportname:
                    return new System.Guid("B751F37B-A4FD-490A-86FA-12FCC48A65BA");
                case EProjectSharedStringType.Foldername:
                    return new System.Guid("CE625EFD-D58B-4ADC-A818-18049343F871");
                case EProjectSharedStringType.POVname:
                    return new System.Guid("F5E8D3EB-6AC9-4600-A651-5AEB61312F5C");
                case EProjectSharedStringType.VisualFrameworkString:
                    return new System.Guid("01B8C6F6-AAF9-45DA-B35C-E369EB25D760");
                case EProjectSharedStringType.BookFolderName:
                    return new System.Guid("EB6E1709-16B9-4799-A84C-6B4B3DE9EAC6");
                case EProjectSharedStringType.BookName:
                    return new System.Guid("7DCE17A1-BD56-43AB-B633-4D14A3B24AFD");
                case EProjectSharedStringType.ScheduleName:
                    return new System.Guid("F18D0336-1FBB-4CFA-A29B-CC405ABA9D13");
                case EProjectSharedStringType.ObjectDescription:
                    return new System.Guid("7BA2856E-C4EB-4CFE-8483-02060888E2B8");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EReportingScheduleDeliveryType
    /// <summary>
    /// Extender for EReportingScheduleDeliveryType. Extends EReportingScheduleDeliveryType by Id.
    /// </summary>
    public static class ExtenderEReportingScheduleDeliveryType
    {
        #region EReportingScheduleDeliveryType.Id
        /// <summary>
        /// Returns the Guid for a schedule delivery channel; Email, Print and FileSystem each get a
        /// separate literal next to Unknown.
        /// </summary>
        public static Guid Id(this EReportingScheduleDeliveryType type)
        {
            EReportingScheduleDeliveryType valueType = type;
            switch (valueType)
            {
                case EReportingScheduleDeliveryType.Unknown:
                    return new System.Guid("DBEC46F2-F823-4895-B9F0-CCB9F37145DE");
                case EReportingScheduleDeliveryType.Email:
                    return new System.Guid("CC8EFA3C-036B-4725-A156-7C9DF49A49E3");
                case EReportingScheduleDeliveryType.Print:
                    return new System.Guid("6B82052A-7FFF-4886-AD00-C8ACCCF2DF26");
                case EReportingScheduleDeliveryType.FileSystem:
                    return new System.Guid("728A82B7-84CA-4223-8184-150DC35BBCE7");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EApplicationBookingType
    /// <summary>
    /// Extender for EApplicationBookingType. Extends EApplicationBookingType by Id.
    /// </summary>
    public static class ExtenderEApplicationBookingType
    {
        #region EApplicationBookingType.Id
        /// <summary>
        /// Maps booking types to Guids across twelve named cases. Combined kinds such as
        /// CompanySegment or TemplateGroup have their own Ids, which are not derived from the Ids
        /// of Company, Segment, Template or Group.
        /// </summary>
        public static Guid Id(this EApplicationBookingType type)
        {
            EApplicationBookingType valueType = type;
            switch (valueType)
            {
                case EApplicationBookingType.Unknown:
                    return new System.Guid("4CE20E46-3B6D-4537-BB7F-9D5031481C7C");
                case EApplicationBookingType.Company:
                    return new System.Guid("5527A20B-5E02-4994-A2ED-16FFBFE96E9B");
                case EApplicationBookingType.Group:
                    return new System.Guid("CBBB0E66-95E4-42D6-B332-1F06758C30EC");
                case EApplicationBookingType.Segment:
                    return new System.Guid("B15F3FD2-6CDB-43AE-84F9-46BB8597B069");
                case EApplicationBookingType.Template:
                    return new System.Guid("A5944812-396D-4825-A696-3549A957CB93");
                case EApplicationBookingType.CompanySegment:
                    return new System.Guid("56FA023B-1B85-4343-BBC5-B561F8BA04A0");
                case EApplicationBookingType.GroupSegment:
                    return new System.Guid("D610F149-CD1F-4DB4-B707-D85BDC5868FF");
                case EApplicationBookingType.CarryForward:
                    return new System.Guid("80B70B1E-A4A8-4598-BED6-57831E672A38");
                case EApplicationBookingType.TemplateGroup:
                    return new System.Guid("F0E95683-7A15-456B-A01F-B8CA2D3163A0");
                case EApplicationBookingType.TemplateCompany:
                    return new System.Guid("9F5E9098-81C8-442F-89DB-67F5B98775D6");
                case EApplicationBookingType.RecurringCompany:
                    return new System.Guid("A15C23E6-2B27-4CCC-A0A7-1F1686F427EC");
                case EApplicationBookingType.RecurringGroup:
                    return new System.Guid("184FF46A-9589-41B1-87FD-838EE050F11C");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EReportingScheduleFormatType
    /// <summary>
    /// Extender for EReportingScheduleFormatType. Extends EReportingScheduleFormatType by Id.
    /// </summary>
    public static class ExtenderEReportingScheduleFormatType
    {
        #region EReportingScheduleFormatType.Id
        /// <summary>
        /// Maps schedule output formats to Guids. Xls and XlsValue are separate cases with separate
        /// literals, so the two Excel variants stay distinct by Id.
        /// </summary>
        public static Guid Id(this EReportingScheduleFormatType type)
        {
            EReportingScheduleFormatType valueType = type;
            switch (valueType)
            {
                case EReportingScheduleFormatType.Unknown:
                    return new System.Guid("43FF07BE-6202-4334-A27F-652A0ADEB675");
                case EReportingScheduleFormatType.Html:
                    return new System.Guid("F99E83AA-8D95-4D50-81AF-8FAAE6642332");
                case EReportingScheduleFormatType.Pdf:
                    return new System.Guid("0E8131C9-F74A-40A3-9AC7-3B5E4624105A");
                case EReportingScheduleFormatType.Xls:
                    return new System.Guid("ADA859BC-BC4B-4B52-B01C-29F3A82955CF");
                case EReportingScheduleFormatType.XlsValue:
                    return new System.Guid("A4CDAB34-895C-451C-AF5D-74D8BF4B3F2A");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EReportingBookFolderType
    /// <summary>
    /// Extender for EReportingBookFolderType. Extends EReportingBookFolderType by Id.
    /// </summary>
    public static class ExtenderEReportingBookFolderType
    {
        #region EReportingBookFolderType.Id
        /// <summary>
        /// Returns the Guid for a book-folder type, with three named cases; Standard and
        /// ScheduleBound do not share the literals used by EReportingBookType.
        /// </summary>
        public static Guid Id(this EReportingBookFolderType type)
        {
            EReportingBookFolderType valueType = type;
            switch (valueType)
            {
                case EReportingBookFolderType.Unknown:
                    return new System.Guid("E6C85F38-EF40-43D4-838D-913E62E21C79");
                case EReportingBookFolderType.Standard:
                    return new System.Guid("659DC4F5-6F7B-4258-BE62-1ABE470FC93B");
                case EReportingBookFolderType.ScheduleBound:
                    return new System.Guid("E15491F5-7BE4-410F-8E18-188230427942");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EModelDimensionType
    /// <summary>
    /// Extender for EModelDimensionType. Extends EModelDimensionType by Id.
    /// </summary>
    public static class ExtenderEModelDimensionType
    {
        #region EModelDimensionType.Id
        /// <summary>
        /// Only Unknown has a case here, so every other member this enumeration may define returns
        /// Guid.Empty from Id.
        /// </summary>
        public static Guid Id(this EModelDimensionType type)
        {
            EModelDimensionType valueType = type;
            switch (valueType)
            {
                case EModelDimensionType.Unknown:
                    return new System.Guid("635DC91F-0272-45E7-846A-61ACD395C177");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }
    #endregion

    #region EVisualFrameworkToolBarItemType
    /// <summary>
    /// Extender for EVisualFrameworkToolBarItemType. Extends EVisualFrameworkToolBarItemType by Id.
    /// </summary>
    public static class ExtenderEVisualFrameworkToolBarItemType
    {
        #region EVisualFrameworkToolBarItemType.Id
        /// <summary>
        /// Maps tool-bar item kinds to Guids; only Unknown and Button have cases, and any other
        /// value returns Guid.Empty.
        /// </summary>
        public static Guid Id(this EVisualFrameworkToolBarItemType type)
        {
            EVisualFrameworkToolBarItemType valueType = type;
            switch (valueType)
            {
                case EVisualFrameworkToolBarItemType.Unknown:
                    return new System.Guid("439B1680-A7A8-4CB6-B973-8247C58665DA");
                case EVisualFrameworkToolBarItemType.Button:
                    return new System.Guid("69A75D3D-45FE-4F59-94DE-59FBE185A7F8");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region EProjectListType
    /// <summary>
    /// Extender for EProjectListType. Extends EProjectListType by Id.
    /// </summary>
    public static class ExtenderEProjectListType
    {
        #region EProjectListType.Id
        /// <summary>
        /// Maps list kinds to Guids, covering nine named cases from Unknown to BISList, each
        /// returning its own literal.
        /// </summary>
        public static Guid Id(this EProjectListType type)
        {
            EProjectListType valueType = type;
            switch (valueType)
            {
                case EProjectListType.Unknown:
                    return new System.Guid("0037AAC9-8827-42F7-ACB5-F021990FFFAA");
                case EProjectListType.onVisionClientList:
                    return new System.Guid("FB69D237-CD01-40BA-9ED0-9494126BA42C");
                case EProjectListType.OLAPList:
                    return new System.Guid("3EA59973-615B-458D-9BE0-4A446E652001");
                case EProjectListType.MDXList:
                    return new System.Guid("CDF73717-9B45-40CB-B555-0810C78F44E6");
                case EProjectListType.SQLList:
                    return new System.Guid("AF8A6724-C323-4F69-8ED0-1C74420C358F");
                case EProjectListType.StringHierarchyList:
                    return new System.Guid("712D0A66-DC65-4BD9-BCBD-600897A3A9FA");
                case EProjectListType.SerductList:
                    return new System.Guid("FA82C92E-6A99-4BA3-8E74-26B944DE7917");
                case EProjectListType.RelationalList:
                    return new System.Guid("D39C466D-C997-434D-A300-B7CC44C2F353");
                case EProjectListType.BISList:
                    return new System.Guid("6DF3F77D-057B-468E-AF1C-1726E9EA7D24");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion

    #region ESettingType
    /// <summary>
    /// Extender for ESettingType. Extends ESettingType by Id.
    /// </summary>
    public static class ExtenderESettingType
    {
        #region ESettingType.Id
        /// <summary>
        /// Maps setting scopes to Guids. The ten named cases include related scopes such as
        /// Reporting, ReportingReport and ReportingFolder, which still get independent Ids, and any
        /// unmatched value returns Guid.Empty.
        /// </summary>
        public static Guid Id(this ESettingType type)
        {
            ESettingType valueType = type;
            switch (valueType)
            {
                case ESettingType.Unknown:
                    return new System.Guid("2B05E958-F3E6-468A-B4E4-9593DD9BD6A0");
                case ESettingType.Global:
                    return new System.Guid("AF15FCF6-973E-44E7-9209-33C4394BD15C");
                case ESettingType.Reporting:
                    return new System.Guid("B66CE67C-7608-4B1F-A636-4A89EBCF4F63");
                case ESettingType.ReportingReport:
                    return new System.Guid("D684BA41-38AF-4115-9FA4-8D8980EA1568");
                case ESettingType.Project:
                    return new System.Guid("7F9D18B0-0D2D-49EB-AF9C-D63E8F322A74");
                case ESettingType.Application:
                    return new System.Guid("348AE9DC-456C-42D7-8484-6A1EAE12ED7D");
                case ESettingType.VisualFramework:
                    return new System.Guid("887FDBAF-3EE4-4A53-9622-19E58CB91D07");
                case ESettingType.GlobalSecurity:
                    return new System.Guid("CCA1B59F-2348-4A85-AF0D-10771BA73A6B");
                case ESettingType.Planning:
                    return new System.Guid("FAB0A682-B2E6-4FCE-BD84-20F13A2BA98B");
                case ESettingType.ReportingFolder:
                    return new System.Guid("759DAC2A-8883-4D23-ABD2-C5DD6F5DB294");
                default:
                    return System.Guid.Empty;
            }
        }
        #endregion
    }

    #endregion
}
