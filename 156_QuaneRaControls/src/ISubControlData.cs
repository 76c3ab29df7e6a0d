using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls;

/// <summary>
/// Interface to provide properties for the subcontrols (accesses all different types)
/// </summary>
public interface ISubControlData
{
    /// <summary>
    /// The unique id of the scubcontrol, used to identify this subcontrol when assigning it to nodes.
    /// </summary>
    int ID { get; }

    /// <summary>
    /// The type of the subcontrol
    /// </summary>
    ColumnType Type { get; }

    #region specific 

    // NumericUpDown
    decimal NumericMaximum { get; set; }
    /// <summary>
    /// Minimum must not exceed maximum, and the step should fit inside the range.
    /// </summary>
    decimal NumericMinimum { get; set; }
    decimal NumericStep { get; set; }

    // DateTimeSelector
    DateTime DateTimeStart { get; set; }
    /// <summary>
    /// End must not be before DateTimeStart.
    /// </summary>
    DateTime DateTimeEnd { get; set; }
    DateTimePickerFormat DateTimeFormat { get; set; }

    // ComboBox and ExtendedComboBox
    IListBaseDocument ComboBoxDocument { get; set; }

    /// <summary>
    /// Allows renaming of a ComboBox item. The new string replaces the old one.
    /// </summary>
    bool ComboBoxAllowRename { get; set; }

    /// <summary>
    /// Allows adding a node to a ComboBoxDocument. Should only be used with empty list.
    /// </summary>
    bool ComboBoxAllowAdd { get; set; }

    /// <summary>
    /// Gets or sets a Custom Control
    /// </summary>
    Control CustomControl { get; set; }

    /// <summary>
    /// Should the custom control be displayed as an expander
    /// </summary>
    bool CustomControlShowAlways { get; set; }
    #endregion

    /// <summary>
    /// Gets ALL items as an ArrayList. Only useful for ExtendedComboBox, PasswordEditBox and DateTime with given fomate.
    /// For ExtendedComboBox: returns ArrayList of Colors.
    /// For PasswordEditBox: returns ArrayList of chars.
    /// For DateTime returns ArrayList of formatstring.
    /// Other: returns NULL
    /// </summary>
    object this[int index] { get; set; }

    // ExtComboBox
    Color GetItem(int index);
    /// <summary>
    /// Index is the color position in the ExtendedComboBox item list.
    /// </summary>
    void SetItem(int index, Color item);

    // ExtComboBox, DateTime
    ArrayList GetItems();

    /// <summary>
    /// Set all items of the SubCOntrol, ExtendedComboBox or Datetime(custom format).
    /// <see cref="GetItems()"/>
    /// </summary>
    /// <param name="items">The items</param>
    void SetItems(ICollection items);

    /// <summary>
    /// Fills the ExtendedComobox with the colors of the networktreeview colorswitch dialog
    /// </summary>
    /// <param name="sysColors">Specifies to fill with system colors</param>
    /// <param name="webColors">Specifies to fill with web colors</param>
    void GenerateColorItems(bool sysColors, bool webColors);
}
