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
            // Each named StringType maps to the tree value of the same name; any value not listed
            // falls back to GENERIC rather than failing, so a new StringType member is stored as
            // GENERIC until a case is added here.
            switch(type)
            {
                case StringType.FolderName:
                    return EProjectSharedStringType.FOLDERNAME;
                case StringType.ReportName:
                    return EProjectSharedStringType.REPORTNAME;
                case StringType.PointOfViewName:
                    return EProjectSharedStringType.POINTOFVIEWNAME;
                case StringType.BookFolderName:
                    return EProjectSharedStringType.BOOKFOLDERNAME;
                case StringType.BookName:
                    return EProjectSharedStringType.BOOKNAME;
                case StringType.ScheduledTaskName:
                    return EProjectSharedStringType.SCHEDULEDTASKNAME;
                case StringType.Description:
                    return EProjectSharedStringType.DESCRIPTION;

                case StringType.Generic:
                    return EProjectSharedStringType.GENERIC;

                // The fallback makes the mapping lossy: ReportingValue on the result gives
                // Generic, not the value passed in.
                default:
                    return EProjectSharedStringType.GENERIC;
            }
        }

        /// <summary>
        /// Returns the SAP StringType corresponding to the given tree value.
        /// </summary>
        /// <param name="type">The project string type</param>
        internal static StringType ReportingValue(this EProjectSharedStringType type)
        {
            // Inverse of RepositoryValue(StringType). Keep both switches in step, or a value
            // written to the repository comes back as a different StringType.
            switch (type)
            {
                case EProjectSharedStringType.FOLDERNAME:
                    return StringType.FolderName;
                case EProjectSharedStringType.REPORTNAME:
                    return StringType.ReportName;
                case EProjectSharedStringType.POINTOFVIEWNAME:
                    return StringType.PointOfViewName;
                case EProjectSharedStringType.BOOKFOLDERNAME:
                    return StringType.BookFolderName;
                case EProjectSharedStringType.BOOKNAME:
                    return StringType.BookName;
                case EProjectSharedStringType.SCHEDULEDTASKNAME:
                    return StringType.ScheduledTaskName;
                case EProjectSharedStringType.DESCRIPTION:
                    return StringType.Description;

                case EProjectSharedStringType.GENERIC:
                    return StringType.Generic;

                // Unlisted tree values become Generic, the same fallback used in the other
                // direction.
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
            // Unlike RepositoryValue, an unlisted StringType yields Guid.Empty here instead of the
            // GENERIC id, so callers that create objects from this id see the difference.
            switch (type)
            {
                case StringType.FolderName:
                    return EProjectSharedStringType.FOLDERNAME.Id();
                case StringType.ReportName:
                    return EProjectSharedStringType.REPORTNAME.Id();
                case StringType.PointOfViewName:
                    return EProjectSharedStringType.POINTOFVIEWNAME.Id();
                case StringType.BookFolderName:
                    return EProjectSharedStringType.BOOKFOLDERNAME.Id();
                case StringType.BookName:
                    return EProjectSharedStringType.BOOKNAME.Id();
                case StringType.ScheduledTaskName:
                    return EProjectSharedStringType.SCHEDULEDTASKNAME.Id();
                case StringType.Description:
                    return EProjectSharedStringType.DESCRIPTION.Id();

                case StringType.Generic:
                    return EProjectSharedStringType.GENERIC.Id();
                // Guid.Empty is returned, not the GENERIC id.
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
            // Media types with no case, Unknown included, map to EProjectMediaType.UNKNOWN.
            switch (type)
            {
                case SharedMediumType.Sound:
                    return EProjectMediaType.SOUND;
                case SharedMediumType.Movie:
                    return EProjectMediaType.MOVIE;
                case SharedMediumType.Icon:
                    return EProjectMediaType.ICON;
                case SharedMediumType.Animation:
                    return EProjectMediaType.ANIMATION;
                case SharedMediumType.Picture:
                    return EProjectMediaType.PICTURE;

                default:
                    return EProjectMediaType.UNKNOWN;
            }
        }

        /// <summary>
        /// Returns the <see cref="SharedMediumType"/> corresponding to the given Tree <see cref="EProjectMediaType"/> value.
        /// </summary>
        /// <param name="type">The string type</param>
        internal static SharedMediumType ReportingValue(this EProjectMediaType type)
        {
            // Inverse of RepositoryValue(SharedMediumType); unlisted values, UNKNOWN included,
            // give SharedMediumType.Unknown.
            switch (type)
            {
                case EProjectMediaType.SOUND:
                    return SharedMediumType.Sound;
                case EProjectMediaType.MOVIE:
                    return SharedMediumType.Movie;
                case EProjectMediaType.ICON:
                    return SharedMediumType.Icon;
                case EProjectMediaType.ANIMATION:
                    return SharedMediumType.Animation;
                case EProjectMediaType.PICTURE:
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
            // Unknown and any unlisted medium type yield Guid.Empty.
            switch (type)
            {
                case SharedMediumType.Sound:
                    return EProjectMediaType.SOUND.Id();
                case SharedMediumType.Movie:
                    return EProjectMediaType.MOVIE.Id();
                case SharedMediumType.Icon:
                    return EProjectMediaType.ICON.Id();
                case SharedMediumType.Animation:
                    return EProjectMediaType.ANIMATION.Id();
                case SharedMediumType.Picture:
                    return EProjectMediaType.PICTURE.Id();

                default:
                    return System.Guid.Empty;
            }
        }
    }
}
