/*
 * Maps each of the four ModelType values to its localized caption from the metadata string
 * resources.
 */
using System;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Metadata
{
    /// <summary>
    /// Provides additional methods for the <see cref="ModelType"/> enumeration.
    /// </summary>
    public static class ModelTypeExtensions
    {
        public static string Caption(this ModelType modelType)
        {
            switch (modelType)
            {
                case ModelType.Reporting:
                    return Strings_Metadata.ModelType_Reporting;
                case ModelType.Dashboard:
                    return Strings_Metadata.ModelType_Dashboard;
                case ModelType.Modeling:
                    return Strings_Metadata.ModelType_Modeling;
                case ModelType.Application:
                    return Strings_Metadata.ModelType_Application;
                default:
                    // Any other value, such as an undefined integer cast to ModelType, throws
                    // ArgumentOutOfRangeException naming the modelType parameter instead of
                    // returning a fallback caption.
                    throw new ArgumentOutOfRangeException("modelType");
            }
        }
    }
}
