using System;
using System.ComponentModel;
using System.Web.UI.WebControls.WebParts;

namespace Dorveren.CompanyOn.Core.Impl.Common
{
    /// <summary>
    /// Web part property names, descriptions and categories given by a resource key of the
    /// CompanyOn resource file; the key itself shows when the file has no text for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class LocalizedWebDisplayNameAttribute : WebDisplayNameAttribute
    {
        public LocalizedWebDisplayNameAttribute(string resourceKey) : base(resourceKey)
        {
        }

        public override string DisplayName =>
            Utilities.GetLocalizedStringWithDefault("$Resources:" + DisplayNameValue, Constants.CompanyOnResourceFile, DisplayNameValue);
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class LocalizedWebDescriptionAttribute : WebDescriptionAttribute
    {
        public LocalizedWebDescriptionAttribute(string resourceKey) : base(resourceKey)
        {
        }

        public override string Description =>
            Utilities.GetLocalizedStringWithDefault("$Resources:" + DescriptionValue, Constants.CompanyOnResourceFile, DescriptionValue);
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class LocalizedWebCategoryNameAttribute : CategoryAttribute
    {
        public LocalizedWebCategoryNameAttribute(string resourceKey) : base(resourceKey)
        {
        }

        protected override string GetLocalizedString(string value) =>
            Utilities.GetLocalizedStringWithDefault("$Resources:" + value, Constants.CompanyOnResourceFile, value);
    }
}
