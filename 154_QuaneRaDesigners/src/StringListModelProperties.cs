/*
 * Exposes the string list model held by a StringDataManager as properties whose attributes give
 * each one a category, a caption key and an editor type. Setters write straight into the manager's
 * shared model and set the manager's Dirty flag. The hierarchy setter also works out the hierarchy
 * name, either by evaluating a formula or by taking the plain value, and asks the manager to
 * refresh its hierarchy data only when that name is valid on the current connection.
 */
using QuaneRa.Designers.Resources;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;

namespace QuaneRa.Designers
{
    internal class StringListModelProperties
    {
        #region Fields

        private StringListModel _stringListModel;
        private StringDataManager _stringDataManager;

        #endregion Fields


        #region Constructor
        /// <summary>
        /// Both fields stay null through this constructor, because only the public overload fills
        /// them.
        /// </summary>
        private StringListModelProperties() { }

        public StringListModelProperties(StringDataManager someStringDataManager)
        {
            _stringDataManager = someStringDataManager;
            // The model is read once here, so later edits go to the model the manager held at
            // construction time.
            _stringListModel = _stringDataManager.CustomListModel;
        }
        #endregion Constructor


        [PropertyStrings("General", "Hierarchy")]
        [PropertyType(PropertyTypes.StringHierarchiesComboBox)]
        public TypedString StringHierarchy
        {
            get { return _stringListModel.HierarchyUName; }
            set
            {
                // Stays null when the value type is neither Formula nor Value; the stored value
                // still changes and the name check then receives null.
                string hierarchyUName = null;
                if (value.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
                {
                    // A formula is evaluated against the list context so that the validity check
                    // sees a concrete name rather than the formula text.
                    hierarchyUName = _stringDataManager.ApplicationContext.FormulaEvaluator.Calculate(value.Value, 
                        _stringDataManager.ListContext);
                }
                else if (value.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value)
                {
                    hierarchyUName = value.Value;
                }
                // The TypedString itself is stored, not the resolved name, so the getter returns
                // the formula again rather than its result.
                _stringListModel.HierarchyUName = value;
                _stringDataManager.Dirty = true;
                // The refresh only follows a valid name; an invalid one is still saved and still
                // marks the list dirty.
                if (ListPropertiesHelper.IsValidStringHierarchyUniqueName(_stringDataManager.ApplicationConnection,
                    hierarchyUName))
                {
                    _stringDataManager.UpdateHierarchy(ChangedData.Hierarchy);
                }
            }
        }

        [PropertyStrings("List", "Version")]
        [PropertyType(PropertyTypes.NormalString)]
        public string Version
        {
            // There is no setter, so Version can be shown but not edited here.
            get
            {
                return _stringListModel.Version;
            }
        }

        [PropertyType(PropertyTypes.NormalString)]
        [PropertyStrings("List", "Comment")]
        public string Comment
        {
            get { return _stringListModel.Comment; }
            set
            {
                _stringListModel.Comment = value;
                _stringDataManager.Dirty = true;
            }
        }
    }
}
