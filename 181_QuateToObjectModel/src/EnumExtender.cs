/*
 * Translates values between two pairs of enumerations: StringType with EProjectSharedStringType,
 * and SharedMediumType with EProjectMediaType. Each pair has a forward mapping (RepositoryValue),
 * a reverse mapping (ReportingValue) and a Guid lookup (Identification). Identification uses the
 * same pairing as RepositoryValue, then calls Id() on the tree value. Values without their own
 * case fall back to a catch-all. For forward and reverse mappings this is the Unknown or Generic
 * member. For Identification it is Guid.Empty. A new enum member therefore needs matching cases in
 * all three methods of its pair, or it silently takes the fallback.
 */
using System;
using AlnoLix.Tree;

namespace QuateTo.ObjectModel
{
    /// <summary>
    /// Extension methods to make Reporting Assist and SAP ObjectModel enumerations and Tree compatible.
    /// </summary>
    public static class EnumExtender
    {
        /// <summary>
        /// Returns the tree <see cref="EProjectSharedStringType"/> corresponding to the given StringType value.
        /// </summary>
        /// <param name="type">The string type</param>
        internal static EProjectSharedStringType RepositoryValue(this StringType type)
        {
            // Seven named StringType values map one to one. Generic and any value outside the
            // listed cases, such as an integer cast to StringType, both become Unknown. The
            // reverse mapping therefore cannot recover which unlisted value was passed.
            switch(type)
            {
                case StringType.FolderName:
                    return EProjectSharedStringType.Foldername;
                case StringType.ReportName:
                    return EProjectSharedStringType.Reportname;
                case StringType.PointOfViewName:
                    return EProjectSharedStringType.POVname;
                case StringType.BookFolderName:
                    return EProjectSharedStringType.BookFolderName;
                case StringType.BookName:
                    return EProjectSharedStringType.BookName;
                case StringType.ScheduledTaskName:
                    return EProjectSharedStringType.ScheduleName;
                case StringType.Description:
                    return EProjectSharedStringType.ObjectDescription;

                // This case returns the same value as the default branch. Removing it would not
                // change the result; it only makes the Generic-to-Unknown pairing explicit.
                case StringType.Generic:
                    return EProjectSharedStringType.Unknown;

                default:
                    return EProjectSharedStringType.Unknown;
            }
        }

        /// <summary>
        /// Returns the SAP StringType corresponding to the given tree value.
        /// </summary>
        /// <param name="type">The project string type</param>
        internal static StringType ReportingValue(this EProjectSharedStringType type)
        {
            // This is the inverse of the mapping above, so the seven named values round-trip
            // unchanged. For example, Reportname becomes ReportName, and RepositoryValue turns
            // that back into Reportname.
            switch (type)
            {
                case EProjectSharedStringType.Foldername:
                    return StringType.FolderName;
                case EProjectSharedStringType.Reportname:
                    return StringType.ReportName;
                case EProjectSharedStringType.POVname:
                    return StringType.PointOfViewName;
                case EProjectSharedStringType.BookFolderName:
                    return StringType.BookFolderName;
                case EProjectSharedStringType.BookName:
                    return StringType.BookName;
                case EProjectSharedStringType.ScheduleName:
                    return StringType.ScheduledTaskName;
                case EProjectSharedStringType.ObjectDescription:
                    return StringType.Description;

                // Unknown becomes Generic, so Generic → Unknown → Generic also round-trips. Any
                // other tree value collapses to Generic as well.
                case EProjectSharedStringType.Unknown:
                    return StringType.Generic;

                default:
                    return StringType.Generic;
            }
        }

        /// <summary>
        /// Returns the correspondent identification of the Reporting Assist string type
        /// <param name="type">The string type</param>
        /// </summary>
        internal static Guid Identification(this StringType type)
        {
            // Each StringType is paired with the same tree value that RepositoryValue would
            // return, and that tree value's Id() is the result. The method therefore yields the
            // same Guid as calling RepositoryValue() and then Id(), for every listed case.
            switch (type)
            {
                case StringType.FolderName:
                    return EProjectSharedStringType.Foldername.Id();
                case StringType.ReportName:
                    return EProjectSharedStringType.Reportname.Id();
                case StringType.PointOfViewName:
                    return EProjectSharedStringType.POVname.Id();
                case StringType.BookFolderName:
                    return EProjectSharedStringType.BookFolderName.Id();
                case StringType.BookName:
                    return EProjectSharedStringType.BookName.Id();
                case StringType.ScheduledTaskName:
                    return EProjectSharedStringType.ScheduleName.Id();
                case StringType.Description:
                    return EProjectSharedStringType.ObjectDescription.Id();

                case StringType.Generic:
                    return EProjectSharedStringType.Unknown.Id();
                // Here the two paths part ways: an unlisted StringType gives Guid.Empty, whereas
                // RepositoryValue maps it to Unknown. Only Generic reaches
                // EProjectSharedStringType.Unknown.Id().
                default:
                    return System.Guid.Empty;
            }
        }

        /// <summary>
        /// Returns the <see cref="EProjectMediaType"/> corresponding to the given <see cref="SharedMediumType"/> value.
        /// </summary>
        /// <param name="type">The string type</param>
        internal static EProjectMediaType RepositoryValue(this SharedMediumType type)
        {
            // Media types with no case, Unknown included, map to EProjectMediaType.Unknown.
            switch (type)
            {
                // Five media types have a direct counterpart; the member names match on both
                // sides.
                case SharedMediumType.Sound:
                    return EProjectMediaType.Sound;
                case SharedMediumType.Movie:
                    return EProjectMediaType.Movie;
                case SharedMediumType.Icon:
                    return EProjectMediaType.Icon;
                case SharedMediumType.Animation:
                    return EProjectMediaType.Animation;
                case SharedMediumType.Picture:
                    return EProjectMediaType.Picture;

                default:
                    return EProjectMediaType.Unknown;
            }
        }

        /// <summary>
        /// Returns the <see cref="SharedMediumType"/> corresponding to the given Tree <see cref="EProjectMediaType"/> value.
        /// </summary>
        /// <param name="type">The string type</param>
        internal static SharedMediumType ReportingValue(this EProjectMediaType type)
        {
            // This is the inverse of the media mapping, so the five named types round-trip. For
            // example, Picture becomes Picture and back again. Every other tree value, Unknown
            // included, becomes SharedMediumType.Unknown.
            switch (type)
            {
                case EProjectMediaType.Sound:
                    return SharedMediumType.Sound;
                case EProjectMediaType.Movie:
                    return SharedMediumType.Movie;
                case EProjectMediaType.Icon:
                    return SharedMediumType.Icon;
                case EProjectMediaType.Animation:
                    return SharedMediumType.Animation;
                case EProjectMediaType.Picture:
                    return SharedMediumType.Picture;

                default:
                    return SharedMediumType.Unknown;
            }
        }

        /// <summary>
        /// Returns the correspondent identification of the <see cref="SharedMediumType"/>medium type.
        /// <param name="type">The string type</param>
        /// </summary>
        internal static Guid Identification(this SharedMediumType type)
        {
            // This uses the same five pairs as RepositoryValue(SharedMediumType), then takes the
            // tree value's Id().
            switch (type)
            {
                case SharedMediumType.Sound:
                    return EProjectMediaType.Sound.Id();
                case SharedMediumType.Movie:
                    return EProjectMediaType.Movie.Id();
                case SharedMediumType.Icon:
                    return EProjectMediaType.Icon.Id();
                case SharedMediumType.Animation:
                    return EProjectMediaType.Animation.Id();
                case SharedMediumType.Picture:
                    return EProjectMediaType.Picture.Id();

                // SharedMediumType.Unknown and any unlisted value give Guid.Empty. Unlike the
                // Generic case in the StringType version, EProjectMediaType.Unknown.Id() is never
                // called here.
                default:
                    return System.Guid.Empty;
            }
        }
    }
}
