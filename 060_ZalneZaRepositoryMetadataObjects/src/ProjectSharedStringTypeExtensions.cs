/*
 * Turns project shared string kinds into display captions taken from the Strings_Metadata
 * resources, and finds the model types that use a given kind. The overload for the
 * ProjectSharedStringType wrapper casts its Enum value to EProjectSharedStringType and calls the
 * enum overload, so both give the same caption. Models works in the opposite direction from
 * ModelType.ProjectSharedStringTypes. It scans every ModelType value and keeps those whose list
 * contains the requested kind.
 */
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects {
    
    
    /// <summary>
    /// Extension methods only; the class holds no state, so calls need no order and can be made
    /// from anywhere.
    /// </summary>
    public static class ProjectSharedStringTypeExtensions {
        /// <summary>
        /// Reading stringType.Enum dereferences the argument, so calling this on a null wrapper
        /// throws NullReferenceException before any lookup. If Enum holds a number with no named
        /// EProjectSharedStringType member, the enum overload's default branch throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string Caption(this ZalneZa.Repository.Metadata.Objects.ProjectSharedStringType stringType) {
            return ProjectSharedStringTypeExtensions.Caption(((ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType)(stringType.Enum)));
        }
        
        /// <summary>
        /// Returns a deferred LINQ query, not a list: the scan runs again on each enumeration and
        /// calls ProjectSharedStringTypes once per model type each time. If no model type lists the
        /// kind, the result is empty rather than null.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<ZalneZa.Repository.Common.Metadata.ModelType> Models(this ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType stringType) {
            // Enum.GetValues returns an untyped Array, so Cast is needed to get an
            // IEnumerable<ModelType>. Values come back sorted by their underlying numbers, which
            // sets the order of the result.
            System.Collections.Generic.IEnumerable<ZalneZa.Repository.Common.Metadata.ModelType> allValues = System.Enum.GetValues(typeof(ZalneZa.Repository.Common.Metadata.ModelType)).Cast<ZalneZa.Repository.Common.Metadata.ModelType>();
            // For example, a model type whose ProjectSharedStringTypes list contains CubeName is
            // included when stringType is CubeName. Model types without that entry are filtered
            // out.
            return allValues.Where(modelType => modelType.ProjectSharedStringTypes().Contains(stringType));
        }
        
        /// <summary>
        /// Each named member maps to its own Strings_Metadata resource property. Several resource
        /// names do not simply repeat the member name, so go by the switch rather than guessing a
        /// resource name from the member. Examples are Reportname to StringType_ReportName, POVname
        /// to StringType_PointOfView and ModelName to StringType_ModelingModelName.
        /// </summary>
        public static string Caption(this ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType stringType) {
            switch (stringType) {
                // Unknown still gets a caption, the general-string text, rather than an exception.
                // Only values outside the named members reach the throwing default.
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.Unknown:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_GeneralString;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.Reportname:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_ReportName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.Foldername:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_FolderName;
                // The member is spelled POVname but its resource is StringType_PointOfView.
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.POVname:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_PointOfView;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.VisualFrameworkString:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_VisualFrameworkString;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.BookFolderName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_BookFolderName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.BookName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_BookName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.ScheduleName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_ScheduleName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.ObjectDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_ObjectDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardFolderName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardFolderName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardThemeName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardThemeName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardWidgetName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardWidgetName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.ContentConnectionName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_ContentConnectionName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.ApplicationProcessName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_ApplicationProcessName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.StringHierarchyMember:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_StringHierarchyMember;
                // This resource is StringType_ModelingModelName, not StringType_ModelName.
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.ModelName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_ModelingModelName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.CubeName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_CubeName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DimensionName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DimensionName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DimensionAttributeName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DimensionAttributeName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.HierarchyViewName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_HierarchyViewName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.PropertyListName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_PropertyListName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.PropertyListValue:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_PropertyListValue;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.HierarchyName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_HierarchyName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.HierarchyDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_HierarchyDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DimensionDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DimensionDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DimensionAttributeDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DimensionAttributeDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.CubeDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_CubeDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.ReportDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_ReportDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.FolderDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_FolderDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.BookDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_BookDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.BookFolderDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_BookFolderDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.ScheduleDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_ScheduleDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardFolderDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardFolderDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.ContentConnectionDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_ContentConnectionDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardThemeDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardThemeDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardWidgetDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardWidgetDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.ApplicationProcessDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_ApplicationProcessDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardWidgetTemplateDescription:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardWidgetTemplateDescription;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardWidgetNetworkName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardWidgetNetworkName;
                case ZalneZa.Repository.Metadata.Objects.EProjectSharedStringType.DashboardWidgetTemplateName:
                    return ZalneZa.Repository.Resources.Strings_Metadata.StringType_DashboardWidgetTemplateName;
                // This branch is reached by any value with no case, such as an integer cast into
                // the enum or a member added to EProjectSharedStringType without a matching case
                // here. The exception names "stringType" as the offending parameter.
                default:
                    throw new System.ArgumentOutOfRangeException("stringType");
            }
        }
    }
}
