/*
 * Keeps a project's default-language flags and shared-string translations consistent. Each public
 * method checks its argument, opens a metadata transaction, and either adds missing translation
 * values for one language or moves the default flag to it. A default change first calls
 * HasCompleteTranslations and throws if any shared string has no value for the language, or if a
 * system string (type other than Unknown) has empty content. EnsureAllTranslations fills exactly
 * these gaps: system strings get placeholder content and general strings get empty content. So
 * calling it first lets a later default change pass the check.
 */
using System;
using System.Linq;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects.Helpers {
    internal class DefaultLanguageManager : IDefaultLanguageManager {
        /// <summary>
        /// The project whose languages, language settings and shared strings every method reads and
        /// changes; it is set once in the constructor.
        /// </summary>
        private Project _project;

        public DefaultLanguageManager(Project project) {
            _project = project;    
        }

        #region IDefaultLanguageManager Members

        /// <inheritdoc/>
        public void ConvertToSingleDefaultLanguage(ProjectLanguage language) {
            ArgumentValidator.IsNotNull("language", language);

            // With a single default already in place, the method changes nothing: neither creator
            // languages nor default flags.
            if (_project.HasSingleDefaultLanguage) {
                return; // nothing to lose, already converted
            }
                        
            using(var transaction = _project.Metadata.BeginTransaction()) {
                // Creator languages are cleared before the default is switched. If
                // ChangeDefaultLanguageInternal throws for missing translations, the Commit below
                // is skipped.
                AlignLanguages();
            
                ChangeDefaultLanguageInternal(language);
                transaction.Commit();
            }
        }
        
        /// <inheritdoc/>
        public void EnsureAllTranslations(ProjectLanguage language) {
            ArgumentValidator.IsNotNull("language", language);

            using(var transaction = _project.Metadata.BeginTransaction()) {
                foreach(var sharedString in _project.ProjectSharedStrings) {
                    // Only system strings are handled here, with non-empty placeholder content;
                    // Unknown-type strings are left to EnsureGeneralTranslations, which gives them
                    // empty content.
                    if (sharedString.ProjectSharedStringTypeEnum != EProjectSharedStringType.Unknown) {
                        EnsureSystemTranslationExists(sharedString, language);
                    }                         
                }

                EnsureGeneralTranslations(language);
                transaction.Commit();
            }
            
        }

        /// <inheritdoc/>
        public void EnsureGeneralTranslations(ProjectLanguage language) {
            ArgumentValidator.IsNotNull("language", language);

            using(var transaction = _project.Metadata.BeginTransaction()) {
                foreach(var sharedString in _project.ProjectSharedStrings) {
                    if (sharedString.ProjectSharedStringTypeEnum == EProjectSharedStringType.Unknown) {
                        EnsureTranslationExists(sharedString, language);
                    }
                }
                
                transaction.Commit();
            }
        }

        /// <inheritdoc/>
        public bool HasCompleteTranslations(ProjectLanguage language) {
            ArgumentValidator.IsNotNull("language", language);
            
            // Example: a general string whose value is empty still counts as complete, a system
            // string with empty content does not, and any string with no value for the language
            // fails at once.
            foreach(var sharedString in _project.ProjectSharedStrings) {
                var translation = sharedString.ProjectSharedStringValues.TryGet(language);
                if (translation == null) {
                    return false;
                }

                // system translations are only complete if the content has been translated
                if (sharedString.ProjectSharedStringTypeEnum != EProjectSharedStringType.Unknown && 
                    string.IsNullOrEmpty(translation.Content)) {
                    return false;
                }
            }

            return true;
        }
        
        /// <inheritdoc/>
        public void ChangeDefaultLanguage(ProjectLanguage language) {
            ArgumentValidator.IsNotNull("language", language);

            // This is the opposite precondition to ConvertToSingleDefaultLanguage: the method acts
            // only when exactly one default exists, and otherwise returns silently.
            if (!_project.HasSingleDefaultLanguage) {
                return; // no translations, nothing to lose, user can change this later
            }

            ChangeDefaultLanguageInternal(language);
        }
        #endregion
        
        #region Private Methods
        private void ChangeDefaultLanguageInternal(ProjectLanguage language) {
            // Several languages can carry the default flag, so all of them are collected to be
            // cleared.
            var currentLanguages = _project.ProjectLanguages.Where(lang => lang.ProjectLanguageSetting.IsDefault).ToList();
            // Nothing is written only if the single current default is already the requested
            // language. With two defaults, one of them the requested language, the flags are still
            // rewritten.
            if (currentLanguages.Count == 1 && currentLanguages.First().Id == language.Id) {
                return; // default language was not changed.
            }

            // The check runs before the transaction opens, so a failure leaves every flag
            // untouched.
            if (!HasCompleteTranslations(language)) {
                throw new InvalidOperationException(Strings_Exceptions.Exp_DefaultLanguageMissingTranslations.RFormat(language.Name));
            }

            using(var transaction = _project.Metadata.BeginTransaction()) {
                
                // Old defaults are cleared before the new one is set. A requested language that
                // was already among them is cleared here and flagged again below, and is also
                // enabled.
                foreach(var lang in currentLanguages) {
                    lang.ProjectLanguageSetting.Checkout(true);
                    lang.ProjectLanguageSetting.IsDefault = false;
                    lang.ProjectLanguageSetting.Checkin(true);
                }
                
                language.ProjectLanguageSetting.Checkout(true);
                language.ProjectLanguageSetting.IsDefault = true;
                language.ProjectLanguageSetting.Enabled = true;
                language.ProjectLanguageSetting.Checkin(true);    
                transaction.Commit();
            }
        }
        
        private ProjectSharedStringValue EnsureTranslationExists(ProjectSharedString sharedString, ProjectLanguage language) {
            // An existing value is returned unchanged, so repeated calls never add a second value
            // for the same language.
            var translation = sharedString.ProjectSharedStringValues.TryGet(language);
            if (translation != null) {
                return translation; // already has translations for this language
            }
            
            translation = sharedString.ProjectSharedStringValues.Add();
            translation.ProjectLanguage = language;
            translation.Content = string.Empty; // avoid exceptions in DB level save
            translation.Checkin(true);

            return translation;
        }

        private void EnsureSystemTranslationExists(ProjectSharedString sharedString, ProjectLanguage language) {
            var translation = EnsureTranslationExists(sharedString, language);
            
            // we need to add 1 char at least. otherwise it would throw a domainaccess exception
            if (string.IsNullOrEmpty(translation.Content)) {
                translation.Checkout(true);
                translation.Content = "#generated";
                translation.Checkin(true);
            }
        }

        private void AlignLanguages() {
            using(var transaction = _project.Metadata.BeginTransaction()) {
                foreach(var sharedString in _project.ProjectSharedStrings) {
                    // Passing null clears the creator language on every shared string of the
                    // project.
                    ChangeStringCreatorLanguage(sharedString, null);
                }
                
                transaction.Commit();
            }
        }

        private void ChangeStringCreatorLanguage(ProjectSharedString sharedString, ProjectLanguage language) {
            // A string that was already checked out stays checked out: it is saved with Update
            // rather than Checkin.
            var isCheckedOut = sharedString.IsCheckedout;
            if (!isCheckedOut) {
                sharedString.Checkout(true);
            }
            sharedString.CreatorLanguage = language;
            if (isCheckedOut) {
                sharedString.Update(true);    
            } else {
                sharedString.Checkin(true);    
            }                        
        }
        
        #endregion
    }
}
