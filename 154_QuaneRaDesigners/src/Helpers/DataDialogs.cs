/*
 * Static helpers that open a CustomDataDialog to edit a single TypedString or TypedEnum value and
 * write the first entry back into the caller's object in place, plus small editing helpers for
 * tree-node columns. The dialogs read hierarchy, context and variable permission from a shared
 * DataManager that must be set beforehand. The TypedString overloads all lead into the one taking
 * DataDialogProperties and allowEmptyResult, which picks tabs, caption and seed entry from the
 * Mdx, Number and Text flags. A dialog result of true means the user confirmed; false means cancel
 * or an empty first entry, and in both cases the value is left unchanged.
 */
using System;
using System.Collections.Generic;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using QuaneRa.Designers.Resources;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Designers.Helpers
{
    #region DescendantMethod

    internal enum DescendantsMethod
    {
        Leaves,
        IncludingParent,
        ExcludingParent
    }

    #endregion

    #region DisplayedItems

    /// <summary>
    /// Bit flags, so a caller can combine several items, such as Elements | Variables = 0x06.
    /// </summary>
    [Flags]
    internal enum DisplayedItems
    {
        MdxStatements = 0x01,
        Elements = 0x02,
        Variables = 0x04
    }

    #endregion

    internal class DataDialogs
    {
        /// <summary>
        /// Input options for the dialog; EditValue is the object that receives the result.
        /// </summary>
        internal class DataDialogProperties
        {
            public bool ShowCalculatedMembers { get; set; }
            
            public bool Number { get; set; }
            
            public bool Mdx { get; set; }
            
            public Executor.ListObjectModel.TypedString EditValue { get; set; }
            
            public bool Text { get; set; }

            /// <summary>
            /// This constructor turns on calculated members, unlike the parameterless one, which
            /// leaves every flag false and EditValue null.
            /// </summary>
            public DataDialogProperties(Executor.ListObjectModel.TypedString someEditValue, bool someMdx, bool someNumber)
            {
                EditValue = someEditValue;
                Mdx = someMdx;
                Number = someNumber;
                ShowCalculatedMembers = true;
            }

            public DataDialogProperties(Executor.ListObjectModel.TypedString someEditValue, bool someMdx, bool someNumber, bool someShowCalculatedMembers)
            {
                EditValue = someEditValue;
                Mdx = someMdx;
                Number = someNumber;
                ShowCalculatedMembers = someShowCalculatedMembers;
            }

            public DataDialogProperties()
            {
            }
        }

        /// <summary>
        /// Shared by all calls; must be assigned through DataManager before any ShowDataDialog
        /// call, since both dialogs read from it.
        /// </summary>
        private static DataManagerBase _dataManager;

        #region Properties

        public static DataManagerBase DataManager
        {
            set { _dataManager = value; }
        }

        #endregion

        /// <summary>
        /// Edits an enum value as a formula only: the seed is added only when the current value is
        /// a formula with a caption. On OK with entries, a non-empty first entry stores its ID as
        /// value and its text as caption. OK with no entries still returns true with editValue
        /// unchanged.
        /// </summary>
        public static bool ShowDataDialog(IApplicationConnection connection, Executor.ListObjectModel.TypedEnum editValue)
        {
            using (CustomDataDialog dlg = new CustomDataDialog(connection))
            {
                dlg.Hierarchy = _dataManager.BaseHierarchy;
                dlg.Context = _dataManager.ListContext;
                dlg.ResultMustBeVariable = true;
                if (_dataManager.AllowVariables)
                {
                    dlg.EnabledTabVariables = true;
                }
                dlg.ShowEditor();
                dlg.Text = Strings.CAPTION_CUSTOMDLG_FORMULA;
                if (editValue != null && editValue.Caption != null &&
                    editValue.Type == ValueType.Formula)
                {
                    var collection = new CustomDataCollection();
                    collection.Add(editValue.StringValue, editValue.Caption, CustomDataType.Formula);
                    dlg.CustomDataCollection = collection;
                }

                if (dlg.ShowDialog(connection.Parent.MainWindow) == System.Windows.Forms.DialogResult.OK)
                {
                    if (dlg.CustomDataCollection.Count > 0)
                    {
                        ICustomData data = dlg.CustomDataCollection[0];
                        if (data.IsEmpty)
                            return false;
                        editValue.Type = ValueType.Formula;
                        editValue.StringValue = data.ID;
                        editValue.Caption = data.Text;
                    }
                    return true;
                }
            }
            return false;
        }

        public static bool ShowDataDialog(IApplicationConnection connection, Executor.ListObjectModel.TypedString editValue, bool mdx, bool number, bool text)
        {

            // Built with the parameterless constructor, so ShowCalculatedMembers stays false on
            // this path.
            DataDialogProperties properties = new DataDialogProperties();
            properties.EditValue = editValue;
            properties.Mdx = mdx;
            properties.Number = number;
            properties.Text = text;
            return ShowDataDialog(connection, properties);
        }

        public static bool ShowDataDialog(IApplicationConnection connection, Executor.ListObjectModel.TypedString editValue, bool mdx, bool number)
        {
            return ShowDataDialog(connection, editValue, mdx, number, false);
        }

        public static bool ShowDataDialog(IApplicationConnection connection, DataDialogProperties properties)
        {
            return ShowDataDialog(connection, properties, true);
        }

        /// <summary>
        /// When allowEmptyResult is false, a validation handler rejects entries with empty text
        /// before the dialog can close with OK.
        /// </summary>
        public static bool ShowDataDialog(IApplicationConnection connection, DataDialogProperties properties, bool allowEmptyResult)
        {
            using (CustomDataDialog dlg = new CustomDataDialog(connection))
            {
                dlg.ShowCalculatedMembers = properties.ShowCalculatedMembers;
                dlg.Hierarchy = _dataManager.BaseHierarchy;
                dlg.Context = _dataManager.ListContext;

                if (_dataManager.AllowVariables)
                {
                    dlg.EnabledTabVariables = true;
                }

                dlg.EnabledTabMembers = properties.Mdx;
                dlg.EnabledTabMDXFunction = properties.Mdx;
                // Only a value with none of the Mdx, Number and Text flags set has to be a
                // variable.
                dlg.ResultMustBeVariable = !properties.Mdx && !properties.Number && !properties.Text;

                if (!allowEmptyResult)
                {
                    dlg.OnValidateCustomData += OnNonEmptyValueValidate;
                }

                dlg.ShowEditor();

                if (properties.Mdx)
                {
                    dlg.Text = Strings.CAPTION_CUSTOMDLG_MDX;
                }
                else
                {
                    dlg.Text = Strings.CAPTION_CUSTOMDLG_FORMULA;
                }

                if (properties.EditValue != null && properties.EditValue.Caption != null)
                {
                    if (properties.Mdx || properties.Number || properties.Text || properties.EditValue.Type == ValueType.Formula)
                    {
                        var collection = new CustomDataCollection();
                        // Mdx seeds an MDX entry and otherwise a formula; Number then overrides
                        // it, so a number that is a plain value is seeded as text and any other as
                        // a formula.
                        CustomDataType type = properties.Mdx ? CustomDataType.MDX : CustomDataType.Formula;
                        if (properties.Number)
                        {
                            type = properties.EditValue.Type == ValueType.Value ? CustomDataType.Text : CustomDataType.Formula;
                        }
                        collection.Add(properties.EditValue.Value, properties.EditValue.Caption, type);
                        dlg.CustomDataCollection = collection;
                    }
                }
                if (dlg.ShowDialog(connection.Parent.MainWindow) == System.Windows.Forms.DialogResult.OK)
                {
                    if (dlg.CustomDataCollection.Count > 0)
                    {
                        ICustomData data = dlg.CustomDataCollection[0];
                        if (data.IsEmpty)
                            return false;
                        // A formula result is kept as a formula only in ReportPortal; otherwise
                        // even a formula entry is stored as its text.
                        if (data.Type == CustomDataType.Formula && connection.Parent.ApplicationInfo.Type == ApplicationType.ReportPortal)
                        {
                            properties.EditValue.Type = ValueType.Formula;
                            properties.EditValue.Value = data.ID;
                            properties.EditValue.Caption = data.Text;
                        }
                        else
                        {
                            properties.EditValue.Type = ValueType.Value;
                            if (properties.Number)
                            {
                                string tmp = data.Text;
                                // For numbers, a non-empty converted value is stored with a
                                // localized caption built from it; a null or empty conversion
                                // keeps the raw text for both.
                                string value = LocalizedValues.MakePersistentDouble(tmp);
                                if (!String.IsNullOrEmpty(value))
                                {
                                    properties.EditValue.Value = value;
                                    properties.EditValue.Caption = LocalizedValues.MakeLocalizedDouble(value);
                                }
                                else
                                {
                                    properties.EditValue.Value = data.Text;
                                    properties.EditValue.Caption = data.Text;
                                }
                            }
                            else
                            {
                                properties.EditValue.Value = data.Text;
                                properties.EditValue.Caption = data.Text;
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Marks the whole collection invalid if any entry's text is null or empty; the loop goes
        /// on but sets the same message each time.
        /// </summary>
        private static void OnNonEmptyValueValidate(object sender, CustomDataValidationEventArgs e)
        {
            for (int i = 0; i < e.CustomDataCollection.Count; i++)
            {
                ICustomData item = e.CustomDataCollection[i];
                if (String.IsNullOrEmpty(item.Text))
                {
                    e.ErrorMessage = Strings.ErrorValueIsEmpty;
                    e.Valid = false;
                }
            }
        }

        /// <summary>
        /// A non-empty combo choice is copied as a plain value. Otherwise the formula dialog opens
        /// and the node is updated from editValue whatever the dialog returned: a plain value
        /// becomes a combo item with empty text, anything else shows its caption.
        /// </summary>
        public static void EditEnum(IApplicationConnection connection, ITreeNodeExt2 node, int column, Executor.ListObjectModel.TypedEnum editValue)
        {
            ComboItemEnum comboValue = (ComboItemEnum)node.GetComboSelectedItem(column);
            if (!comboValue.IsEmpty)
            {
                editValue.Type = ValueType.Value;
                editValue.Caption = comboValue.Text;
                editValue.Value = comboValue.UserValue;
            }
            else
            {
                ShowDataDialog(connection, editValue);
                if (editValue.Type == ValueType.Value)
                {
                    node.SetComboSelectedItem(column, new ComboItemEnum(string.Empty, editValue.Value));
                }
                else
                {
                    node.SetColumnText(column, editValue.Caption);
                }
            }
        }

        /// <summary>
        /// For numbers the stored value is the persistent form while the caption keeps the text as
        /// typed.
        /// </summary>
        public static void EditString(ITreeNodeExt2 node, int column, Executor.ListObjectModel.TypedString editValue, bool isNumber)
        {
            string newValue = node.GetColumnText(column);
            editValue.Type = ValueType.Value;
            editValue.Value = isNumber ? LocalizedValues.MakePersistentDouble(newValue) : newValue;
            editValue.Caption = newValue;
        }

        /// <summary>
        /// Walks the combo items from index 0 and takes the first whose text is not the
        /// edit-formula caption; with items [edit-formula, "A"] the default becomes "A".
        /// </summary>
        public static Executor.ListObjectModel.TypedEnum CreateDefaultValue(ITreeNodeExt2 node, int column, Executor.ListObjectModel.TypedEnum defValue)
        {
            int i = 0;
            ComboItemEnum value;
            do
            {
                value = (ComboItemEnum)node.GetComboItems(column).GetValue(i++);
            }
            while (value.Text == DataManagerBase.EditFormulaCaption);
            defValue.Caption = value.Text;
            defValue.Value = value.UserValue;
            return defValue;
        }

        /// <summary>
        /// Removes every ampersand, so "&amp;File" gives "File".
        /// </summary>
        public static string RemoveAmp(string text)
        {
            return text.Replace("&", String.Empty);
        }

        /// <summary>
        ///  Vrati pre zadanu uroven zodpovedajucu ikonu.</summary>
        public static Images GetLevelIcon(ILevel level)
        {
            // Level numbers 0 to 5 get their own icons; a null level or any other number, such as
            // 7, falls back to the list icon.
            Images icon = Images.List;
            if (level != null)
            {
                switch (level.Number)
                {
                    case 0:
                        icon = Images.LevelAll;
                        break;
                    case 1:
                        icon = Images.LevelOne;
                        break;
                    case 2:
                        icon = Images.LevelTwo;
                        break;
                    case 3:
                        icon = Images.LevelThree;
                        break;
                    case 4:
                        icon = Images.LevelFour;
                        break;
                    case 5:
                        icon = Images.LevelFive;
                        break;
                    default:
                        icon = Images.List;
                        break;
                }
            }
            return icon;
        }
    }
}
