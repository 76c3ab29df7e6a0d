namespace QuaneRaControls;

/// <summary>
/// A dumb extendable Combobox.  
/// The main purpose is for both ListViewCombo and SubControl's ComboBox to share the same code.
/// </summary>
public class InnerComboBox : InnerComboBase
{
    /// <summary>
    /// Held for this combo box; the base class receives only the owning combo.
    /// </summary>
    private readonly ListDocBase _doc;

    public InnerComboBox(ListViewCombo combo, ListDocBase doc) : base(combo)
    {
        _doc = doc;
    }
}
