/*
 * Builds the ordered list of display-format labels for list elements and converts between a
 * label's position and an EOutputCellValue. Update fills the list with five fixed entries (unique
 * name, caption and three attribute slots), then one entry per column caption that is not null and
 * not already present, then the optional user-defined and special-format entries. The
 * CustomAttribute list and _firstCustomIndex link each caption entry to its column's unique name
 * and formula flag, which IsFormula, GetOutputCellValue and GetCustomAttribUniqueName read.
 * GetUserDefinedValue opens a custom data dialog to edit a user-defined value or a special format
 * string.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using EltaNor.Forms;
using EltaNor.Common;
using EltaNor.FormulaEditor;
using EltaNor.ObjectModel;
using EltaNor.Controls;
using EltaNor.OlapObjectModel;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.DatabaseObjectModel;
using EltaNor.CommonObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using Torvodex.Olap.ObjectModel;
using QuaneRa.Executor.ListObjectModel;

using onVisionObjModel = EvroLix.ObjectModel;
using List_ValueType = QuaneRa.Executor.ListObjectModel.ValueType;


namespace EvroLix.SpreadsheetDialogs
{
    public class ElementsDisplayFormats
    {
        #region CustomAttribute

        /// <summary>
        /// Links a list column's unique name to whether that column is a formula. The entries match
        /// the list columns whose captions are shown, in column order.
        /// </summary>
        private class CustomAttribute
        {
            public string uniqueName;
            public bool isFormula;

            public CustomAttribute(string _uniqueName, bool _isFormula)
            {
                uniqueName = _uniqueName;
                isFormula = _isFormula;
            }
        }

        #endregion


        #region Fields

        private bool _allowUserDefined              = true;
        private bool _allowSpecialFormatString      = true;

        /// <summary>
        /// The connection supplies the formula parser for captions and the engines and dialogs used
        /// by GetUserDefinedValue.
        /// </summary>
        private IApplicationConnection _connection;
        private List<string> _displayFormats;
        /// <summary>
        /// Stays null until Update receives a list; when it is set, entry i belongs to display
        /// index _firstCustomIndex + i.
        /// </summary>
        private List<CustomAttribute> _customAttribUniqueNames;
        /// <summary>
        /// Update always sets this to 5, the number of fixed entries before the column captions.
        /// </summary>
        private int _firstCustomIndex;

        #endregion


        #region Constructors

        /// <summary>
        /// Update(null) builds the list without any column captions, so Count is 7 when both
        /// optional entries are allowed.
        /// </summary>
        public ElementsDisplayFormats(IApplicationConnection connection)
        {
            _connection = connection;
            Update(null);
        }

        #endregion


        #region Properities

        public List<string> StringList
        {
            get{ return _displayFormats; }
        }

        public int Count
        {
            get{ return _displayFormats.Count; }
        }

        /// <summary>
        /// The flags are read when Update builds the list and again when indexes are mapped, so
        /// changing them without calling Update leaves the two out of step.
        /// </summary>
        public bool AllowSpecialFormatString
        {
            get{ return _allowSpecialFormatString; }
            set{ _allowSpecialFormatString = value; }
        }

        public bool AllowUserDefined
        {
            get{ return _allowUserDefined; }
            set{ _allowUserDefined = value; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// When there is no column map, every index reads as not a formula; otherwise the index
        /// must fall inside the caption entries or the indexer throws.
        /// </summary>
        public bool IsFormula(int displayFormatIndex)
        {
            return _customAttribUniqueNames != null && _customAttribUniqueNames[displayFormatIndex - _firstCustomIndex].isFormula;
        }

        /// <summary>
        /// Replaces the whole list on each call; a null list keeps any column map built by an
        /// earlier call.
        /// </summary>
        public void Update(IList list)
        {
            using (IMemberDataReader reader = null)
            {
                IEnumerable<string> cas = null;
                IEnumerator<string> caEnumerator = null;
                bool use = false;
                // use becomes true for relational, data link or BIS lists whose model does not use
                // the row or line number as index; the first column is then skipped when the
                // attribute slots are labelled.
                if(list != null)
                {
                    if((list.Type & Torvodex.Olap.ObjectModel.ListType.Relational)
                        == Torvodex.Olap.ObjectModel.ListType.Relational)
                    {
                        RelationalListModel listModel = list.Model as RelationalListModel;
                        if(listModel != null)
                            use = !listModel.LineNumberAsIndex;
                    }
                    else if((list.Type & Torvodex.Olap.ObjectModel.ListType.DataLink)
                        == Torvodex.Olap.ObjectModel.ListType.DataLink)
                    {
                        DataLinkListModel listModel = list.Model as DataLinkListModel;
                        if(listModel != null)
                            use = !listModel.RowNumberAsIndex;
                    }
                    else if((list.Type & Torvodex.Olap.ObjectModel.ListType.BIS)
                        == Torvodex.Olap.ObjectModel.ListType.BIS)
                    {
                        BISListModel listModel = list.Model as BISListModel;
                        if( listModel != null )
                            use = !listModel.RowNumberAsIndex;
                    }

                    // Every column gets a map entry in column order; formula columns get their
                    // caption from the formula parser, and other columns from
                    // GetCustomAttribCaption.
                    _customAttribUniqueNames = new List<CustomAttribute>();
                    List<string> cas_ = new List<string>();
                    foreach(TypedString attrib in list.Columns)
                    {
                        bool isFormula = attrib.Type == List_ValueType.Formula;
                        _customAttribUniqueNames.Add(new CustomAttribute(attrib, isFormula));
                        if(isFormula)
                            cas_.Add(GetFormulaCaption(attrib, list));
                        else cas_.Add(GetCustomAttribCaption(attrib, list));
                    }
                    cas=cas_;

                    if (cas != null)
                    {
                        caEnumerator=cas.GetEnumerator();
                        if(caEnumerator != null)
                        {
                            if (use)
                                caEnumerator.MoveNext();
                        }
                    }
                }

                _displayFormats = new List<string>();

                _displayFormats.Add(Strings.HYPERBLOCK_DISPLAYFORMAT_UniqueName);
                _displayFormats.Add(Strings.HYPERBLOCK_DISPLAYFORMAT_Caption);
                string t;
                // The next three captions label the attribute slots: with captions Id and Name and
                // use true, Attrib1 gets " (Name)" and Attrib2 and Attrib3 stay plain.
                if (caEnumerator != null && caEnumerator.MoveNext())
                    t=" (" + caEnumerator.Current + ")";
                else
                    t="";
                _displayFormats.Add(Strings.HYPERBLOCK_DISPLAYFORMAT_Attrib1 + t);
                if (caEnumerator != null && caEnumerator.MoveNext())
                    t = " (" + caEnumerator.Current + ")";
                else
                    t="";
                _displayFormats.Add(Strings.HYPERBLOCK_DISPLAYFORMAT_Attrib2 + t);
                if (caEnumerator != null && caEnumerator.MoveNext())
                    t = " (" + caEnumerator.Current + ")";
                else
                    t="";
                _displayFormats.Add(Strings.HYPERBLOCK_DISPLAYFORMAT_Attrib3 + t);
                
                // Duplicate or null captions are not added, and their entries are dropped from
                // _customAttribUniqueNames so display indexes stay in step with its positions.
                _firstCustomIndex = _displayFormats.Count;
                if (cas != null)
                {
                    // mapIndex counts the entries kept so far, so RemoveAt removes the current
                    // caption's entry: captions A, B, A keep A at 5 and B at 6 and remove the map
                    // entry of the third caption.
                    int mapIndex = 0;
                    foreach (string ca in cas)
                        if(ca != null && !_displayFormats.Contains(ca))
                        {
                            _displayFormats.Add(ca);
                            mapIndex++;
                        }
                        else
                            _customAttribUniqueNames.RemoveAt(mapIndex);
                }
                // The optional entries always come last, user-defined before special format; index
                // mapping depends on this order.
                if(AllowUserDefined)
                    _displayFormats.Add(Strings.HYPERBLOCK_DISPLAYFORMAT_UserDefined);
                if(AllowSpecialFormatString)
                    _displayFormats.Add(Strings.HYPERBLOCK_DISPLAYFORMAT_SpecialFormat);
            }
        }

        /// <summary>
        /// The scan starts at the first caption entry and stops before the last entry, returning -1
        /// when no caption matches exactly.
        /// </summary>
        public int FindCustomAttribDFIndex(string caption)
        {
            for (int i = _firstCustomIndex; i < Count - 1; i++)
            {
                if (_displayFormats[i] == caption)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Maps a stored output value to its position in the list; unknown values fall back to
        /// caption (1).
        /// </summary>
        public int GetDisplayFormatIndex(onVisionObjModel.EOutputCellValue outputValue, string customAttribValue, bool uniqueName, IList list)
        {
            string customAttribCaption;
            switch (outputValue)
            {
                default:
                case onVisionObjModel.EOutputCellValue.eOCVCaption:
                    return 1;
                case onVisionObjModel.EOutputCellValue.eOCVAttrib1:
                    return 2;
                case onVisionObjModel.EOutputCellValue.eOCVAttrib2:
                    return 3;
                case onVisionObjModel.EOutputCellValue.eOCVAttrib3:
                    return 4;
                case onVisionObjModel.EOutputCellValue.eOCVCustomAttrib:
                    // When uniqueName is true, the stored value is first turned into its caption,
                    // because the list holds captions; a caption that is missing gives -1.
                    customAttribCaption = uniqueName ? GetCustomAttribCaption(customAttribValue, list) : customAttribValue;
                    return FindCustomAttribDFIndex(customAttribCaption);
                case onVisionObjModel.EOutputCellValue.eOCVCustomAttribFormula:
                    customAttribCaption = uniqueName ? GetFormulaCaption(customAttribValue, list) : customAttribValue;
                    return FindCustomAttribDFIndex(customAttribCaption);
                case onVisionObjModel.EOutputCellValue.eOCVUserDefined:
                    // User-defined sits just before the special-format entry when that entry is
                    // allowed, otherwise at the end.
                    return Count - (AllowSpecialFormatString ? 2 : 1);
                case onVisionObjModel.EOutputCellValue.eOCVSpecialFormat:
                    return Count - 1;
                case onVisionObjModel.EOutputCellValue.eOCVUniqueName:
                    return 0;
            }
        }

        /// <summary>
        /// Reverse of GetDisplayFormatIndex: positions 0 to 4 are fixed, positions at the end are
        /// checked next, and anything else is a column caption.
        /// </summary>
        public onVisionObjModel.EOutputCellValue GetOutputCellValue(int displayFormatIndex)
        {
            if(displayFormatIndex >= 0 && displayFormatIndex < Count)
            {
                switch (displayFormatIndex)
                {
                    case 0:
                        return onVisionObjModel.EOutputCellValue.eOCVUniqueName;
                    case 1:
                        return onVisionObjModel.EOutputCellValue.eOCVCaption;
                    case 2:
                        return onVisionObjModel.EOutputCellValue.eOCVAttrib1;
                    case 3:
                        return onVisionObjModel.EOutputCellValue.eOCVAttrib2;
                    case 4:
                        return onVisionObjModel.EOutputCellValue.eOCVAttrib3;
                    default:
                        // The end positions are chosen from AllowSpecialFormatString alone; with 9
                        // entries and the flag set, 7 is user-defined and 8 is special format.
                        if (AllowSpecialFormatString)
                        {
                            if (displayFormatIndex == Count - 2)
                                return onVisionObjModel.EOutputCellValue.eOCVUserDefined;
                            if (displayFormatIndex == Count - 1)
                                return onVisionObjModel.EOutputCellValue.eOCVSpecialFormat;
                        }
                        else if (displayFormatIndex == Count - 1)
                            return onVisionObjModel.EOutputCellValue.eOCVUserDefined;
                            
                        // Column caption entries are split by the formula flag taken from the
                        // column map.
                        if (IsFormula(displayFormatIndex))
                            return onVisionObjModel.EOutputCellValue.eOCVCustomAttribFormula;
                        else
                            return onVisionObjModel.EOutputCellValue.eOCVCustomAttrib;
                }
            }
            // Indexes outside the list fall back to caption.
            return onVisionObjModel.EOutputCellValue.eOCVCaption;
        }

        /// <summary>
        /// Without a list there is no context to parse against, so the caption is null.
        /// </summary>
        public string GetFormulaCaption(string formula, IList list)
        {
            if (list == null)
                return null;

            return _connection.Parent.FormulaParser.ToCaption(formula, list.ContextObject);
        }

        /// <summary>
        /// Translates a column unique name into a display caption, depending on the list type; the
        /// raw value is returned when no translation applies or a lookup throws.
        /// </summary>
        public string GetCustomAttribCaption(string customAttribValue, IList list)
        {
            if (list != null)
            {
                if((list.Type & ListType.Olap) == ListType.Olap)
                {
                    // For OLAP lists the list's own attribute translator is tried first, then the
                    // shared member-properties translator; any exception skips to the raw value.
                    try
                    {
                        ListAttributesTranslator attributeTranslator = new ListAttributesTranslator(list);

                        if (attributeTranslator[customAttribValue] != null)
                            return attributeTranslator[customAttribValue];
                        return Torvodex.Olap.ObjectModel.MemberPropertiesTranslator.Instance.GetCaption(customAttribValue);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else if ((list.Type & Torvodex.Olap.ObjectModel.ListType.BIS) 
                    == Torvodex.Olap.ObjectModel.ListType.BIS)
                {
                    try
                    {
                        IBISList bis = list as IBISList;
                        if (bis != null)
                        {
                            // BIS lists use the export service's display name for the column.
                            return bis.ExportService.Columns[customAttribValue].DisplayName;
                        }
                    }
                    catch (Exception ex)
                    { }
                }
            }
            return customAttribValue;
        }

        /// <summary>
        /// Only caption entries have a unique name; other positions return null.
        /// </summary>
        public string GetCustomAttribUniqueName(int displayFormatIndex)
        {
            onVisionObjModel.EOutputCellValue outputCellValue = GetOutputCellValue(displayFormatIndex);
            if (outputCellValue == onVisionObjModel.EOutputCellValue.eOCVCustomAttrib ||
                outputCellValue == onVisionObjModel.EOutputCellValue.eOCVCustomAttribFormula)
            {
                if (_customAttribUniqueNames != null)
                    return _customAttribUniqueNames[displayFormatIndex - _firstCustomIndex].uniqueName;
                // Without a column map, the caption entry itself is returned as the unique name.
                return _displayFormats[displayFormatIndex];
            }
            return null;
        }

        /// <summary>
        /// Same as the full overload, with the default parser of the dialog.
        /// </summary>
        public bool GetUserDefinedValue(EngineContextID engine, IContextObject contextObject, ref string userString, out string caption, IWin32Window owner, bool specialFormatString)
        {
            return GetUserDefinedValue(engine, contextObject, ref userString, out caption, owner, specialFormatString, null);
        }

        /// <summary>
        /// Returns true when the user confirms with OK and the dialog's collection is not empty,
        /// updating userString and setting caption to the result's text; otherwise it returns
        /// false, caption stays null and userString is unchanged.
        /// </summary>
        public bool GetUserDefinedValue(EngineContextID engine, IContextObject contextObject, ref string userString, out string caption, IWin32Window owner, bool specialFormatString, IFormulaParser customParser)
        {
            // The engine context and its active report are looked up first because the variable
            // mode needs the report's context object.
            IEngineContext context = _connection.ReportCatalog.RealReporting.Engines.FindEngineContext(engine.Engine);
            IReportBase report = context.ActualReport;
            caption = null;
            // A custom parser, when given, is passed to the dialog; the using block disposes the
            // dialog on every path.
            using(CustomDataDialog dlg = customParser == null ? new CustomDataDialog(_connection) : new CustomDataDialog(_connection, customParser))
            {
                CustomData customData = new CustomData();
                // The current value seeds a single custom data item whose ID is the existing
                // string.
                customData.ID = userString;
                customData.Text = string.Empty;

                // Special format strings are edited as plain text, while user-defined values must
                // resolve to a single variable in the formula editor.
                if(specialFormatString)
                {
                    customData.Type = CustomDataType.Text;
                    dlg.SetStyleEditor(false);
                    dlg.MultipleSelection = false;
                    dlg.ResultMustBeVariable = false;
                    dlg.Text = Strings.CUSTOMDATADLG_CAPTION_SpecialFormatString;
                }
                else
                {
                    customData.Type = CustomDataType.Variable;
                    dlg.SetStyleVariable(report.FindContext(engine).ContextObject, false);
                    dlg.ShowEditor();
                    dlg.ResultMustBeVariable = true;
                    dlg.Text = Strings.CUSTOMDATADLG_CAPTION_FORMULA;
                }

                CustomDataCollection customDataCollection = new CustomDataCollection();
                customDataCollection.Add(customData);

                dlg.CustomDataCollection = customDataCollection;

                // A report-type context object gives the dialog its inner report context as a
                // local context; any other type is passed directly as the context.
                if(contextObject.Type == ContextObjectType.Report)
                    dlg.LocalContext = contextObject.InnerObject as IReportContext;
                else dlg.Context = contextObject;

                if(dlg.ShowDialog(owner) == DialogResult.OK && dlg.CustomDataCollection.Count > 0)
                {
                    ICustomData data = dlg.CustomDataCollection[0];
                    // The result is read from the first item: its text for a special format
                    // string, its ID for a variable.
                    if(specialFormatString)
                        userString = data.Text;
                    else userString = data.ID;
                    caption = data.Text;
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
