/*
 * Wraps a CustomDataDialog so a caller can set caption, context, hierarchy and which tabs to show,
 * feed input values, show it, and read the entered values back as TypedString results. The calls
 * go in order: set properties and add input values, call ShowDialog, then read ResultValues or
 * ResultValue. One list holds both the inputs and the results: ShowDialog copies it into the
 * dialog, clears it, and refills it only when the user confirms. Formula results are kept as
 * formulas only in the ReportPortal application type; elsewhere they come back as plain values.
 */
using System.Collections.Generic;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.FormulaEditor;

namespace QuaneRa.Designers.Helpers
{
    internal class CustomDataDialogWrapper : System.IDisposable
    {
        private readonly bool _allowFormulasInResult;
        private readonly ApplicationType _applicationType;
        private DisplayedItems _visibleItems;
        private CustomDataDialog _dlg;
        private bool _displayEditor;
        /// <summary>
        /// Holds the input values before ShowDialog and the results after it; a cancelled dialog
        /// leaves it empty.
        /// </summary>
        private readonly List<TypedString> _values = new List<TypedString>();

        public CustomDataDialogWrapper(IApplicationConnection applicationConnection)
        {
            _applicationType = applicationConnection.Parent.ApplicationInfo.Type;
            _dlg = new CustomDataDialog(applicationConnection);
            // Fixed at construction from the connection's application type; it decides how formula
            // and SQL entries are converted in ExtractResultFromCustomDataCollection.
            _allowFormulasInResult = _applicationType == ApplicationType.ReportPortal;
        }

        #region IDisposable dispose implementation
        
        public void Dispose()
        {
            if (_dlg!= null)
            {
                _dlg.Dispose();
                _dlg = null;
            }
        }

        #endregion

        public string Caption
        {
            set { _dlg.Text = value; }
        }

        public IContextObject ContextObject
        {
            set { _dlg.Context = value; }
        }

        public IHierarchyBase Hierarchy
        {
            set { _dlg.Hierarchy = value; }
        }

        public DisplayedItems DisplayedItems
        {
            get { return _visibleItems; }
            set { _visibleItems = value; }
        }

        public IEnumerable<TypedString> ResultValues
        {
            get
            {
                foreach (TypedString value in _values)
                {
                    yield return value;
                }
            }
        }

        public TypedString ResultValue
        {
            get { return (_values == null || _values.Count == 0) ? null : _values[0]; }
        }

        public bool DisplayEditor
        {
            get { return _displayEditor; }
            set { _displayEditor = value; }
        }

        public bool ResultMustBeFormula
        {
            set { _dlg.ResultMustBeVariable = value; }
        }

        public void AddInputValue(TypedString value)
        {
            _values.Add(value);
        }

        public void AddInputValues(IEnumerable<TypedString> values)
        {
            _values.AddRange(values);
        }

        public bool ShowDialog()
        {
            InitializeDialog();            
            InitializeCustomDataCollection();
            // Clearing must follow InitializeCustomDataCollection, which reads the inputs, so the
            // list can then be reused for results.
            _values.Clear();
            if (_dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ExtractResultFromCustomDataCollection();
                return true;
            }
            return false;
        }

        /// <summary>
        /// With no DisplayedItems set, only the else branches apply: the editor opens when
        /// DisplayEditor is true, otherwise the list box. The variables tab needs both the flag and
        /// the ReportPortal type, and the MDX flag always opens the editor.
        /// </summary>
        private void InitializeDialog()
        {
            if (IsSet(DisplayedItems.Elements))
            {
                _dlg.EnabledTabMembers = true;
            }
            if (IsSet(DisplayedItems.Variables) && _applicationType == ApplicationType.ReportPortal)
            {
                _dlg.EnabledTabVariables = true;
            }
            if (IsSet(DisplayedItems.MdxStatements))
            {
                _dlg.EnabledTabMDXFunction = true;
                _dlg.ShowEditor();
            }
            else if (_displayEditor)
            {
                _dlg.ShowEditor();
            }
            else
            {
                _dlg.ShowListBox(false);
            }
        }

        /// <summary>
        /// Formula and SQL entries become formulas with the entry ID as value and its text as
        /// caption when formulas are allowed; in every other case both value and caption take the
        /// entry text.
        /// </summary>
        private void ExtractResultFromCustomDataCollection()
        {
            for (int i = 0; i < _dlg.CustomDataCollection.Count; i++)
            {
                ICustomData data = _dlg.CustomDataCollection[i];
                TypedString value = new TypedString();
                if (data.Type == CustomDataType.Formula || data.Type == CustomDataType.Sql)
                {
                    if (_allowFormulasInResult)
                    {
                        value.Type = ValueType.Formula;
                        value.Value = data.ID;
                        value.Caption = data.Text;
                    }
                    else
                    {
                        value.Type = ValueType.Value;
                        value.Value = data.Text;
                        value.Caption = data.Text;
                    }
                }
                else
                {
                    value.Type = ValueType.Value;
                    value.Value = data.Text;
                    value.Caption = data.Text;
                }
                _values.Add(value);
            }
        }

        /// <summary>
        /// With no input values the dialog's own collection is left as it is. Inputs of formula
        /// type are passed as formulas and every other type as text.
        /// </summary>
        private void InitializeCustomDataCollection()
        {
            if (_values.Count > 0)
            {
                var collection = new CustomDataCollection();
                foreach (TypedString value in _values)
                {
                    CustomDataType type = value.Type == ValueType.Formula ? CustomDataType.Formula : CustomDataType.Text;
                    collection.Add(value.Value, value.Caption, type);
                }
                _dlg.CustomDataCollection = collection;
            }
        }

        /// <summary>
        /// True only when every bit of the argument is present; with Elements | Variables (0x06)
        /// set, IsSet(MdxStatements) gives 0x06 &amp; 0x01 = 0, so false.
        /// </summary>
        private bool IsSet(DisplayedItems displayedItem)
        {
            return ((_visibleItems & displayedItem) == displayedItem);
        }
    }
}
