/*
 * Translates the module's scheduling, book and folder enums in three ways: into display captions
 * read from the Strings resources, into a file extension for an output format, and back and forth
 * between the public enums and the EReporting repository enums. Every translation is a switch over
 * listed members, and any value without a case falls through to a fixed fallback: the literal
 * "<Unknown>" for text, the Unknown member for enum conversions and Guid.Empty for identifiers.
 * The internal RepositoryValue and ReportingValue methods come in pairs, one pair per enum, that
 * map in opposite directions. For their listed cases, the Identification methods choose the same
 * repository member as RepositoryValue and return its Id().
 */
using System;
using AlnoLix.Tree;
using EltaNor.ObjectModel.Resources;
using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Provides a set of static methods for query Reporting specific enums.
    /// </summary>
    public static class EnumExtender
    {
        /// <summary>
        /// A String that represents the current ExecutionStatus object.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Caption(this ExecutionStatus type)
        {
            // Captions come from the Strings resources rather than from the member names, so
            // renaming a member does not change the displayed text; any value without a case, such
            // as a number cast to the enum, reaches the fallback below.
            switch (type)
            {
                case ExecutionStatus.Success:
                    return Strings.ExecutionStatus_Success;
                case ExecutionStatus.Failed:
                    return Strings.ExecutionStatus_Failed;
                case ExecutionStatus.Terminated:
                    return Strings.ExecutionStatus_Terminated;
            }

            // The fallback is a fixed literal rather than a resource, so it reads the same
            // whatever resources are loaded.
            return "<Unknown>";
        }

        /// <summary>
        /// A String that represents the current ScheduleOutputFormat object.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Caption(this ScheduleOutputFormat type)
        {
            // Only the five listed formats have captions; ScheduleOutputFormat.Unknown and any
            // other value return the "<Unknown>" literal.
            switch (type)
            {
                case ScheduleOutputFormat.Html:
                    return Strings.ScheduleOutputFormat_Html;
                case ScheduleOutputFormat.Xml:
                    return Strings.ScheduleOutputFormat_Xml;
                case ScheduleOutputFormat.Pdf:
                    return Strings.ScheduleOutputFormat_Pdf;
                case ScheduleOutputFormat.Excel:
                    return Strings.ScheduleOutputFormat_Excel;
                case ScheduleOutputFormat.ExcelValue:
                    return Strings.ScheduleOutputFormat_ExcelValue;
            }

            return "<Unknown>";
        }

        /// <summary>
        /// Returns an inferred file extension for an export.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string FileExtension(this ScheduleOutputFormat type)
        {
            // The returned extension includes the leading dot, so it can be appended straight to a
            // base name, e.g. "Sales" with Pdf gives "Sales.pdf".
            switch(type)
            {
                case ScheduleOutputFormat.Html:
                    return ".html";
                case ScheduleOutputFormat.Xml:
                    return ".xml";
                case ScheduleOutputFormat.Pdf:
                    return ".pdf";
                // Both Excel variants share ".xls", so the extension alone cannot tell Excel from
                // ExcelValue.
                case ScheduleOutputFormat.Excel:
                case ScheduleOutputFormat.ExcelValue:
                    return ".xls";
            }

            // An unmatched format yields the "<Unknown>" literal rather than an empty string or an
            // exception, so a name built from it would end in that text, e.g. "Sales<Unknown>".
            return "<Unknown>";
        }

        /// <summary>
        /// A String that represents the current NameGenerationMode object.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Caption(this NameGenerationMode type)
        {
            switch (type)
            {
                case NameGenerationMode.None:
                    return Strings.NameGenerationMode_None;
                case NameGenerationMode.Date:
                    return Strings.NameGenerationMode_Date;
                case NameGenerationMode.DateTime:
                    return Strings.NameGenerationMode_DateTime;
                case NameGenerationMode.Time:
                    return Strings.NameGenerationMode_Time;
            }

            return "<Unknown>";
        }

        /// <summary>
        /// A String that represents the current FileDeliveryTarget object.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Caption(this FileDeliveryTarget type)
        {
            switch (type)
            {
                case FileDeliveryTarget.None:
                    return Strings.FileDeliveryTarget_None;
                case FileDeliveryTarget.FileSystem:
                    return Strings.FileDeliveryTarget_FileSystem;
                case FileDeliveryTarget.Ftp:
                    return Strings.FileDeliveryTarget_Ftp;
                case FileDeliveryTarget.Sharepoint:
                    return Strings.FileDeliveryTarget_Sharepoint;
            }

            return "<Unknown>";
        }

        /// <summary>
        /// A String that represents the current BookReportType object.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Caption(this BookReportType type)
        {
            switch (type)
            {
                case BookReportType.Standard:
                    return Strings.BookReportType_Standard;
                case BookReportType.CoverPage:
                    return Strings.BookReportType_CoverPage;
                case BookReportType.CommentaryPage:
                    return Strings.BookReportType_CommentaryPage;
                case BookReportType.BurstingController:
                    return Strings.BookReportType_BurstingControl;
                case BookReportType.TableOfContent:
                    return Strings.BookReportType_TableOfContent;
            }

            return "<Unknown>";
        }

        /// <summary>
        /// Only Export and Print have cases; Export is stored as the repository FileSystem delivery
        /// type.
        /// </summary>
        internal static EReportingScheduleDeliveryType RepositoryValue(this ScheduleType type)
        {
            switch (type)
            {
                case ScheduleType.Export:
                    return EReportingScheduleDeliveryType.FileSystem;
                case ScheduleType.Print:
                    return EReportingScheduleDeliveryType.Print;
                // Unknown and any other ScheduleType become the repository Unknown.
                default:
                    return EReportingScheduleDeliveryType.Unknown;
            }
        }

        /// <summary>
        /// This reverse mapping is not one to one: both FileSystem and Email read back as Export,
        /// so a stored Email value read and written again becomes FileSystem (Email -&gt; Export
        /// -&gt; FileSystem).
        /// </summary>
        internal static ScheduleType ReportingValue(this EReportingScheduleDeliveryType type)
        {
            switch (type)
            {
                case EReportingScheduleDeliveryType.FileSystem:
                case EReportingScheduleDeliveryType.Email:
                    return ScheduleType.Export;
                case EReportingScheduleDeliveryType.Print:
                    return ScheduleType.Print;
                default:
                    return ScheduleType.Unknown;
            }
        }

        /// <summary>
        /// Xml has no case here, so ScheduleOutputFormat.Xml goes through the default branch to the
        /// repository Unknown, while Html, Pdf, Excel and ExcelValue each get their own member.
        /// </summary>
        internal static EReportingScheduleFormatType RepositoryValue(this ScheduleOutputFormat type)
        {
            switch (type)
            {
                case ScheduleOutputFormat.Html:
                    return EReportingScheduleFormatType.Html;
                case ScheduleOutputFormat.Pdf:
                    return EReportingScheduleFormatType.Pdf;
                case ScheduleOutputFormat.Excel:
                    return EReportingScheduleFormatType.Xls;
                case ScheduleOutputFormat.ExcelValue:
                    return EReportingScheduleFormatType.XlsValue;
                default:
                    return EReportingScheduleFormatType.Unknown;
            }
        }

        /// <summary>
        /// Excel and ExcelValue come back from Xls and XlsValue; no case returns Xml, so this
        /// method never yields ScheduleOutputFormat.Xml.
        /// </summary>
        internal static ScheduleOutputFormat ReportingValue(this EReportingScheduleFormatType type)
        {
            switch (type)
            {
                case EReportingScheduleFormatType.Html:
                    return ScheduleOutputFormat.Html;
                case EReportingScheduleFormatType.Pdf:
                    return ScheduleOutputFormat.Pdf;
                case EReportingScheduleFormatType.Xls:
                    return ScheduleOutputFormat.Excel;
                case EReportingScheduleFormatType.XlsValue:
                    return ScheduleOutputFormat.ExcelValue;
                default:
                    return ScheduleOutputFormat.Unknown;
            }
        }

        /// <summary>
        /// The public Internal folder is stored as ScheduleBound; the method below maps it back, so
        /// Standard and Internal both survive a round trip unchanged.
        /// </summary>
        internal static EReportingBookFolderType RepositoryValue(this BookFolderType type)
        {
            switch (type)
            {
                case BookFolderType.Standard:
                    return EReportingBookFolderType.Standard;
                case BookFolderType.Internal:
                    return EReportingBookFolderType.ScheduleBound;
                default:
                    return EReportingBookFolderType.Unknown;
            }
        }

        /// <summary>
        /// Inverse of the method above; ScheduleBound reads back as Internal, and anything else
        /// becomes BookFolderType.Unknown.
        /// </summary>
        internal static BookFolderType ReportingValue(this EReportingBookFolderType type)
        {
            switch (type)
            {
                case EReportingBookFolderType.Standard:
                    return BookFolderType.Standard;
                case EReportingBookFolderType.ScheduleBound:
                    return BookFolderType.Internal;
                default:
                    return BookFolderType.Unknown;
            }
        }

        /// <summary>
        /// Picks the same repository member as RepositoryValue and returns its Id(); a value
        /// without a case gets Guid.Empty instead.
        /// </summary>
        internal static Guid Identification(this BookFolderType type)
        {
            switch (type)
            {
                case BookFolderType.Standard:
                    return EReportingBookFolderType.Standard.Id();
                case BookFolderType.Internal:
                    return EReportingBookFolderType.ScheduleBound.Id();
                default:
                    return Guid.Empty;
            }
        }

        /// <summary>
        /// The five book-report kinds map one to one onto repository members, e.g. TableOfContent
        /// to Toc and BurstingController to BurstControl.
        /// </summary>
        internal static EReportingBookReportType RepositoryValue(this BookReportType type)
        {
            switch (type)
            {
                case BookReportType.Standard:
                    return EReportingBookReportType.Standard;
                case BookReportType.CoverPage:
                    return EReportingBookReportType.Cover;
                case BookReportType.CommentaryPage:
                    return EReportingBookReportType.Commentary;
                case BookReportType.TableOfContent:
                    return EReportingBookReportType.Toc;
                case BookReportType.BurstingController:
                    return EReportingBookReportType.BurstControl;
                default:
                    return EReportingBookReportType.Unknown;
            }
        }

        /// <summary>
        /// Exact inverse of the method above for the five listed members, so any of them returns
        /// unchanged after a round trip.
        /// </summary>
        internal static BookReportType ReportingValue(this EReportingBookReportType type)
        {
            switch (type)
            {
                case EReportingBookReportType.Standard:
                    return BookReportType.Standard;
                case EReportingBookReportType.Cover:
                    return BookReportType.CoverPage;
                case EReportingBookReportType.Commentary:
                    return BookReportType.CommentaryPage;
                case EReportingBookReportType.Toc:
                    return BookReportType.TableOfContent;
                case EReportingBookReportType.BurstControl:
                    return BookReportType.BurstingController;
                default:
                    return BookReportType.Unknown;
            }
        }

        /// <summary>
        /// Mirrors RepositoryValue; BookReports.AddInternal passes this Guid to Add when creating
        /// an entry, so a type without a case passes Guid.Empty there.
        /// </summary>
        internal static Guid Identification(this BookReportType type)
        {
            switch (type)
            {
                case BookReportType.Standard:
                    return EReportingBookReportType.Standard.Id();
                case BookReportType.CoverPage:
                    return EReportingBookReportType.Cover.Id();
                case BookReportType.CommentaryPage:
                    return EReportingBookReportType.Commentary.Id();
                case BookReportType.TableOfContent:
                    return EReportingBookReportType.Toc.Id();
                case BookReportType.BurstingController:
                    return EReportingBookReportType.BurstControl.Id();
                default:
                    return Guid.Empty;
            }
        }

        /// <summary>
        /// Style and Template folders are stored as StyleReportFolder and TemplateFolder; anything
        /// else, including Unknown, becomes the repository Unknown.
        /// </summary>
        internal static EReportingFolderType RepositoryValue(this FolderType type)
        {
            switch (type)
            {
                case FolderType.Standard:
                    return EReportingFolderType.StandardFolder;
                case FolderType.Style:
                    return EReportingFolderType.StyleReportFolder;
                case FolderType.Template:
                    return EReportingFolderType.TemplateFolder;
                default:
                    return EReportingFolderType.Unknown;
            }
        }

        /// <summary>
        /// Inverse of the method above for the three listed folder kinds; other repository values
        /// give FolderType.Unknown.
        /// </summary>
        internal static FolderType ReportingValue(this EReportingFolderType type)
        {
            switch (type)
            {
                case EReportingFolderType.StandardFolder:
                    return FolderType.Standard;
                case EReportingFolderType.StyleReportFolder:
                    return FolderType.Style;
                case EReportingFolderType.TemplateFolder:
                    return FolderType.Template;
                default:
                    return FolderType.Unknown;
            }
        }

        /// <summary>
        /// Unlike the other Identification methods, Unknown has its own case here and returns the
        /// Id() of the repository Unknown member; only values outside the listed cases get
        /// Guid.Empty.
        /// </summary>
        internal static Guid Identification(this FolderType type)
        {
            switch(type)
            {
                case FolderType.Standard:
                    return EReportingFolderType.StandardFolder.Id();
                case FolderType.Style:
                    return EReportingFolderType.StyleReportFolder.Id();
                case FolderType.Template:
                    return EReportingFolderType.TemplateFolder.Id();
                case FolderType.Unknown:
                    return EReportingFolderType.Unknown.Id();
                default:
                    return Guid.Empty;
            }
        }

        /// <summary>
        /// The public Standard report is stored as onVisionReport; the bridaLor qualifier selects
        /// the ReportType declared in that namespace.
        /// </summary>
        internal static EReportingReportType RepositoryValue(this bridaLor.ReportType type)
        {
            switch (type)
            {
                case bridaLor.ReportType.Standard:
                    return EReportingReportType.onVisionReport;
                case bridaLor.ReportType.Link:
                    return EReportingReportType.ReportLink;
                case bridaLor.ReportType.Snapshot:
                    return EReportingReportType.ReportSnapshot;
                case bridaLor.ReportType.Style:
                    return EReportingReportType.StyleReport;
                case bridaLor.ReportType.Template:
                    return EReportingReportType.TemplateReport;
                default:
                    return EReportingReportType.Unknown;
            }
        }

        /// <summary>
        /// Each of the five listed repository members comes back as its own public member, so the
        /// pair round-trips for those values.
        /// </summary>
        internal static bridaLor.ReportType ReportingValue(this EReportingReportType type)
        {
            switch (type)
            {
                case EReportingReportType.onVisionReport:
                    return bridaLor.ReportType.Standard;
                case EReportingReportType.ReportLink:
                    return bridaLor.ReportType.Link;
                case EReportingReportType.ReportSnapshot:
                    return bridaLor.ReportType.Snapshot;
                case EReportingReportType.StyleReport:
                    return bridaLor.ReportType.Style;
                case EReportingReportType.TemplateReport:
                    return bridaLor.ReportType.Template;
                default:
                    return bridaLor.ReportType.Unknown;
            }
        }

        /// <summary>
        /// Uses the same pairing as RepositoryValue and returns the chosen member's Id(); Unknown
        /// and any other value get Guid.Empty.
        /// </summary>
        internal static Guid Identification(this bridaLor.ReportType type)
        {
            switch (type)
            {
                case bridaLor.ReportType.Standard:
                    return EReportingReportType.onVisionReport.Id();
                case bridaLor.ReportType.Link:
                    return EReportingReportType.ReportLink.Id();
                case bridaLor.ReportType.Snapshot:
                    return EReportingReportType.ReportSnapshot.Id();
                case bridaLor.ReportType.Style:
                    return EReportingReportType.StyleReport.Id();
                case bridaLor.ReportType.Template:
                    return EReportingReportType.TemplateReport.Id();
                default:
                    return Guid.Empty;
            }
        }
    }
}
