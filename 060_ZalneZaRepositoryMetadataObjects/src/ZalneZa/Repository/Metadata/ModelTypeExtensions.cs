/*
 * Maps each of four model types to a fixed set of shared string types that may be used with it,
 * and rejects any other model type with an exception. The sets are static and built once, and
 * every one of them contains Unknown and ObjectDescription. The method hands back the stored set
 * itself rather than a copy.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;

// ReSharper disable once CheckNamespace
namespace ZalneZa.Repository.Metadata
{
    public static class ModelTypeExtensions
    {
        /// <summary>
        /// Returns project shared string types which can be use for related model type
        /// </summary>
        public static IEnumerable<EProjectSharedStringType> ProjectSharedStringTypes(this ModelType modelType)
        {
            // Example: ModelType.Dashboard yields the 15-entry DashboardTypes set, while any value
            // other than these four reaches the default branch and throws
            // ArgumentOutOfRangeException naming modelType.
            switch (modelType)
            {
                case ModelType.Reporting:
                    return ReportingTypes;
                case ModelType.Dashboard:
                    return DashboardTypes;
                case ModelType.Modeling:
                    return ModelingTypes;
                case ModelType.Application:
                    return ApplicationTypes;
                default:
                    throw new ArgumentOutOfRangeException("modelType");
            }
        }

        /// <summary>
        /// These fields sit below the method but are static initializers, so they are filled before
        /// the class's static fields are first read and are never null when the switch returns
        /// them. This set has 14 entries: the two shared ones, report, folder, book and schedule
        /// names and descriptions, Foldername, POVname and StringHierarchyMember.
        /// </summary>
        private static readonly HashSet<EProjectSharedStringType> ReportingTypes =
            new HashSet<EProjectSharedStringType>()
            {
                EProjectSharedStringType.Unknown,
                EProjectSharedStringType.ObjectDescription,
                EProjectSharedStringType.Reportname,
                EProjectSharedStringType.Foldername,
                EProjectSharedStringType.POVname,
                EProjectSharedStringType.BookFolderName,
                EProjectSharedStringType.BookName,
                EProjectSharedStringType.ScheduleName,
                EProjectSharedStringType.ReportDescription,
                EProjectSharedStringType.FolderDescription,
                EProjectSharedStringType.BookDescription,
                EProjectSharedStringType.BookFolderDescription,
                EProjectSharedStringType.ScheduleDescription,
                EProjectSharedStringType.StringHierarchyMember
            };

        /// <summary>
        /// Smallest set, with 5 entries: the two shared ones plus VisualFrameworkString and the
        /// application process name and description.
        /// </summary>
        private static readonly HashSet<EProjectSharedStringType> ApplicationTypes =
            new HashSet<EProjectSharedStringType>()
            {
                EProjectSharedStringType.Unknown,
                EProjectSharedStringType.ObjectDescription,
                EProjectSharedStringType.VisualFrameworkString,
                EProjectSharedStringType.ApplicationProcessName,
                EProjectSharedStringType.ApplicationProcessDescription
            };

        /// <summary>
        /// 15 entries covering names and descriptions of dashboard folders, dashboards, themes,
        /// widgets and content connections, widget template names and descriptions, and widget
        /// network names.
        /// </summary>
        private static readonly HashSet<EProjectSharedStringType> DashboardTypes = new HashSet<EProjectSharedStringType>
        {
            EProjectSharedStringType.Unknown,
            EProjectSharedStringType.ObjectDescription,
            EProjectSharedStringType.DashboardFolderName,
            EProjectSharedStringType.DashboardName,
            EProjectSharedStringType.DashboardThemeName,
            EProjectSharedStringType.DashboardWidgetName,
            EProjectSharedStringType.ContentConnectionName,
            EProjectSharedStringType.DashboardDescription,
            EProjectSharedStringType.DashboardFolderDescription,
            EProjectSharedStringType.ContentConnectionDescription,
            EProjectSharedStringType.DashboardThemeDescription,
            EProjectSharedStringType.DashboardWidgetDescription,
            EProjectSharedStringType.DashboardWidgetTemplateDescription,
            EProjectSharedStringType.DashboardWidgetNetworkName,
            EProjectSharedStringType.DashboardWidgetTemplateName
        };

        /// <summary>
        /// 14 entries for model, cube, dimension, dimension attribute, hierarchy and hierarchy view
        /// names or descriptions, plus property list names and values.
        /// </summary>
        private static readonly HashSet<EProjectSharedStringType> ModelingTypes = new HashSet<EProjectSharedStringType>
        {
            EProjectSharedStringType.Unknown,
            EProjectSharedStringType.ObjectDescription,
            EProjectSharedStringType.ModelName,
            EProjectSharedStringType.DimensionName,
            EProjectSharedStringType.DimensionAttributeName,
            EProjectSharedStringType.PropertyListName,
            EProjectSharedStringType.PropertyListValue,
            EProjectSharedStringType.DimensionDescription,
            EProjectSharedStringType.DimensionAttributeDescription,
            EProjectSharedStringType.CubeDescription,
            EProjectSharedStringType.HierarchyViewName,
            EProjectSharedStringType.HierarchyName,
            EProjectSharedStringType.HierarchyDescription,
            EProjectSharedStringType.CubeName
        };
    }
}
