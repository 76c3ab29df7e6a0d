/*
 * Supplies the property-grid rows for a ViewGroup: the rows for its cube, MDX, formatting and
 * presentation, ranking and exception reporting, and the rows for the report that owns it.
 * GetProperties picks the rows that the cube's database alias supports. It hands the report-level
 * rows the report and the converter itself, so those rows share one cached permission value.
 * Enum-valued rows show their values through small wrapper classes and matching converters, which
 * turn each enum value into a localized display string and back. Color, MDX and
 * exception-reporting rows open their own editor windows. Rows that can be edited write into the
 * view's ViewDefinition and then call that section's FireEvent with the view.
 */
#region Usings

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common.Extenders;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using EltaNor.ObjectModel;
using EltaNor.ViewExecutor.ViewObjectModel;
using View = EltaNor.ViewExecutor.ViewObjectModel.View;
using Color = System.Drawing.Color;
using INamedObject = AlnoLix.ObjectModel.INamedObject;
using ZalneZa.Common.Extenders;
#endregion

namespace EltaNor.ObjectProperties
{
    #region Class ViewTypeConverter
    /// <summary>
    /// Property-grid converter for a ViewGroup. It holds the report of the object it last
    /// described, so the report-level descriptors it creates can ask it for the shared permission
    /// value.
    /// </summary>
    internal sealed class ViewTypeConverter : TypeConverter
    {
        /// <summary>
        /// Report of the ViewGroup most recently passed to GetProperties. The report-level
        /// descriptors also receive this reference when they are built, and CachedPermission reads
        /// the permission from it.
        /// </summary>
        private IExcelReport _type;
        object _cachedPermission;
        /// <summary>
        /// The report's permission is read at most once per report and then kept. Holding it as object lets
        /// null mean "not read yet", so the value is fetched from the report only on first use.
        /// </summary>
        internal ObjectPermissionAccess CachedPermission
        {
            get
            {
                if (_cachedPermission == null)
                {
                    _cachedPermission = _type.Permission;
                }
                // The boxed value is stored once and unboxed here on each read, so every
                // descriptor built for the same report sees the same permission without asking the
                // report again.
                return (ObjectPermissionAccess)_cachedPermission;
            }
        }

        /// <summary>
        /// Returning true makes the grid call GetProperties instead of reflecting over the
        /// ViewGroup's own members, so the rows shown are exactly the descriptors built below.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Builds a fresh descriptor list on each call. The rows that depend on the data source
        /// come first, then the rows that are always present. The list is copied into a typed array
        /// because PropertyDescriptorCollection takes PropertyDescriptor[] and not an ArrayList.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            ArrayList arrProp = new ArrayList();

            ViewGroup CurrentObj = context.Instance as ViewGroup;
            // When the grid moves to a ViewGroup that belongs to a different report instance, the
            // cached permission is cleared. The next CachedPermission read then fetches the new
            // report's value instead of reusing the value of the previous report.
            if (!ReferenceEquals(_type, CurrentObj.report))
                _cachedPermission = null;
            _type = CurrentObj.report;

            if (CurrentObj != null)
            {
                // The cube's parent database alias reports what the data source supports. Each
                // capability flag below adds its own group of rows, so a source that lacks a
                // feature shows none of that feature's settings.
                IDatabaseAlias dbAlias = CurrentObj.cube.Parent;
                // Presentation support adds four rows: visual totals, result type, and the
                // foreground and background colors of subtotals.
                if (dbAlias.Capabilities.HasPresentation)
                {
                    arrProp.Add(new VisualTotalsPropertyDescriptor());
                    arrProp.Add(new ResultTypePropertyDescriptor());
                    arrProp.Add(new FColorSubTotalsPropertyDescriptor());
                    arrProp.Add(new BColorSubTotalsPropertyDescriptor());
                }
                // Ranking support adds the ranking type and count and the two ranked-value colors.
                // All four of these rows appear or are left out together.
                if (dbAlias.Capabilities.HasRanking)
                {
                    arrProp.Add(new RankingTypePropertyDescriptor());
                    arrProp.Add(new RankingCountPropertyDescriptor());
                    arrProp.Add(new FColorRankedValuesPropertyDescriptor());
                    arrProp.Add(new BColorRankedValuesPropertyDescriptor());
                }
                // Exception-range support adds a single row. That row only opens the exception
                // reporting dialog and holds no value of its own.
                if (dbAlias.Capabilities.HasExceptionRanges)
                {
                    arrProp.Add(new ExceptionReportingPropertyDescriptor());
                }
            }
            // These five rows read from the ViewGroup handed to each GetValue call. They keep no
            // state, so new instances on every call behave the same as reused ones would.
            arrProp.Add(new CubeNamePropertyDescriptor());
            arrProp.Add(new AliasNamePropertyDescriptor());
            arrProp.Add(new MDXStatementPropertyDescriptor());
            arrProp.Add(new FormattingTypePropertyDescriptor());
            arrProp.Add(new TransposedPropertyDescriptor());
            // The report rows keep the converter and the report captured at this moment. They read
            // and write that report directly and ignore the component passed to GetValue and
            // SetValue. The converter reference lets them share CachedPermission.
            arrProp.Add(new NamePropertyDescriptor(this, _type));
            arrProp.Add(new UniqueNamePropertyDescriptor(this, _type));
            arrProp.Add(new FullPathPropertyDescriptor(this, _type));
            arrProp.Add(new DescriptionPropertyDescriptor(this, _type));
            arrProp.Add(new AllowWritebackPropertyDescriptor(this, _type));
            PropertyDescriptor[] arrPropDescr = (PropertyDescriptor[])arrProp.ToArray(typeof(PropertyDescriptor));
            return new PropertyDescriptorCollection(arrPropDescr);
        }
        #region Nested Types
        /// <summary>
        /// Wraps a FormattingType so the grid shows a localized label instead of the enum name.
        /// Implicit conversions run both ways between the wrapper and the enum and between the
        /// wrapper and its label, so descriptors can cast freely between the three forms.
        /// </summary>
        internal sealed class TFormattingType
        {
            public TFormattingType(FormattingType eValue)
            {
                this.eValue = eValue;
            }

            /// <summary>
            /// Builds from a label by way of the string conversion below. A label that matches none
            /// of the three resources makes that conversion return null.
            /// </summary>
            public TFormattingType(string sValue)
            {
                eValue = (FormattingType)(TFormattingType)sValue;
            }
            /// <summary>
            /// Matches the text against the current resource label of each value, using the
            /// ordinal, case-sensitive comparison of string.Equals. Text saved under another
            /// culture's resources, or typed with different case, matches nothing and the result is
            /// null.
            /// </summary>
            public static implicit operator TFormattingType(string sValue)
            {
                if (sValue.Equals(TheResources.GetString("SW_FormattingType_NoFormatting")))
                {
                    return new TFormattingType(FormattingType.NoFormatting);
                }
                if (sValue.Equals(TheResources.GetString("SW_FormattingType_UseClientFormatting")))
                {
                    return new TFormattingType(FormattingType.UseClientFormatting);
                }
                if (sValue.Equals(TheResources.GetString("SW_FormattingType_UseProviderFormatting")))
                {
                    return new TFormattingType(FormattingType.UseProviderFormatting);
                }
                return null;
            }
            /// <summary>
            /// Turns the wrapped enum back into its localized label. This is the text the grid
            /// shows and the text that the string conversion above must match to round-trip.
            /// </summary>
            public static implicit operator string(TFormattingType value)
            {
                switch ((FormattingType)value)
                {
                    case FormattingType.NoFormatting: return TheResources.GetString("SW_FormattingType_NoFormatting");
                    case FormattingType.UseClientFormatting: return TheResources.GetString("SW_FormattingType_UseClientFormatting");
                    case FormattingType.UseProviderFormatting: return TheResources.GetString("SW_FormattingType_UseProviderFormatting");
                    // An enum value outside the three handled cases shows as an empty string.
                    // Empty text matches no label, so such a value cannot be picked back from the
                    // list.
                    default: return "";
                }
            }
            public static implicit operator TFormattingType(FormattingType value)
            {
                return new TFormattingType(value);
            }
            /// <summary>
            /// Unwraps to the enum. Descriptors use this when writing the chosen value into the
            /// view definition.
            /// </summary>
            public static implicit operator FormattingType(TFormattingType value)
            {
                return value.eValue;
            }
            FormattingType eValue;
        }

        /// <summary>
        /// Grid converter for FormattingType rows. It offers a fixed drop-down of the three wrapped
        /// values and converts between those wrappers and their labels.
        /// </summary>
        internal sealed class FormattingTypeTypeConverter : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Exclusive standard values turn the row into a pick list only, so free text that
            /// would not match a label cannot be typed in.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                return base.CanConvertFrom(context, sourceType);
            }
            /// <summary>
            /// Text coming back from the grid becomes a wrapper through the implicit string
            /// conversion, which yields null for unknown text. Other source types go to the base
            /// converter.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (value is string)
                {
                    return (TFormattingType)(string)value;
                }
                return base.ConvertFrom(context, culture, value);
            }
            /// <summary>
            /// Only the wrapper type is claimed here. Conversion to string is still reported as
            /// possible because the base TypeConverter answers true for string.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(TFormattingType))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }
            /// <summary>
            /// A wrapper shown in the grid is drawn as its localized label. Any other value or
            /// target type takes the base path, which for string falls back to ToString.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string) && value is TFormattingType)
                {
                    return (string)(TFormattingType)value;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
            /// <summary>
            /// The list order fixes the drop-down order: no formatting, client formatting, then
            /// provider formatting. Each entry is a new wrapper, and ConvertTo turns it into its
            /// label for display.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(new ArrayList
                {
                    (TFormattingType)FormattingType.NoFormatting,
                    (TFormattingType)FormattingType.UseClientFormatting,
                    (TFormattingType)FormattingType.UseProviderFormatting,
                });
            }
        }
        /// <summary>
        /// Same pattern as TFormattingType for ResultType: a wrapper with conversions to and from
        /// the enum and to and from a localized label.
        /// </summary>
        internal sealed class TResultType
        {
            public TResultType(ResultType eValue)
            {
                this.eValue = eValue;
            }

            public TResultType(string sValue)
            {
                eValue = (ResultType)(TResultType)sValue;
            }
            /// <summary>
            /// Each of the five labels is read from resources and compared in turn. The first match
            /// wins, and text that matches no label gives null.
            /// </summary>
            public static implicit operator TResultType(string sValue)
            {
                if (sValue.Equals(TheResources.GetString("SW_ResultType_Result")))
                {
                    return new TResultType(ResultType.Result);
                }
                if (sValue.Equals(TheResources.GetString("SW_ResultType_PercentOfRows")))
                {
                    return new TResultType(ResultType.PercentOfRows);
                }
                if (sValue.Equals(TheResources.GetString("SW_ResultType_PercentOfColumns")))
                {
                    return new TResultType(ResultType.PercentOfColumns);
                }
                if (sValue.Equals(TheResources.GetString("SW_ResultType_PercentOfTable")))
                {
                    return new TResultType(ResultType.PercentOfTable);
                }
                if (sValue.Equals(TheResources.GetString("SW_ResultType_IndexOfExpectedValues")))
                {
                    return new TResultType(ResultType.IndexOfExpectedValues);
                }
                return null;
            }
            /// <summary>
            /// Any ResultType value outside the five listed cases shows as an empty string.
            /// </summary>
            public static implicit operator string(TResultType value)
            {
                switch ((ResultType)value)
                {
                    case ResultType.Result: return TheResources.GetString("SW_ResultType_Result");
                    case ResultType.PercentOfRows: return TheResources.GetString("SW_ResultType_PercentOfRows");
                    case ResultType.PercentOfColumns: return TheResources.GetString("SW_ResultType_PercentOfColumns");
                    case ResultType.PercentOfTable: return TheResources.GetString("SW_ResultType_PercentOfTable");
                    case ResultType.IndexOfExpectedValues: return TheResources.GetString("SW_ResultType_IndexOfExpectedValues");
                    default: return "";
                }
            }
            public static implicit operator TResultType(ResultType value)
            {
                return new TResultType(value);
            }
            public static implicit operator ResultType(TResultType value)
            {
                return value.eValue;
            }
            ResultType eValue;
        }

        /// <summary>
        /// Drop-down converter for ResultType rows. It offers all five result types in a fixed
        /// order and accepts only those labels back.
        /// </summary>
        internal sealed class ResultTypeTypeConverter : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                return base.CanConvertFrom(context, sourceType);
            }
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (value is string)
                {
                    return (TResultType)(string)value;
                }
                return base.ConvertFrom(context, culture, value);
            }
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(TResultType))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string) && value is TResultType)
                {
                    return (string)(TResultType)value;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
            /// <summary>
            /// Order of the pick list: plain result, then percentages of rows, columns and table,
            /// and finally the index of expected values.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(new ArrayList
                {
                    (TResultType)ResultType.Result,
                    (TResultType)ResultType.PercentOfRows,
                    (TResultType)ResultType.PercentOfColumns,
                    (TResultType)ResultType.PercentOfTable ,
                    (TResultType)ResultType.IndexOfExpectedValues,
                });
            }
        }
        /// <summary>
        /// Wrapper for RankingType built the same way as the other two: the enum converts to and
        /// from the wrapper and the wrapper converts to and from a localized label.
        /// </summary>
        internal sealed class TRankingType
        {
            public TRankingType(RankingType eValue)
            {
                this.eValue = eValue;
            }

            public TRankingType(string sValue)
            {
                eValue = (RankingType)(TRankingType)sValue;
            }
            /// <summary>
            /// Seven labels are checked in order. Text that matches none returns null, just as with
            /// the other wrappers.
            /// </summary>
            public static implicit operator TRankingType(string sValue)
            {
                if (sValue.Equals(TheResources.GetString("SW_RankingType_NoRanking")))
                {
                    return new TRankingType(RankingType.NoRanking);
                }
                if (sValue.Equals(TheResources.GetString("SW_RankingType_TopNOfRows")))
                {
                    return new TRankingType(RankingType.TopNOfRows);
                }
                if (sValue.Equals(TheResources.GetString("SW_RankingType_LastNOfRows")))
                {
                    return new TRankingType(RankingType.LastNOfRows);
                }
                if (sValue.Equals(TheResources.GetString("SW_RankingType_TopNOfColumns")))
                {
                    return new TRankingType(RankingType.TopNOfColumns);
                }
                if (sValue.Equals(TheResources.GetString("SW_RankingType_LastNOfColumns")))
                {
                    return new TRankingType(RankingType.LastNOfColumns);
                }
                if (sValue.Equals(TheResources.GetString("SW_RankingType_TopNOfTable")))
                {
                    return new TRankingType(RankingType.TopNOfTable);
                }
                if (sValue.Equals(TheResources.GetString("SW_RankingType_LastNOfTable")))
                {
                    return new TRankingType(RankingType.LastNOfTable);
                }
                return null;
            }
            /// <summary>
            /// Values not among the seven listed cases display as empty text.
            /// </summary>
            public static implicit operator string(TRankingType value)
            {
                switch ((RankingType)value)
                {
                    case RankingType.NoRanking: return TheResources.GetString("SW_RankingType_NoRanking");
                    case RankingType.TopNOfRows: return TheResources.GetString("SW_RankingType_TopNOfRows");
                    case RankingType.LastNOfRows: return TheResources.GetString("SW_RankingType_LastNOfRows");
                    case RankingType.TopNOfColumns: return TheResources.GetString("SW_RankingType_TopNOfColumns");
                    case RankingType.LastNOfColumns: return TheResources.GetString("SW_RankingType_LastNOfColumns");
                    case RankingType.TopNOfTable: return TheResources.GetString("SW_RankingType_TopNOfTable");
                    case RankingType.LastNOfTable: return TheResources.GetString("SW_RankingType_LastNOfTable");
                    default: return "";
                }
            }
            public static implicit operator TRankingType(RankingType value)
            {
                return new TRankingType(value);
            }
            public static implicit operator RankingType(TRankingType value)
            {
                return value.eValue;
            }
            RankingType eValue;
        }

        /// <summary>
        /// Pick-list converter for RankingType rows, limited to the seven wrapped values below.
        /// </summary>
        internal sealed class RankingTypeTypeConverter : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                return base.CanConvertFrom(context, sourceType);
            }
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (value is string)
                {
                    return (TRankingType)(string)value;
                }
                return base.ConvertFrom(context, culture, value);
            }
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(TRankingType))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string) && value is TRankingType)
                {
                    return (string)(TRankingType)value;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
            /// <summary>
            /// Drop-down order: no ranking first, then top and last N by rows, by columns, and by
            /// the whole table.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(new ArrayList
                {
                    (TRankingType)RankingType.NoRanking,
                    (TRankingType)RankingType.TopNOfRows,
                    (TRankingType)RankingType.LastNOfRows,
                    (TRankingType)RankingType.TopNOfColumns ,
                    (TRankingType)RankingType.LastNOfColumns ,
                    (TRankingType)RankingType.TopNOfTable,
                    (TRankingType)RankingType.LastNOfTable,
                });
            }
        }
        /// <summary>
        /// Modal editor behind the exception-reporting row. The grid shows a button that opens the
        /// exception reporting dialog for the selected view.
        /// </summary>
        public class ExceptionReportingEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }
            /// <summary>
            /// Whatever happens in the dialog, this method returns the value it was given, so the
            /// grid records no change to this row. The dialog's result is not read.
            /// </summary>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // Copy the value here so that if the user cancels the form
                // we do not get updates.
                object theValue = value;
                // The dialog opens only when the row being edited is the one whose name came from
                // the same exception-reporting resource key that the descriptor was built with.
                if (context.PropertyDescriptor.Name.Equals(TheResources.GetString("SW_Name_ExceptionReporting")))
                {
                    ViewGroup CurrentObj = context.Instance as ViewGroup;
                    if (CurrentObj != null)
                    {
                        // The dialog gets the application object, the view, the cube and the
                        // workbook color set of the ViewGroup. ShowDialog is called without an
                        // owner, and ShowInTaskbar is false so no extra taskbar button appears.
                        ExceptionReportingDialog dlg = new ExceptionReportingDialog(ObjectProperties.ApplicationConnection.Parent, CurrentObj.view, CurrentObj.cube, CurrentObj.GetExcelColors());
                        dlg.ShowInTaskbar = false;
                        dlg.ShowDialog();
                    }
                }
                return theValue;
            }
        }
        /// <summary>
        /// Modal editor for the MDX row. It shows the current MDX statement in the custom data
        /// dialog set to MDX mode.
        /// </summary>
        public class MdxEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }
            /// <summary>
            /// The statement is placed into a new one-item custom data collection, and nothing is
            /// read back after the dialog closes. The original value is always returned, so the
            /// ViewGroup's statement stays as it was.
            /// </summary>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                if (context.PropertyDescriptor.Name.Equals(TheResources.GetString("SW_Name_MDX")))
                {
                    ViewGroup CurrentObj = context.Instance as ViewGroup;
                    if (CurrentObj != null)
                        using (CustomDataDialog CDialog = new CustomDataDialog(ObjectProperties.ApplicationConnection))
                        {
                            CDialog.SetStyleMDXEditor(true);
                            // The item has an empty ID and the MDX type, and its text is the
                            // ViewGroup's current statement, so the dialog opens already showing
                            // that query.
                            CustomData tempCustomData = new CustomData();
                            tempCustomData.ID = "";
                            tempCustomData.Type = CustomDataType.MDX;
                            tempCustomData.Text = CurrentObj.mdxStatement;
                            CustomDataCollection coll = new CustomDataCollection();
                            coll.Add(tempCustomData);
                            CDialog.CustomDataCollection = coll;
                            // The application's main window is the dialog's owner. The using block
                            // disposes the dialog once it closes.
                            CDialog.ShowDialog(ObjectProperties.ApplicationConnection.Parent.MainWindow);
                        }
                }
                return value;
            }
        }
        /// <summary>
        /// Drop-down color editor for the color rows. The grid draws each row's value as a filled
        /// swatch.
        /// </summary>
        public class ColorDropDownEditor : UITypeEditor
        {
            public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.DropDown;
            }
            /// <summary>
            /// Opens a color window at the mouse position, seeded with the workbook colors and the
            /// current color. The value passed in must be a boxed Color because it is unboxed
            /// without a check. A new color comes back only when the window closes with OK.
            /// </summary>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                if (context != null)
                {
                    ViewGroup CurrentObj = context.Instance as ViewGroup;
                    if (CurrentObj != null)
                    {
                        Point Point = Control.MousePosition;
                        MyColorDialog MyColorDialog = new MyColorDialog(Point.X, Control.MousePosition.Y, CurrentObj.GetExcelColors(), (Color)value);
                        MyColorDialog.Show();
                        // The window is shown modeless, so this loop keeps the message queue
                        // running with DoEvents and sleeps 50 ms between passes until the window
                        // hides itself. That returns control to the grid only after the user has
                        // chosen.
                        while (MyColorDialog.Visible)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(50);
                        }
                        MyColorDialog.Close();
                        // Any result other than OK falls through and returns the original value,
                        // so cancelling leaves the color unchanged.
                        if (MyColorDialog.DialogResult == DialogResult.OK)
                            return MyColorDialog.Color;
                    }
                }
                return value;
            }
            public override bool GetPaintValueSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// After the base painting, the whole swatch rectangle is filled with the row's Color,
            /// so e.Value must be a Color.
            /// </summary>
            public override void PaintValue(PaintValueEventArgs e)
            {
                base.PaintValue(e);
                e.Graphics.FillRectangle(new SolidBrush((Color)e.Value), e.Bounds);
            }
        }
        #endregion
        #region Nested Classes
        /// <summary>
        /// Read-only row showing the display name of the ViewGroup's cube. SetValue ignores any
        /// input.
        /// </summary>
        private class CubeNamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public CubeNamePropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_CubeName"), typeof(string))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_CubeName");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }
            /// <summary>
            /// The component is cast straight to ViewGroup, so this row works only for ViewGroup
            /// instances, even though it is declared for AdhocBaseGroup.
            /// </summary>
            public override object GetValue(object component)
            {
                return ((ViewGroup)component).cube.DisplayName;
            }
            public override void SetValue(object component, object value)
            {
            }

        }
        /// <summary>
        /// Read-only row showing the unique name of the database alias that owns the cube.
        /// </summary>
        private class AliasNamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public AliasNamePropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_AliasName"), typeof(string))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_AliasName");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }
            public override object GetValue(object component)
            {
                // The value is taken from the cube's parent alias, the same object that
                // GetProperties asks for capabilities.
                return ((ViewGroup)component).cube.Parent.UniqueName;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// MDX statement row. It is read-only in the grid, and its editor only displays the
        /// statement.
        /// </summary>
        private class MDXStatementPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public MDXStatementPropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_MDX"), typeof(string))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_MDX_View");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// The editor is created whatever base type is asked for, so the grid offers the MDX
            /// dialog button on this row.
            /// </summary>
            public override object GetEditor(Type editorBaseType)
            {
                return new ViewTypeConverter.MdxEditor();
            }
            public override object GetValue(object component)
            {
                return ((ViewGroup)component).mdxStatement;
            }
            public override void SetValue(object component, object value)
            {
            }
        }
        /// <summary>
        /// Editable formatting-type row. It is declared as FormattingType, but its values travel
        /// through the grid as TFormattingType wrappers.
        /// </summary>
        private class FormattingTypePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public FormattingTypePropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_FormattingType"), typeof(FormattingType))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_FormattingType");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Formatting");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// A new pick-list converter on each request gives the row a drop-down of the three
            /// localized labels.
            /// </summary>
            public override TypeConverter Converter
            {
                get
                {
                    return new FormattingTypeTypeConverter();
                }
            }
            /// <summary>
            /// The stored enum is wrapped so the converter can label it. For example,
            /// UseClientFormatting is shown as the text of the
            /// SW_FormattingType_UseClientFormatting resource.
            /// </summary>
            public override object GetValue(object component)
            {
                return (TFormattingType)((ViewGroup)component).view.ViewDefinition.Formatting.Type;
            }
            /// <summary>
            /// The incoming value is cast to the wrapper and then unwrapped to the enum by the
            /// implicit operator. Only a value produced by FormattingTypeTypeConverter.ConvertFrom
            /// or GetStandardValues fits this cast.
            /// </summary>
            public override void SetValue(object component, object value)
            {     
                View view = ((ViewGroup)component).view; 
                ViewDefinition ViewDef = view.ViewDefinition;

                ViewDef.Formatting.Type = (TFormattingType)value;
                // FireEvent is called after the new type has been stored, so the view is signalled
                // while the setting already holds its new value.
                ViewDef.Formatting.FireEvent(view);
            }
        }

        /// <summary>
        /// Boolean row for transposing the view. The value is carried in TBoolean form and
        /// converted by BooleanTypeConverter.
        /// </summary>
        private class TransposedPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public TransposedPropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_Transposed"), typeof(bool))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_Transposed");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Presentation");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override TypeConverter Converter
            {
                get
                {
                    return new BooleanTypeConverter();
                }
            }
            /// <summary>
            /// The Transposed flag is cast to TBoolean for the grid, and SetValue casts the grid's
            /// value back the same way before storing it.
            /// </summary>
            public override object GetValue(object component)
            {
                return (TBoolean)((ViewGroup)component).view.ViewDefinition.Presentation.Transposed;
            }
            public override void SetValue(object component, object value)
            {
                View view = ((ViewGroup)component).view;
                ViewDefinition ViewDef = view.ViewDefinition;

                ViewDef.Presentation.Transposed = (TBoolean)value;
                // Presentation changes are all signalled through the Presentation section's
                // FireEvent, called after the write.
                ViewDef.Presentation.FireEvent(view);
            }
        }

        /// <summary>
        /// Boolean row for visual totals, shown only when the data source supports presentation. It
        /// reads and writes the view definition the same way as the transposed row.
        /// </summary>
        private class VisualTotalsPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {       
            public VisualTotalsPropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_VisualTotals"), typeof(bool))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_VisualTotals");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Presentation");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override TypeConverter Converter
            {
                get
                {
                    return new BooleanTypeConverter();
                }
            }
            public override object GetValue(object component)
            {
                return (TBoolean)((ViewGroup)component).view.ViewDefinition.Presentation.VisualTotals;
            }
            public override void SetValue(object component, object value)
            {
                View view = ((ViewGroup)component).view;
                ViewDefinition ViewDef = view.ViewDefinition;
                ViewDef.Presentation.VisualTotals = (TBoolean)value;
                ViewDef.Presentation.FireEvent(view);
            }
        }

        /// <summary>
        /// Result-type row, shown only with presentation support. It uses the ResultType wrapper
        /// and pick list, and a stored PercentOfRows appears as its localized label.
        /// </summary>
        private class ResultTypePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public ResultTypePropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_ResultType"), typeof(ResultType))
            {
            }
            
            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_ResultType");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Presentation");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override TypeConverter Converter
            {
                get
                {
                    return new ResultTypeTypeConverter();
                }
            }
            public override object GetValue(object component)
            {
                return (TResultType)((ViewGroup)component).view.ViewDefinition.Presentation.ResultType;
            }
            /// <summary>
            /// The value must be a TResultType from the converter. The cast unwraps it to
            /// ResultType before storing it, and Presentation then fires the change.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                View view = ((ViewGroup)component).view;
                ViewDefinition ViewDef = view.ViewDefinition;
                ViewDef.Presentation.ResultType = (TResultType)value;
                ViewDef.Presentation.FireEvent(view);
            }
        }
        /// <summary>
        /// Foreground color of subtotals. The value is the SystemColor of the stored color object,
        /// and the color drop-down editor changes it.
        /// </summary>
        private class FColorSubTotalsPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {   
            public FColorSubTotalsPropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_FColorSubTotals"), typeof(Color))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_FColorSubTotals");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Presentation");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Every color row returns a new ColorDropDownEditor, which gives the swatch and the
            /// pop-up color window.
            /// </summary>
            public override object GetEditor(Type editorBaseType)
            {
                return new ViewTypeConverter.ColorDropDownEditor();
            }
           
            /// <summary>
            /// Only the SystemColor of the stored color object is exposed, so the grid works with a
            /// plain Color.
            /// </summary>
            public override object GetValue(object component)
            {
                return ((ViewGroup)component).view.ViewDefinition.Presentation.FColorSubTotals.SystemColor;
            }
            /// <summary>
            /// The chosen Color is assigned to the existing color object's SystemColor, and then
            /// the presentation change is signalled.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                View view = ((ViewGroup)component).view;
                ViewDefinition ViewDef = view.ViewDefinition;
                ViewDef.Presentation.FColorSubTotals.SystemColor = (Color)value;
                ViewDef.Presentation.FireEvent(view);               
            }
        }
        /// <summary>
        /// Background color of subtotals. Apart from the field it uses, it works the same as the
        /// foreground row above.
        /// </summary>
        private class BColorSubTotalsPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {  
            public BColorSubTotalsPropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_BColorSubTotals"), typeof(Color))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_BColorSubTotals");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Presentation");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                return new ViewTypeConverter.ColorDropDownEditor();
            }
            public override object GetValue(object component)
            {
                return ((ViewGroup)component).view.ViewDefinition.Presentation.BColorSubTotals.SystemColor;
            }
            public override void SetValue(object component, object value)
            {
                View view = ((ViewGroup)component).view;
                ViewDefinition ViewDef = view.ViewDefinition;
                ViewDef.Presentation.BColorSubTotals.SystemColor = (Color)value;
                ViewDef.Presentation.FireEvent(view);               
            }
        }


        private class MultipleItemSlicersPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {        
            public MultipleItemSlicersPropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_MultipleItemSlicer"), typeof(bool))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_MultipleItemSlicer");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Presentation");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override TypeConverter Converter
            {
                get
                {
                    return new BooleanTypeConverter();
                }
            }
            public override object GetValue(object component)
            {
                return (TBoolean)((ViewGroup)component).view.ViewDefinition.Presentation.MultipleItemSlicers;
            }
            public override void SetValue(object component, object value)
            {
                View view = ((ViewGroup)component).view;
                ViewDefinition ViewDef = view.ViewDefinition;
                ViewDef.Presentation.MultipleItemSlicers = (TBoolean)value;
                ViewDef.Presentation.FireEvent(view);
            }
        } 

        /// <summary>
        /// Ranking type row, shown only when the data source supports ranking. It uses the
        /// seven-value RankingType pick list.
        /// </summary>
        private class RankingTypePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public RankingTypePropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_RankingType"), typeof(RankingType))
            {
            }
            
            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_RankingType");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Ranking");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override TypeConverter Converter
            {
                get
                {
                    return new RankingTypeTypeConverter();
                }
            }
            public override object GetValue(object component)
            {
                return (TRankingType)((ViewGroup)component).view.ViewDefinition.Ranking.Type;
            }
            /// <summary>
            /// The value is unwrapped from TRankingType and stored in the Ranking section.
            /// Ranking's own FireEvent is called here, not the presentation one.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                View view = ((ViewGroup)component).view;
                ViewDefinition ViewDef = view.ViewDefinition;
                ViewDef.Ranking.Type = (TRankingType)value;
                ViewDef.Ranking.FireEvent(view);
            }

            }
        /// <summary>
        /// Integer row for the number of ranked items. It sets no converter, so the grid uses the
        /// standard converter for int.
        /// </summary>
        private class RankingCountPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public RankingCountPropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_RankingCount"), typeof(int))
            {
            }
                    
            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_RankingCount");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Ranking");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override object GetValue(object component)
            {
                return ((ViewGroup)component).view.ViewDefinition.Ranking.Count;
            }
            public override void SetValue(object component, object value)
            {
                View view = ((ViewGroup)component).view;
                ViewDefinition ViewDef = view.ViewDefinition;
                // The value is unboxed as an int, then the Ranking section fires so the view sees
                // the new count.
                ViewDef.Ranking.Count = (int)value;
                ViewDef.Ranking.FireEvent(view);
            }


        }

        /// <summary>
        /// Foreground color of ranked values, in the Ranking category. Its change goes through
        /// Ranking.FireEvent.
        /// </summary>
        private class FColorRankedValuesPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public FColorRankedValuesPropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_FColorRankedValues"), typeof(Color))
            {
            }
            
            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_FColorRankedValues");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Ranking");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                return new ViewTypeConverter.ColorDropDownEditor();
            }
            public override object GetValue(object component)
            {
                return ((ViewGroup)component).view.ViewDefinition.Ranking.FColorRankedValues.SystemColor;
            }
            public override void SetValue(object component, object value)
            {
                View view = ((ViewGroup)component).view;
                ViewDefinition ViewDef = view.ViewDefinition;
                ViewDef.Ranking.FColorRankedValues.SystemColor = (Color)value;
                ViewDef.Ranking.FireEvent(view);
            }
        }

        /// <summary>
        /// Background color of ranked values. Apart from the field it uses, it works the same as
        /// the foreground row above.
        /// </summary>
        private class BColorRankedValuesPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public BColorRankedValuesPropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_BColorRankedValues"), typeof(Color))
            {
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_BColorRankedValues");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_Ranking");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                return new ViewTypeConverter.ColorDropDownEditor();
            }
            public override object GetValue(object component)
            {
                return ((ViewGroup)component).view.ViewDefinition.Ranking.BColorRankedValues.SystemColor;
            }
            public override void SetValue(object component, object value)
            {
                View view = ((ViewGroup)component).view;
                ViewDefinition ViewDef = view.ViewDefinition;
                ViewDef.Ranking.BColorRankedValues.SystemColor = (Color)value;
                ViewDef.Ranking.FireEvent(view);
            }
          }

        /// <summary>
        /// Button-only row for exception reporting. It has no stored value, and its editor opens
        /// the exception dialog.
        /// </summary>
        private class ExceptionReportingPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            public ExceptionReportingPropertyDescriptor()
                : base(typeof(AdhocBaseGroup), TheResources.GetString("SW_Name_ExceptionReporting"), typeof(string))
            {
            }
            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_ExceptionReporting");
                }
            }
            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }
            public override bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                return new ViewTypeConverter.ExceptionReportingEditor();
            }
            /// <summary>
            /// The row has no value of its own, so it always shows empty, and SetValue below does
            /// nothing.
            /// </summary>
            public override object GetValue(object component)
            {
                return null;
            }
            public override void SetValue(object component, object value)
            {
            }
        }
        /// <summary>
        /// Report name row. It reads and writes the report captured when GetProperties ran, not the
        /// component the grid passes in.
        /// </summary>
        private class NamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            /// <summary>
            /// The converter is kept so this row can read CachedPermission, and the report is the
            /// object whose name it shows and changes.
            /// </summary>
            private ViewTypeConverter _parent; private IExcelReport _type;
            public NamePropertyDescriptor(ViewTypeConverter _parent, IExcelReport _type)
                : base(typeof(ViewGroup), TheResources.GetString("Name_Name"), typeof(string)) { this._parent = _parent; this._type = _type; }
            public override string Description { get { return TheResources.GetString("Description_Name"); } }
            public override string Category { get { return TheResources.GetString("Category_Report"); } }
            public override bool IsReadOnly
            {
                get
                {
                    // Editable only for a global report whose permission includes the Modify flag.
                    // For example, a global report with only read access gives (perm & Modify) ==
                    // 0, which is not Modify, so the row is read-only.
                    return _type.ReportLocation != ReportLocation.Global || (_parent.CachedPermission & (ObjectPermissionAccess.Modify)) != ObjectPermissionAccess.Modify;
                }
            }
            public override object GetValue(object component) { return _type.LocalizedName; }
            /// <summary>
            /// Cleans the new name, stores it, saves the report, and then shows any queued
            /// messages.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                // The grid's value is turned into text with this row's converter, which for a
                // string row is the standard string converter.
                string newName = Converter.ConvertToString(value);
                // Null, empty or whitespace-only input is ignored, so the report keeps its current
                // name.
                if (string.IsNullOrEmpty(newName) || newName.Trim().Length == 0)
                    return;

                // Each character that is not allowed in a file name becomes an underscore. For
                // example, "Sales/Q1" becomes "Sales_Q1".
                char[] chars = Path.GetInvalidFileNameChars();
                foreach (char ch in chars)
                    if (newName.Contains(new char[] { ch }))
                        newName = newName.Replace(ch, '_');
                if (newName.StartsWith("&:"))
                    newName = "_" + newName.TrimStart("&:".ToCharArray());
                // The name is assigned before Update saves the report. Messages raised while
                // saving are then checked on the message stack reached through the report's parent
                // chain.
                _type.LocalizedName = newName;
                _type.Update();
                // If saving left any messages on the stack, the application shows them to the
                // user.
                if (_type.Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Count > 0)
                {
                    ObjectProperties.ApplicationConnection.Parent.Messages.ShowStack();
                }
            }
        }
        /// <summary>
        /// Unique name row. Its edit handling matches the name row: the same cleaning, save and
        /// message display.
        /// </summary>
        private class UniqueNamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private ViewTypeConverter _parent; private IExcelReport _type;
            public UniqueNamePropertyDescriptor(ViewTypeConverter _parent, IExcelReport _type)
                : base(typeof(IExcelAdhocReportPropertiesBase), TheResources.GetString("Name_UniqueName"), typeof(string)) { this._parent = _parent; this._type = _type; }
            public override string Description { get { return TheResources.GetString("Description_UniqueName"); } }
            public override string Category { get { return TheResources.GetString("Category_Report"); } }
            public override bool IsReadOnly
            {
                get
                {
                    // Unlike the name row, editing depends only on the report being global. There
                    // is no Modify permission check.
                    return _type.ReportLocation != ReportLocation.Global;
                }
            }
            public override object GetValue(object component) { return _type.UniqueName; }
            /// <summary>
            /// The same steps as the name row's SetValue, except the cleaned text goes into
            /// UniqueName.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                string newName = Converter.ConvertToString(value);
                if (string.IsNullOrEmpty(newName) || newName.Trim().Length == 0)
                    return;

                char[] chars = Path.GetInvalidFileNameChars();
                foreach (char ch in chars)
                    if (newName.Contains(new char[] { ch }))
                        newName = newName.Replace(ch, '_');
                if (newName.StartsWith("&:"))
                    newName = "_" + newName.TrimStart("&:".ToCharArray());
                _type.UniqueName = newName;
                _type.Update();
                if (_type.Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Count > 0)
                {
                    ObjectProperties.ApplicationConnection.Parent.Messages.ShowStack();
                }
            }
        }
        /// <summary>
        /// Read-only row showing the report's unique path.
        /// </summary>
        private class FullPathPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private ViewTypeConverter _parent; private IExcelReport _type;
            public FullPathPropertyDescriptor(ViewTypeConverter _parent, IExcelReport _type)
                : base(typeof(IExcelAdhocReportPropertiesBase), TheResources.GetString("Name_FullPath"), typeof(string)) { this._parent = _parent; this._type = _type; }
            public override string Description { get { return TheResources.GetString("Description_FullPath"); } }
            public override string Category { get { return TheResources.GetString("Category_Report"); } }
            public override bool IsReadOnly { get { return true; } }
            public override object GetValue(object component) { return _type.UniquePath; }
            public override void SetValue(object component, object value)
            {
            }
        }
        /// <summary>
        /// Report description row. Whether it can be edited depends on the report type, its
        /// location and the Modify permission.
        /// </summary>
        private class DescriptionPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private ViewTypeConverter _parent; private IExcelReport _type;
            public DescriptionPropertyDescriptor(ViewTypeConverter _parent, IExcelReport _type)
                : base(typeof(ViewGroup), TheResources.GetString("Name_Description"), typeof(string)) { this._parent = _parent; this._type = _type; }
            public override string Description { get { return TheResources.GetString("Description_Description"); } }
            public override string Category { get { return TheResources.GetString("Category_Report"); } }
            public override bool IsReadOnly
            {
                get
                {
                    bool baseRes = false;
                    // Only the three Excel report types look at the location, and they are
                    // read-only when the location is ExcelApp. Every other type skips this test.
                    if (_type.Type == ReportType.ExcelReport || _type.Type == ReportType.ExcelApp || _type.Type == ReportType.ExcelSheet)
                        baseRes = _type.ReportLocation == ReportLocation.ExcelApp;
                    // Even when the location allows editing, the row stays read-only unless the
                    // cached permission includes Modify.
                    return baseRes || (_parent.CachedPermission & (ObjectPermissionAccess.Modify)) != ObjectPermissionAccess.Modify;
                }
            }
            public override object GetValue(object component) { return _type.Description; }
            public override void SetValue(object component, object value)
            {
                // The value is cast straight to string and stored with no trimming or character
                // cleaning, then the report is saved.
                _type.Description = (string)value;
                _type.Update();
            }
        }
        /// <summary>
        /// Read-only row showing the report's writeback mode.
        /// </summary>
        private class AllowWritebackPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private ViewTypeConverter _parent; private IExcelReport _type;
            public AllowWritebackPropertyDescriptor(ViewTypeConverter _parent, IExcelReport _type)
                : base(typeof(ViewGroup), TheResources.GetString("Name_AllowWriteback"), typeof(WritebackMode)) { this._parent = _parent; this._type = _type; }
            public override string Description { get { return TheResources.GetString("Description_AllowWriteback"); } }
            public override string Category { get { return TheResources.GetString("Category_Report"); } }

            public override bool IsReadOnly { get { return true; } }

            public override TypeConverter Converter
            {
                get
                {
                    return new WritebackTypeConverter();
                }
            }
            /// <summary>
            /// The mode is wrapped in a new AllowWriteback object each time, and
            /// WritebackTypeConverter is the converter this row supplies for it.
            /// </summary>
            public override object GetValue(object component) { return new AllowWriteback(_type.WritebackMode); }
            public override void SetValue(object component, object value)
            { }
        }

        #endregion
    }
    #endregion
}
