/*
 * Edits a view's exception ranges through a dialog built around the ExceptionReporting control.
 * The constructor loads the control with the cube's measures, the given colors and one row per
 * existing range. The + and − buttons add and remove rows in the control only, so the view does
 * not change until OK is clicked. OK clears the view's range array and rebuilds it from every row.
 * It turns the condition and value-type texts shown in each row back into enum values through
 * their positions in fixed text arrays. Cancel closes the dialog and leaves the view as it was.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectProperties.Resources;
using EltaNor.ViewExecutor.ViewObjectModel;
using Color = System.Drawing.Color;
using View = EltaNor.ViewExecutor.ViewObjectModel.View;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Dialog around the ExceptionReporting list: shows the view's exception ranges over the cube's
    /// measures, lets rows be added and removed, and on OK writes the rows back to the view.
    /// </summary>
    public class ExceptionReportingDialog : Form
    {
        private readonly View _view;
        private readonly ExceptionReporting _exceptions;

        public ExceptionReportingDialog(IApplicationContext parent, View view, ICube cube, Color[] colors)
        {
            _view = view;
            // The colors and measures are set in the initializer, so they are in place before any
            // AddException call.
            _exceptions = new ExceptionReporting { Dock = DockStyle.Fill, colors = colors, CubeMeasures = cube.Measures };
            foreach (ExceptionRange range in view.ViewDefinition.ExceptionRanges.ExceptionRange)
                _exceptions.AddException(range);

            var add = new Button { Text = "+" };
            var remove = new Button { Text = "-" };
            // OK has no DialogResult, so the dialog closes only after OkClick has written the
            // ranges and set one.
            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            add.Click += (s, e) => _exceptions.AddException();
            remove.Click += (s, e) => _exceptions.RemoveException();
            ok.Click += OkClick;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            buttons.Controls.AddRange(new Control[] { cancel, ok, remove, add });
            Controls.Add(_exceptions);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = Strings.EXCEPTION_REPORTING_CAPTION;
            StartPosition = FormStartPosition.CenterParent;
            Width = 760;
            Height = 380;
        }

        private void OkClick(object sender, EventArgs e)
        {
            // The texts in the order ExceptionReporting fills its condition and value type lists:
            // a condition's list index is the operator less one, a value type's is its number.
            string[] conditions =
            {
                Strings.CONDITION_EQUAL, Strings.CONDITION_NOT_EQUAL, Strings.CONDITION_LESS, Strings.CONDITION_GREATER,
                Strings.CONDITION_LESS_EQUAL, Strings.CONDITION_GREATER_EQUAL, Strings.CONDITION_BETWEEN, Strings.CONDITION_NOT_BETWEEN
            };
            string[] valueTypes = { Strings.VALUE_TYPE_ABSOLUTE, Strings.VALUE_TYPE_PERCENT };

            ExceptionRangeArray ranges = _view.ViewDefinition.ExceptionRanges.ExceptionRange;
            // The array is rebuilt, not merged, so a row removed in the dialog disappears from the
            // view.
            ranges.Clear();
            for (int i = 0; i < _exceptions.Count; i++)
            {
                // Selecting row i makes it the current row; the property reads that follow take
                // their values from it.
                _exceptions.SetSelection(i, 0);
                // Example: the text CONDITION_LESS sits at index 2, so it becomes operator 3. An
                // unknown condition text gives −1 + 1 = 0, and an unknown value-type text gives
                // −1, which Math.Max raises to 0.
                var range = new ExceptionRange
                {
                    Measure = _exceptions.MeasureUnique,
                    Condition = (ComparisonOperator)(Array.IndexOf(conditions, _exceptions.Condition) + 1),
                    ValueType = (BoundaryType)Math.Max(0, Array.IndexOf(valueTypes, _exceptions.ValueType)),
                    LBound = ParseBound(_exceptions.LowerBound),
                    FColorBegin = _exceptions.BegForClr,
                    BColorBegin = _exceptions.BegBgrClr,
                    FColorEnd = _exceptions.EndForClr,
                    BColorEnd = _exceptions.EndBgrClr
                };
                // The upper bound is read only for Between and NotBetween; for every other
                // condition, UBound keeps the new range's default.
                if (range.Condition == ComparisonOperator.Between || range.Condition == ComparisonOperator.NotBetween)
                    range.UBound = ParseBound(_exceptions.UpperBound);
                ranges.Add(range);
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Parses with the current culture and the Float style, so in a culture with a decimal
        /// comma "1,5" gives 1.5; empty or unreadable text gives 0.
        /// </summary>
        private static double ParseBound(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : 0;
        }
    }
}
