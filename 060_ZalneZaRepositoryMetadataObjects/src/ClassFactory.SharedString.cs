using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Factory class that creates instances of objects in the ZalneZa.Repository.Metadata.Objects namespace.
    /// </summary>
    public class ClassFactorySharedString
    {
        /// <summary>
        /// Protected constructor for morph base classes.
        /// </summary>
        protected internal ClassFactorySharedString()
        {
        }

        /// <summary>
        /// Creates instances of <see cref="ProjectLanguage"/> class.
        /// </summary>
        /// <returns>ProjectLanguage</returns>
        protected internal virtual ProjectLanguage CreateProjectLanguage()
        {
            // Each call returns a new language entry, and overrides may supply a subclass.
            return new ProjectLanguage();
        }
        /// <summary>
        /// Create instances of the ProjectLanguages class.
        /// </summary>
        /// <param name="parent">ProjectLanguages</param>
        /// <returns>ProjectLanguages</returns>
        protected internal virtual ProjectLanguages CreateProjectLanguages(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new ProjectLanguages(parent);
        }
        /// <summary>
        /// Create instances of the ProjectLanguageHistory class.
        /// </summary>
        /// <param name="parent">ProjectLanguageHistory</param>
        /// <returns>ProjectLanguageHistory</returns>
        protected internal virtual ProjectLanguageHistory CreateProjectLanguageHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new ProjectLanguageHistory(parent);
        }
        /// <summary>
        /// Create instances of the ProjectLanguageHistories class.
        /// </summary>
        /// <returns>ProjectLanguageHistories</returns>
        protected internal virtual ProjectLanguageHistories CreateProjectLanguageHistories()
        {
            // A parentless history collection is built on each call.
            return new ProjectLanguageHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="ProjectLanguageSetting"/> class.
        /// </summary>
        /// <returns>ProjectLanguageSetting</returns>
        protected internal virtual ProjectLanguageSetting CreateProjectLanguageSetting()
        {
            // Each call returns a new language-setting entry.
            return new ProjectLanguageSetting();
        }
        /// <summary>
        /// Create instances of the ProjectLanguageSettings class.
        /// </summary>
        /// <param name="parent">ProjectLanguageSettings</param>
        /// <returns>ProjectLanguageSettings</returns>
        protected internal virtual ProjectLanguageSettings CreateProjectLanguageSettings(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new ProjectLanguageSettings(parent);
        }
        /// <summary>
        /// Create instances of the ProjectLanguageSettingHistory class.
        /// </summary>
        /// <param name="parent">ProjectLanguageSettingHistory</param>
        /// <returns>ProjectLanguageSettingHistory</returns>
        protected internal virtual ProjectLanguageSettingHistory CreateProjectLanguageSettingHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new ProjectLanguageSettingHistory(parent);
        }
        /// <summary>
        /// Create instances of the ProjectLanguageSettingHistories class.
        /// </summary>
        /// <returns>ProjectLanguageSettingHistories</returns>
        protected internal virtual ProjectLanguageSettingHistories CreateProjectLanguageSettingHistories()
        {
            // A new history collection is built without a parent.
            return new ProjectLanguageSettingHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="ProjectSharedString"/> class.
        /// </summary>
        /// <returns>ProjectSharedString</returns>
        protected internal virtual ProjectSharedString CreateProjectSharedString(ObjectId idIDProjectSharedStringType)
        {
            // Each call returns a new shared-string entry. Overrides receive the string-type id as
            // an argument and can use it when building a subclass.
            return new ProjectSharedString();
        }
        /// <summary>
        /// Create instances of the ProjectSharedStrings class.
        /// </summary>
        /// <param name="parent">ProjectSharedStrings</param>
        /// <returns>ProjectSharedStrings</returns>
        protected internal virtual ProjectSharedStrings CreateProjectSharedStrings(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new ProjectSharedStrings(parent);
        }
        /// <summary>
        /// Create instances of the ProjectSharedStringHistory class.
        /// </summary>
        /// <param name="parent">ProjectSharedStringHistory</param>
        /// <returns>ProjectSharedStringHistory</returns>
        protected internal virtual ProjectSharedStringHistory CreateProjectSharedStringHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new ProjectSharedStringHistory(parent);
        }
        /// <summary>
        /// Create instances of the ProjectSharedStringHistories class.
        /// </summary>
        /// <returns>ProjectSharedStringHistories</returns>
        protected internal virtual ProjectSharedStringHistories CreateProjectSharedStringHistories()
        {
            // A parentless history collection is built on each call.
            return new ProjectSharedStringHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="ProjectSharedStringType"/> class.
        /// </summary>
        /// <returns>ProjectSharedStringType</returns>
        protected internal virtual ProjectSharedStringType CreateProjectSharedStringType()
        {
            // Shared-string types get only an entry and a collection here. This factory offers no
            // history methods for them.
            return new ProjectSharedStringType();
        }
        /// <summary>
        /// Create instances of the ProjectSharedStringTypes class.
        /// </summary>
        /// <param name="parent">ProjectSharedStringTypes</param>
        /// <returns>ProjectSharedStringTypes</returns>
        protected internal virtual ProjectSharedStringTypes CreateProjectSharedStringTypes(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new ProjectSharedStringTypes(parent);
        }

        /// <summary>
        /// Creates instances of <see cref="ProjectSharedStringValue"/> class.
        /// </summary>
        /// <returns>ProjectSharedStringValue</returns>
        protected internal virtual ProjectSharedStringValue CreateProjectSharedStringValue()
        {
            // Each call returns a new value entry.
            return new ProjectSharedStringValue();
        }
        /// <summary>
        /// Create instances of the ProjectSharedStringValues class.
        /// </summary>
        /// <param name="parent">ProjectSharedStringValues</param>
        /// <returns>ProjectSharedStringValues</returns>
        protected internal virtual ProjectSharedStringValues CreateProjectSharedStringValues(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new ProjectSharedStringValues(parent);
        }
        /// <summary>
        /// Create instances of the ProjectSharedStringValueHistory class.
        /// </summary>
        /// <param name="parent">ProjectSharedStringValueHistory</param>
        /// <returns>ProjectSharedStringValueHistory</returns>
        protected internal virtual ProjectSharedStringValueHistory CreateProjectSharedStringValueHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new ProjectSharedStringValueHistory(parent);
        }
        /// <summary>
        /// Create instances of the ProjectSharedStringValueHistories class.
        /// </summary>
        /// <returns>ProjectSharedStringValueHistories</returns>
        protected internal virtual ProjectSharedStringValueHistories CreateProjectSharedStringValueHistories()
        {
            // A new history collection is built without a parent.
            return new ProjectSharedStringValueHistories();
        }
    }
}
