using System;
using System.Windows.Forms;


namespace QuaneRaControls {
    /// <summary>
    /// Drawing style; System presumably follows the operating system theme.
    /// </summary>
    public enum XPStyle {
        No,
        Standard,
        Gradient,
        GradientGray,
        System,
        Classic = No,
        Default = Standard,
        Disabled = No,
        Native = System,
        // The names the client's browsers (182) give their defaults.
        None = No,
        Gray = GradientGray,
        SystemDefault = System,
        Choosed = Standard,
        // The names the client forms (186) use.
        Flat = 5,
        Vista = 6,
    }

    /// <summary>
    /// Values combine as bit flags: Full (3) equals Columns (1) plus Node (2).
    /// </summary>
    public enum RowLinesMode {
        None = 0,
        Columns = 1,
        Node = 2,
        Full = 3,
        Header = 4,
        Rows = 8,
        NONE = None,
        // The names the client forms (186) use.
        All = Full,
        ByDots = 16,
    }

    public enum ScrollDirection {
        None,
        Up,
        Down
    };

    /// <summary>
    /// Size of a scroll step: line, page or mouse wheel.
    /// </summary>
    internal enum ScrollChange {
        None,
        Small,
        Large,
        Wheel
    }

    internal delegate void ListControlSubTextEndEditingEventHandler(Keys key);

    internal delegate void NodeEndEditingDelegate(Keys key);

    public enum SortOrder {
        Ascending,
        Descending,
        None,
        NeutralSorted = None,
        Sorted = Ascending,
        // The names the client's panes (193) use.
        Enable = Sorted, Pending = None,
        // The names the spreadsheet dialogs (172) use.
        Output = 3,
    }

    public enum SortMode {
        Default,
        DocumentComparer,
        NodeComparer,
        AnsiCompareMode,
        Custom,
        FastSorting,
        NumericSortMode,
        SortOnClick,
        // The names the client forms (186) use.
        Automatic,
        Common,
        ItemsChange,
        // The name the client's panes (193) use.
        Parent = Default,
        // The names the client's task lists (169) use; this list has no sort direction, and no value that turns sorting off.
        Ascending = Default, RootNode = Default, Disabled = 11
    }

    public enum IconType {
        Standard,
        Highlight,
        Opened,
        OpenedHighlight,
        // The names the client's panes (193) use for the same states: collapsed (unselected,
        // closed), collapsed under the mouse (hover), expanded (selected) and expanded under the
        // mouse (drop-selected).
        Normal = Standard, Unselected = Standard, Closed = Standard, Close = Standard,
        Concrete = Standard, ConcreteError = Standard, IconGroup = Standard,
        Hover = Highlight, Leaf = Highlight, IconGroupChecked = Highlight,
        Selected = Opened, SelectedFocused = Opened, SelectedWithFocus = Opened, SelectedImage = Opened,
        SelectedImageUnfocused = Opened, Open = Opened, Expanded = Opened,
        DropSelected = OpenedHighlight, Minus = OpenedHighlight, OpenDrop = OpenedHighlight
    }

    internal enum PlusMinus {
        Plus,
        Minus
    }

    /// <summary>
    /// Node state flags packed into one integer; each value is a distinct bit, so states combine
    /// with bitwise OR.
    /// </summary>
    [Flags()]
    internal enum NodeStateBits {
        /// <summary>
        /// bitParentAuto and bitParent are separate bits, so a node can carry either, both or
        /// neither.
        /// </summary>
        bitParentAuto = 0x00000001,
        bitParent = 0x00000002,
        bitVisible = 0x00000004,
        bitOpen = 0x00000008,
        bitSelect = 0x00000010,
        bitActive = 0x00000020,
        bitChecked = 0x00000040,
        /// <summary>
        /// bitPartialCheck is separate from bitChecked and marks the third check box state.
        /// </summary>
        bitPartialCheck = 0x00000080,
        bitCheckBox = 0x00000100,
        bitDisabled = 0x00000200,
        bitCheckDisabled = 0x00000400,
        bitReadOnly = 0x00000800,
        bitSelectable = 0x00001000,
        bitInOpen = 0x00002000,
        bitExpanded = bitOpen
    }
}
