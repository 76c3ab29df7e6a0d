/*
 * Describes a report filter request: a target folder plus optional criteria, language, locale and
 * theme. Each optional value has a Has* property that callers can test before use. IsValid
 * requires the base checks, a non-blank folder and every criterion to be valid.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.FilterReports {
    public class FilterReportsRequestDefinition : RequestDefinitionBase {
        private string _folderUniqueName;
        private List<Variable> _criteria;
        private string _currentLanguage;
        private string _currentLocale;
        private string _currentTheme;

        public FilterReportsRequestDefinition() {
            Criteria = new List<Variable>();
        }
        #region Overrides of RequestDefinition

        /// <summary>
        /// Fixed name that the base request machinery uses to identify this request type.
        /// </summary>
        public override string UrlParam {
            get { return "MetaDataRequest.FilterReports"; }
        }

        public string FolderUniqueName {
            get { return _folderUniqueName; }
            set { _folderUniqueName = value; }
        }

        /// <summary>
        /// Whitespace counts as missing here: "  " passes IsNullOrEmpty but trims to empty, so the
        /// result is false.
        /// </summary>
        public bool HasFolderUniqueName {
            get { return !string.IsNullOrEmpty(FolderUniqueName) && FolderUniqueName.Trim() != string.Empty; }
        }

        public List<Variable> Criteria {
            get { return _criteria; }
            set { _criteria = value; }
        }

        /// <summary>
        /// A null list and an empty list both count as no criteria.
        /// </summary>
        public bool HasCriteria {
            get { return Criteria != null && Criteria.Count > 0; }
        }

        public string CurrentLanguage {
            get { return _currentLanguage; }
            set { _currentLanguage = value; }
        }

        /// <summary>
        /// Unlike the folder check, a whitespace-only language counts as present. The locale and
        /// theme checks below work the same way.
        /// </summary>
        public bool HasCurrentLanguage {
            get { return !string.IsNullOrEmpty(CurrentLanguage); }
        }

        public string CurrentLocale {
            get { return _currentLocale; }
            set { _currentLocale = value; }
        }

        public bool HasCurrentLocale {
            get { return !string.IsNullOrEmpty(CurrentLocale); }
        }

        public string CurrentTheme {
            get { return _currentTheme; }
            set { _currentTheme = value; }
        }

        public bool HasCurrentTheme {
            get { return !string.IsNullOrEmpty(CurrentTheme); }
        }

        /// <summary>
        /// The loop has no early exit, so IsValid is read on every criterion even after one fails.
        /// With no criteria, valid stays true and adds no constraint.
        /// </summary>
        public override bool IsValid {
            get {
                var valid = true;
                if (HasCriteria) {
                    foreach (var variable in Criteria) {
                        valid &= variable.IsValid;
                    }
                }
                // Example: base valid, folder "Sales", criteria [valid, invalid] gives false.
                return base.IsValid && HasFolderUniqueName && valid;
            }
        }
        #endregion
    }
}
