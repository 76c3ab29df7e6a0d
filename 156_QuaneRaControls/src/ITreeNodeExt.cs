/*
 * Extends a tree node with per-column content keyed by an int column id. ITreeNodeExt adds column
 * text, read and written one id at a time or as a string array, per-column inheritance flags, and
 * AddChild overloads taking column texts. ITreeNodeExt2 adds a ColumnType per column, typed get
 * and set pairs for check boxes, combo boxes, color pickers, numbers, dates and custom Controls,
 * item colors and brush, error and info markers, and lists of selected and disabled columns.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;


namespace QuaneRaControls {

    public interface ITreeNodeExt : ITreeNode {

        int ColumnCount { get; }
        string GetColumnText(int id);
        void SetColumnText(int id, string text);
        string[] GetColumnsText();
        void SetColumnsText(string[] texts);
        bool InheritFromParent(int id);
        void SetColumnInheritation(bool inherit);
        void SetColumnInheritation(int id, bool inherit);

        /// <summary>
        /// These overloads sit beside ITreeNode's; on an ITreeNodeExt reference, a call fitting one
        /// of these binds here and returns ITreeNodeExt, while a call fitting only an ITreeNode
        /// overload returns a plain ITreeNode that must be cast to reach column members.
        /// </summary>
        ITreeNodeExt AddChild(string name, bool inheritAll);
        ITreeNodeExt AddChild(string name, string[] columnsText);
        ITreeNodeExt AddChild(string name, string[] columnsText, bool[] inheritation);
        ITreeNodeExt AddChild(string name, string[] columnsText, bool addAsParent, int level);
        ITreeNodeExt AddChild(string name, string[] columnsText, bool addAsParent, int level, object userData);
        ITreeNodeExt AddChild(string name, string[] columnsText, string tooltipText, bool addAsParent, int level);
        ITreeNodeExt AddChild(string name, string[] columnsText, int[] icons, bool iconCheckBox);
        ITreeNodeExt AddChild(string name, string[] columnsText, int[] icons, bool iconCheckBox, bool addAsParent, int level);
    }

    public interface ITreeNodeExt2 : ITreeNodeExt {

        /// <summary>
        /// These settable properties have the same types as ITreeItemUIData's read-only
        /// ItemFontStyle, ItemFontColor, SelectedItemFontColor and BackgroundStyle.
        /// </summary>
        FontStyle ItemFontStyle { get; set; }
        Color ItemColor { get; set; }
        Color SelectedItemColor { get; set; }
        Brush BackgroundStyle { get; set; }

        ColumnType GetColumnType(int colId);
        void SetColumnType(int colId, ColumnType type);
        ColumnType[] GetColumnsType();
        void SetColumnsType(ColumnType[] types);

        bool IsCheckBoxChecked(int colId);
        void SetCheckBoxCheck(int colId, bool check);

        int GetComboSelection(int colId);
        object GetComboSelectedItem(int colId);
        void SetComboSelection(int colId, int selection);
        void SetComboSelectedItem(int colId, object selection);
        Color GetColorComboSelection(int colId);
        void SetColorComboSelection(int colId, Color selection);

        decimal GetNumericSelection(int colId);
        void SetNumericSelection(int colId, decimal selection);

        System.DateTime GetDateTimeSelection(int colId);
        void SetDateTimeSelection(int colId, System.DateTime selection);

        System.Array GetComboItems(int colId);
        void SetComboItems(int colId, System.Collections.ICollection items);

        /// <summary>
        /// Each Get...ControlData method returns several settings at once through out parameters,
        /// and its Set counterpart takes the same values in the same order.
        /// </summary>
        void GetComboBoxExtControlData(int colId, out IListBaseDocument document, out bool allowEdit, out bool allowAdd);
        void SetComboBoxExtControlData(int colId, IListBaseDocument document, bool allowEdit, bool allowAdd);

        void GenerateColorPickerItems(int colId, bool sysColors, bool webColors);

        void GetNumericControlData(int colId, out decimal minimum, out decimal maximum, out decimal step);
        void SetNumericControlData(int colId, decimal minimum, decimal maximum, decimal step);

        void GetDateTimeControlData(int colId, out System.DateTime start, out System.DateTime end, out DateTimePickerFormat format);
        void SetDateTimeControlData(int colId, System.DateTime start, System.DateTime end, DateTimePickerFormat format);

        void GetCustomSubControl(int colId, out Control subControl, out bool showAlways);
        void SetCustomSubControl(int colId, Control subControl, bool showAlways);

        /// <summary>
        /// A null literal third argument is ambiguous between the ColumnType[] and int[] overloads,
        /// and the base bool[] overload drops out once these apply, so such a call needs a cast.
        /// </summary>
        ITreeNodeExt2 AddChild(string name, string[] columnsText, ColumnType[] columnsType);
        ITreeNodeExt2 AddChild(string name, string[] columnsText, int[] subControlIDs);
        ITreeNodeExt2 AddChild(string name, string[] columnsText, ColumnType[] columnsType, bool[] inheritation);
        ITreeNodeExt2 AddChild(string name, string[] columnsText, ColumnType[] columnsType, bool isParent, int level);
        ITreeNodeExt2 AddChild(string name, string[] columnsText, ColumnType[] columnsType, bool isParent, int level, object userData);
        ITreeNodeExt2 AddChild(string name, string[] columnsText, ColumnType[] columnsType, string tooltipText, bool isParent, int level);
        ITreeNodeExt2 AddChild(string name, string[] columnsText, ColumnType[] columnsType, int[] icons, bool iconCheckBox);
        ITreeNodeExt2 AddChild(string name, string[] columnsText, ColumnType[] columnsType, int[] icons, bool iconCheckBox, bool isParent, int level);

        bool HasErrors { get; }
        void AddError(int columnID, string errorText);
        void RemoveError(int columnID);
        void RemoveErrors();

        /// <summary>
        /// Neither list property has a setter, so the list object can't be swapped, though
        /// IList&lt;int&gt; still exposes Add, Remove and Clear.
        /// </summary>
        IList<int> SelectedColumns { get; }
        IList<int> DisabledColumns { get; }

        void AddInfo(int columnID, string errorText, Icon icon);
        void RemoveInfo(int columnID);
    }
}
