using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;

using ZalneZa.Common;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

using AuditNS = ZalneZa.Repository.Metadata.Objects.Audit;
using Audit = ZalneZa.Repository.Metadata.Audit;
using Objects = ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Defines the ProjectLanguages collection class
	/// </summary>
	public partial class ProjectLanguages : DataCollectionBase<ProjectLanguage>
	{

		/// <summary>
		/// Finds and returns project language for given culture. 
		/// If project language with given culture does not exist, returns null.
		/// </summary>
		/// <param name="culture">
		/// A <see cref="CultureInfo"/> value representing language culture.
		/// </param>
		/// <returns>
		/// Returns a <see cref="ProjectLanguage"/> object instance representing the language for the given culture, or null if nonexisting.
		/// </returns>
		public ProjectLanguage TryGet(CultureInfo culture)
		{
			ArgumentValidator.IsNotNull("culture", culture);

			// The static Equals is used, so a member with a null CultureInfo simply does not
			// match.
			return this
				.FirstOrDefault(l => Equals(l.CultureInfo, culture));
		}

		/// <summary>
		/// Finds and returns project language for given culture. 
		/// If project language with given culture does not exist, returns null.
		/// </summary>
		/// <param name="culture">
		/// A <see cref="String"/> value representing the language culture name.
		/// </param>
		/// <returns>
		/// Returns a <see cref="ProjectLanguage"/> object instance representing the language for the given culture, or null if nonexisting.
		/// </returns>
		public ProjectLanguage TryGetByCulture(string culture)
		{
			ArgumentValidator.IsNotNull("culture", culture);

			// This is exact, case-sensitive string equality on Culture. It differs from the
			// case-insensitive Name lookup.
			return this
				.FirstOrDefault(language => language.Culture == culture);
		}

		/// <summary>
		/// Gets the sorted enumerable.
		/// </summary>
		/// <value>The sorted.</value>
		public IEnumerable<ProjectLanguage> Sorted
		{
			// Ordered by culture name each time it is enumerated. The collection itself is not
			// reordered.
			get { return this.OrderBy(l => l.Culture); }
		}

		/// <summary>
		/// Adds the specified culture identifier.
		/// </summary>
		/// <param name="culture">The culture name.</param>
		/// <returns>ProjectLanguage.</returns>
		public ProjectLanguage Add(string culture)
		{
			ArgumentValidator.IsNotNullOrEmpty("culture", culture);
			// An unknown culture name is rejected with RepositoryException before anything is
			// added.
			var safeCulture = CultureHelper.SafeFind(culture);
			if(safeCulture == null)
			{
                throw new RepositoryException(GetType(), "Culture '{0}' does not exist.", culture);
			}

			return Add(safeCulture);
		}

		/// <summary>
		/// Adds the specified culture identifier.
		/// </summary>
		/// <param name="culture">The culture identifier.</param>
		/// <returns>ProjectLanguage.</returns>
		public ProjectLanguage Add(CultureInfo culture)
		{
			ArgumentValidator.IsNotNull("culture", culture);

			// Add() throws CollectionIsReadOnlyException on a read-only collection.
			ProjectLanguage projectLanguage = Add();

            // Culture and Value both hold the culture name, for example "en-US".
            projectLanguage.Culture = culture.Name;
            projectLanguage.Description = culture.DisplayName;
            projectLanguage.Name = culture.EnglishName;
            projectLanguage.Value = culture.Name;

            // by default, new language does not have setting in DB, so we add and set parent, culture and values.
            // this is done to reduce the amount of round-trips to DB and to not rely on database defaults
            projectLanguage.ProjectLanguageSetting = ((Project)ParentObject).ProjectLanguageSettings.Add();
            projectLanguage.ProjectLanguageSetting.IDProject = ParentObject.Id;
            projectLanguage.ProjectLanguageSetting.Enabled = true;
            projectLanguage.ProjectLanguageSetting.IsDefault = false;

		    return projectLanguage;
		}

		/// <summary>
		/// Gets the ordered language hierarchy for given language. The first language in the list is the one that you pass in (if exists in the project).
		/// </summary>
		/// <param name="culture">The culture.</param>
		/// <param name="fallbackCulture">The fall back culture.</param>
		/// <returns>List{ProjectLanguage}.</returns>
		public List<ProjectLanguage> GetLanguageFallbackHierarchy(CultureInfo culture, CultureInfo fallbackCulture = null)
        {
            return GetLanguageFallbackHierarchy(culture.Name, fallbackCulture != null ? fallbackCulture.Name : null);
        }

		/// <summary>
		/// Gets the ordered language hierarchy for given language. The first language in the list is the one that you pass in (if exists in the project).
		/// </summary>
		/// <param name="culture">The culture name.</param>
		/// <param name="fallbackCulture">The fallback culture name.</param>
		/// <returns>List{ProjectLanguage}.</returns>
		public List<ProjectLanguage> GetLanguageFallbackHierarchy(string culture, string fallbackCulture = null)
        {
            ArgumentValidator.IsNotNullOrEmpty("culture", culture);
            var project = ParentObject as Project;

            // Only a collection owned by a Project has a default language and language settings.
            if (project == null)
            {
                throw new InvalidOperationException("GetLanguageFallbackHierarchy method executed on non-primary collection.");
            }

            var languages = new List<ProjectLanguage>();

			//Desired language, have to check both...
			var exactLanguage = TryGetByCulture(culture);
			if (exactLanguage != null)
			{
				languages.Add(exactLanguage);
			}

            var desiredLanguage = FindSurrogateProjectLanguage(culture);
			if (desiredLanguage != null)
			{
				languages.Add(desiredLanguage);
			}


			// Default language for project added if it has exactly one default lang
                if (project.HasSingleDefaultLanguage)
                {
                    var defaultLanguage = project.DefaultLanguage;
                    languages.Add(defaultLanguage);
                }

			// Fallback language
			if (fallbackCulture != null)
			{
				var fallbackLanguage = TryGetByCulture(fallbackCulture);
				if (fallbackLanguage != null)
				{
					languages.Add(fallbackLanguage);
				}

				var surrogateFallbackLanguage = FindSurrogateProjectLanguage(fallbackCulture);
				if (surrogateFallbackLanguage != null)
				{
					languages.Add(surrogateFallbackLanguage);
				}
			}

			return languages;
        }

		/// <summary>
		/// Finds the language in the collection that closely matches given validCulture. 
		/// It looks for exact culture match, or closest other language match, going up the culture's language family tree (i.e. en-US language family is en,en-US)
		/// </summary>
		/// <param name="cultureInfo">
		/// The culture.
		/// </param>
		/// <returns>Language object instance that best matches the validCulture, null otherwise.</returns>
		public ProjectLanguage FindClosestLanguage(CultureInfo cultureInfo)
		{
			ArgumentValidator.IsNotNull("cultureInfo", cultureInfo);
			return FindClosestLanguage(cultureInfo.Name);

		}

		/// <summary>
		/// Finds the language in the collection that closely matches given culture. 
		/// It looks for exact culture match, or closest other language match, going up the culture's 
		/// language family tree (i.e. en-US language family is en,en-US)
		/// </summary>
		/// <param name="culture">
		/// The culture.
		/// </param>
		/// <returns>Language object instance that best matches the validCulture, null otherwise</returns>
		public ProjectLanguage FindClosestLanguage(string culture)
		{
			ArgumentValidator.IsNotNullOrEmpty("culture", culture);

			var specificLanguage = TryGetByCulture(culture);

			if(specificLanguage != null)
			{
				return specificLanguage;
			}

			// With no exact match, this falls back to the first hierarchy entry. That may be the
			// project default rather than a relative of the requested culture.
			return GetLanguageFallbackHierarchy(culture).FirstOrDefault();
		}

		/// <summary>
		/// Finds all languages sharing the name part of their culture between themselves (other than the provided language), for example:
		/// en (English language - no country), en-US (English language in USA) and en-GB (English language in Great Britain).
		/// If both "en" and "en-US" languages exist in collection, and "US" is the provided language, the method will return "en" as a result.
		/// </summary>
		/// <param name="language">
		/// The reference/base language
		/// </param>
		/// <returns>
		/// Enumerable of languages sharing same language culture code or null
		/// </returns>
		public IEnumerable<ProjectLanguage> FindLanguageRelatives(ProjectLanguage language)
		{
			ArgumentValidator.IsNotNull("language", language);

			IEnumerable<ProjectLanguage> familyLanguages = FindFamilyLanguages(language.Culture);
			// The language itself is excluded by Id, so only its relatives are returned.
			return familyLanguages.Where(familyLanguage => familyLanguage.Id != language.Id);
		}

		/// <summary>
		/// Finds the family languages.
		/// </summary>
		/// <param name="culture">The culture.</param>
		/// <returns>IEnumerable{ProjectLanguage}.</returns>
		private IEnumerable<ProjectLanguage> FindFamilyLanguages(string culture)
		{
			CultureInfo neutralCultureInfo = GetNeutralCultureInfo(culture);
			foreach (ProjectLanguage projectLanguage in this)
			{
				CultureInfo projectCultureInfo = projectLanguage.CultureInfo;
				// The family is the neutral culture itself plus its direct specific children. For
				// "en-US" this is en, en-US and en-GB.
				if (neutralCultureInfo.Equals(projectCultureInfo) || neutralCultureInfo.Equals(projectCultureInfo.Parent))
				{
					yield return projectLanguage;
				}
			}
		}

		/// <summary>
		/// Returns neutral parent CultureInfo, based on culture, e.g. en from en,en-US
		/// </summary>
		/// <param name="culture">The culture.</param>
		/// <returns>CultureInfo.</returns>
		private CultureInfo GetNeutralCultureInfo(string culture)
		{
			CultureInfo cultureInfo = CultureHelper.SafeFind(culture);
			// A specific culture is reduced to its parent. For "en-US" this gives "en".
			if (!cultureInfo.IsNeutralCulture)
			{
				return cultureInfo.Parent;
			}
			return cultureInfo;
		}

		/// <summary>
		/// Finds the surrogate project language, e.g. finds "en,en-us" for "en" if "en" does not exist.
		/// </summary>
		/// <param name="culture">The culture.</param>
		/// <returns>ProjectLanguage.</returns>
		private ProjectLanguage FindSurrogateProjectLanguage(string culture)
        {
			// Any failure while resolving the culture is swallowed and turned into null. Callers
			// then simply skip the surrogate.
			try
			{
				var cultureInfo = CultureHelper.SafeFind(culture);

				// desired culture is neutral (no parent culture), no need to go further
				if (cultureInfo.IsNeutralCulture)
				{
					return null;
				}

				// desired culture is specific (belongs to a neutral family), take the family and use it as a surrogate for preferred culture, e.g. for "en-US", take "en"
				return TryGetByCulture(cultureInfo.Parent.Name);
			}
			catch (Exception)
			{
				return null; // ignore this for culture-less items, use default value
			}
        }
		
		/// <summary>
		/// Gets the or select.
		/// </summary>
		/// <param name="repository">The repository.</param>
		/// <param name="id">The id.</param>
		/// <param name="checkTypeConsistency">if set to <c>true</c> [check type consistency].</param>
		/// <returns>ProjectLanguage.</returns>
		internal static ProjectLanguage GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without any lookup.
            if (ObjectId.IsNullOrEmpty(id)) return null;
            ProjectLanguage result;
            UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
            // The cache is checked first. The database is queried only on a cache miss.
            if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency)) return result;

            // Creates a detached collection used only to select this single id.
            ProjectLanguages coll = repository.Factory.CreateProjectLanguages(null, true);
            if (coll != null)
            {
                coll.Init(id);
                return coll.GetOnlyOne();
            }
            return null;
        }
	}
}
