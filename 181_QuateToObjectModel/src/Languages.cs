using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel
{
	#region Project Languages Ex

	/// <summary>
    /// Represents a collection of locales into which a project can be localized.
    /// </summary>
    internal sealed class ProjectLanguagesEx : ProjectLanguages, ILanguages
    {
        private Project parent;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectLanguagesEx"/> class.
        /// </summary>
        /// <param name="_parent">The parent.</param>
        public ProjectLanguagesEx(DataObjectBase _parent)
            : base(_parent, false)
        {
            // With as, a parent that is not a Project leaves this field null instead of throwing.
            parent = _parent as Project;
        }
        #region Public Members
        /// <summary>
        /// Gets the language at the specified position.
        /// </summary>
        /// <value></value>
        /// <param name="index">Position.</param>
        public ILanguage this[int index]
        {
            get { return base[index] as ILanguage; }
        }

        /// <summary>
        /// Gets the language from a specified guid.
        /// </summary>
        /// <value></value>
        /// <param name="guid">Language globally unique identifier.</param>
        public ILanguage this[Guid guid]
        {
            get { return base[guid] as ILanguage; }
        }

        /// <summary>
        /// Gets the language from  a culture string instance.
        /// </summary>
        /// <value></value>
        /// <param name="culture">Language culture string.</param>
        public ILanguage this[string culture]
        {
            get
            {
                // The comparison ignores case, so "en-us" matches "en-US". The scan visits every
                // language, the first match wins, and null is returned when none matches.
                return Dictionary.Values.Cast<ILanguage>().FirstOrDefault(language =>
                {
                    return (String.Compare(language.Culture, culture, true) == 0);
                });
            }
        }

        /// <summary>
        /// Gets the collection permission.
        /// </summary>
        /// <value>The permissions.</value>
        public CollectionPermissionAccess Permission
        {
            get { return DWCoreObjectUpdater.GetChildrenPermissions(parent); }
        }

        /// <summary>
        /// Refresh the languages from the source.
        /// </summary>
        /// <returns><see langword="true" /> if refreshed; otherwise, <see langword="false" />.</returns>
        public bool Refresh()
        {
            // Refreshed fires after the reload. The result is always true.
            base.Refresh(true);

            // notify
            if (Refreshed != null)
                Refreshed(this, System.EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Adds a new language into the collection identified by it cultural attribute.
        /// </summary>
        /// <param name="culture">Language culture.</param>
        ///<returns>A <see cref="ILanguage"/> object that was added to the collection.</returns>
        public ILanguage Add(string culture)
        {
            try
            {
                Root().BeginTransaction(ProjectLanguage.ObjectName());
                // The culture is parsed first, so an unknown name throws
                // (CultureNotFoundException) before any language is created. The catch still rolls
                // back the transaction opened above.
                CultureInfo cultureInfo = new CultureInfo(culture);

                ProjectLanguageEx language = (base.Add() as ProjectLanguageEx);
                // The culture string is kept as the caller typed it, while the names come from
                // CultureInfo. For example, "de-de" is stored as "de-de", with Name "German
                // (Germany)" and Description "Deutsch (Deutschland)".
                language.Culture = culture;
                language.Name = cultureInfo.EnglishName;
                language.Description = cultureInfo.NativeName;
                language.Value = cultureInfo.EnglishName;
                DWCoreObjectUpdater.Update(language);
                // Added is raised only after the commit, so listeners see a language that has been
                // stored.
                Root().CommitTransaction();

                // notify of addition
                if (Added != null)
                    Added(this, new LanguageEventArgs(language));

                // done!
                return language;
            }
            catch (Exception ex)
            {
                Root().RollbackTransaction();
                // Any failure, including a bad culture name, surfaces as CollectionAddException
                // wrapping the original error, so Add never returns null.
                throw new CollectionAddException((parent as IProject).Parent.Parent.Parent, ex, ProjectLanguage.ObjectName());
            }
        }
        /// <summary>
        /// Searches for a language by its LCID.
        /// </summary>
        /// <param name="lcid">The LCID of the localization to search for.</param>
        public ILanguage Find(int lcid)
        {
            // Linear scan that returns the first language with this LCID, or null if there is
            // none.
            return Dictionary.Values.Cast<ILanguage>().FirstOrDefault(language =>
            {
                return (language.LCID == lcid);
            });
        }
        #endregion

        #region IEnumerable<ILanguage> Members
        /// <summary>
        /// Returns a strongly-typed enumerator.
        /// </summary>
        public IEnumerator<ILanguage> GetEnumerator()
        {
            // Unlike the guid and index lookups, the cast throws if a stored value is not an
            // ILanguage.
            return Dictionary.Values.Cast<ILanguage>().GetEnumerator();
        }

        #endregion

        #region IEnumerable Members
        /// <summary>
        /// Returns an enumerator enumerate the languages collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when a new language is added to the collection.
        /// </summary>
        public event EventHandler<LanguageEventArgs> Added;

        /// <summary>
        /// Occurs then the languages collection is refreshed.
        /// </summary>
        public event EventHandler<System.EventArgs> Refreshed;
        #endregion

        #region IRepositoryObjects Members

        int IRepositoryObjects.Count
        {
            get { return base.Count; }
        }

        #endregion
    }
    #endregion

    #region Language Event Args
    /// <summary>Carries information about a language that is being inserted into a collection.</summary>
    public sealed class LanguageEventArgs : AddedEventArgs<ILanguage>
    {
        /// <summary>Creates a new <see cref="LanguageEventArgs"/> instance from an existing language.</summary>
        /// <param name="language">The language.</param>
        public LanguageEventArgs(ILanguage language)
            : base(language)
        {

        }

        // You cannot change the language object.
    }
    #endregion

    #region Properties Factory
    /// <summary>
    /// Properties Factory
    /// </summary>
    public static class PropertiesFactory
    {
        /// <summary>
        /// Creates the properties.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="properties">The properties.</param>
        public static IProperties Create(DataObjectBase parent, AlnoLix.Tree.Properties properties)
        {
            return new Properties(parent, properties);
        }
    }
    #endregion
}
