/*
 * Gathers the default sizes, fonts, colours, flags and numbers for the list view, its combo and
 * its popup in one static class. The Size, Font, Brush and Color values are static readonly fields
 * created once; the rest are constants.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuaneRaControls
{
    static class ListViewDefaults
    {
        public static readonly Size ListViewSize = new Size(160, 60);
        /// <summary>
        /// Both caption brushes are the shared SystemBrushes objects, so they follow the system
        /// caption colours and must not be disposed by a reader.
        /// </summary>
        public static readonly SolidBrush CaptionBrush = SystemBrushes.ActiveCaption as SolidBrush;
        /// <summary>
        /// One Font instance is handed to every reader, so a control must not dispose it.
        /// </summary>
        public static readonly Font CaptionFont = new Font("Tahoma", 8.25f,
                                                           FontStyle.Regular);
        public static readonly SolidBrush CaptionFontBrush = SystemBrushes.ActiveCaptionText as SolidBrush;
        public static readonly Color ColumnsLineColor = Color.FromArgb(212, 208, 200);
        public static readonly Color HyperlinkColor = Color.Blue;
        /// <summary>
        /// Width 120 matches ComboSize and ComboWidth.
        /// </summary>
        public static readonly Size PopupSize = new Size(120, 0);
        public static readonly Size ComboSize = new Size(120, 20);

        /// <summary>
        /// Constant values are copied into the code that reads them at compile time, so changing
        /// one takes effect only after that code is rebuilt.
        /// </summary>
        public const bool AllowDrop = true;
        /// <summary>
        /// System style makes DrawArrowButton hand painting to ControlPaint; the fallback,
        /// Standard, paints a solid background, a black triangle and a border instead.
        /// </summary>
        public const XPStyle Appearance = XPStyle.System;
        public const XPStyle AppearanceFallback = XPStyle.Standard;
        public const BorderStyle Border = BorderStyle.FixedSingle;
        public const bool AllowTooltips = true;
        public const int TooltipDuration = 5000;
        public const bool ShowCaption = true;
        public const int CaptionHeight = 20;
        public const int CaptionIconIndex = -1;
        public const string CaptionText = "ListView Caption";
        public const bool ListViewVScrollBar = true;
        public const bool ListViewHScrollBar = true;
        public const SelectionMode Selection = SelectionMode.One;
        public const bool TreeLines = false;
        public const bool TreeLinesForRootItem = true;
        public const bool InvertHierarchy = false;
        public const bool ShowNodeIcon = true;
        public const bool AutoFitRow = true;
        public const RowLinesMode RowLines = RowLinesMode.None;
        /// <summary>
        /// The default row height of 17 is three less than CaptionHeight and HeaderHeight.
        /// </summary>
        public const int RowHeight = 17;
        public const DashStyle CursorStyle = DashStyle.Solid;
        public const int Indent = 19;
        public const int RootIndent = 0;
        public const bool ShowCheckBoxes = false;
        public const bool ShowHeader = false;
        public const int HeaderHeight = 20;
        public const bool ShowHelpIcons = true;
        public const bool UseStandardHelpIcons = false;
        public const bool FullRowSelect = false;
        public const bool FitLastColumn = false;
        public const bool ClientAreaColumnSizing = false;
        public const bool ShowColumnLines = true;
        public const bool FullColumnLines = true;
        public const int RootColumnID = 0;
        public const bool AllowSubColumns = false;
        public const bool ShowToolbar = false;
        public const HyperLinkMode HyperlinkMode = HyperLinkMode.Hover;
        public const bool HyperlinkUnderline = true;
        public const bool EnableContextMenu = true;
        public const bool EnableToolbar = true;
        public const bool FullRowSelectEdit = false;
        public const bool QuickSearch = false;
        public const bool QuickSearchStartFromTop = false;
        public const bool QuickSearchWrapAround = true;
        public const bool QuickSearchSubTreeOnly = false;
        public const int QuickSearchTimeout = 1500;
        public const bool SelectParentOnCollapse = false;
        public const bool ShowNodeIconEdit = true;
        public const bool AllowEdit = false;
        public const bool AutoAddNode = false;
        public const bool AutoRenameNode = false;
        public const bool SimpleComboMode = false;
        public const int Icon = -1;
        public const bool ComboVScrollBar = true;
        public const int ComboWidth = 120;
        public const int PopupHeight = 0;
        public const bool AutoSize = true;
        public const int MaxComboItems = 10;
        /// <summary>
        /// Scroll-bar sizes: 18 for the buttons and 8 as the thumb's minimum.
        /// </summary>
        public const int ScrollButtonDim = 18;
        public const int ScrollMinThumbDim = 8;
    }
}
