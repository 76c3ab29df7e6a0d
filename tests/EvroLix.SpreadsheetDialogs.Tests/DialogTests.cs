using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using EvroLix.Forms.Chart;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Chart.Interiors;
using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.ChartForms;
using EvroLix.SpreadsheetDialogs.ColorDialog;
using EvroLix.SpreadsheetDialogs.Sparklines.Controls;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using Xunit;

namespace EvroLix.SpreadsheetDialogs.Tests
{
    // 172's dialogs as the spreadsheet opens them: each is shown, edited the way a user clicks it, and closed.
    // The tests of this assembly share Windows Forms, which must not run on two threads at once.
    [Collection("Spreadsheet dialogs")]
    public class DialogTests
    {
        private static DialogResult ShowAndDo(Form form, Action<Form> edit, string closeButton)
        {
            form.Shown += (s, e) =>
            {
                edit(form);
                ((Button)form.Controls.Find(closeButton, true)[0]).PerformClick();
            };
            return form.ShowDialog();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void ColourDialogReturnsTheChosenColour()
        {
            Color chosen = Color.FromArgb(255, 10, 20, 30);
            using (ColorDlg dlg = new ColorDlg(null))
            {
                dlg.Colors = new ArrayList { Color.White, Color.Black };
                DialogResult result = ShowAndDo(dlg, f => ((ColorDlg)f).ColorChanged(chosen), "buttonOK");

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(chosen, (Color)dlg.Colors[0]);
                Assert.Equal(Color.Black.ToArgb(), ((Color)dlg.Colors[1]).ToArgb());
                // The dialog opened with its screen-colour picker off (a first-focus radio would check itself).
                Assert.False(Find<RadioButton>(dlg, "radioColorPicker").Checked);
            }
        }

        [Fact]
        public void ColourImportOfAWorkbookWithoutColoursReturnsFalse()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "<?xml version=\"1.0\"?><Workbook><Styles /></Workbook>");
                using (ColorDlg dlg = new ColorDlg(null))
                {
                    Task<bool> import = Task.Run(() => dlg.XMLImport(file));
                    Assert.True(import.Wait(TimeSpan.FromSeconds(10)), "the import did not return");
                    Assert.False(import.Result);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FillDialogReturnsTheGradientChosenForTheLayer()
        {
            Fill fill = new Fill();
            InteriorFactory factory = new InteriorFactory(new ColorTableEmpty());
            fill.Interiors.Add(factory.CreateSimple(Color.Red));
            using (FillGradientsForm form = new FillGradientsForm(null))
            {
                form.Initialize(fill, factory);
                DialogResult result = ShowAndDo(form, f => Find<RadioButton>(f, "rbFillGradient").Checked = true, "btnOK");

                Assert.Equal(DialogResult.OK, result);
                Assert.Single(fill.Interiors);
                Assert.IsAssignableFrom<IGradientInterior>(fill.Interiors[0]);
            }
        }

        [Fact]
        public void BorderDialogShowsTheFixedKindOfAGradient()
        {
            InteriorFactory factory = new InteriorFactory(new ColorTableEmpty());
            Border border = new Border { Interior = factory.CreateRadialFixedGradient(), Width = 1 };
            using (EditBorderForm form = new EditBorderForm())
            {
                form.Initialize(border, factory);
                GradientType shown = GradientType.Linear;
                ShowAndDo(form, f => shown = ((GradientValue)Find<ComboBox>(f, "cbGradient").SelectedItem).Type, "btnOK");
                Assert.Equal(GradientType.RadialFixed, shown);
            }
        }

        [Fact]
        public void BorderDialogWithoutFactoryKeepsTheBorderInterior()
        {
            IInteriorDefinition solid = new InteriorFactory(new ColorTableEmpty()).CreateSimple(Color.Red);
            Border border = new Border { Interior = solid, Width = 2 };
            using (EditBorderForm form = new EditBorderForm())
            {
                form.Initialize(border, null);
                Assert.Equal(DialogResult.OK, ShowAndDo(form, f => { }, "btnOK"));
            }
            Assert.Same(solid, border.Interior);
            Assert.Equal(2f, border.Width);
        }

        [Fact]
        public void FillDialogShowsThePatternSettingsInsideTheFormAndReturnsThePattern()
        {
            Fill fill = new Fill();
            InteriorFactory factory = new InteriorFactory(new ColorTableEmpty());
            fill.Interiors.Add(factory.CreateSimple(Color.Red));
            Rectangle formArea = Rectangle.Empty;
            List<Rectangle> placed = new List<Rectangle>();
            using (FillGradientsForm form = new FillGradientsForm(null))
            {
                form.Initialize(fill, factory);
                DialogResult result = ShowAndDo(form, f =>
                {
                    Find<RadioButton>(f, "rbFillPattern").Checked = true;
                    formArea = f.RectangleToScreen(f.ClientRectangle);
                    foreach (Control c in Find<ComboBox>(f, "cbHatchStyle").Parent.Controls)
                        if (c.Visible)
                            placed.Add(c.Parent.RectangleToScreen(c.Bounds));
                }, "btnOK");

                Assert.Equal(DialogResult.OK, result);
                Assert.IsAssignableFrom<IPatternInterior>(fill.Interiors[0]);
            }
            Assert.Equal(11, placed.Count);
            for (int i = 0; i < placed.Count; i++)
            {
                Assert.True(formArea.Contains(placed[i]), placed[i] + " lies outside " + formArea);
                for (int j = i + 1; j < placed.Count; j++)
                    Assert.False(placed[i].IntersectsWith(placed[j]), placed[i] + " overlaps " + placed[j]);
            }
        }

        [Fact]
        public void KpiPresentationTabOffersTheIndicatorSets()
        {
            using (Form form = new Form())
            {
                form.Controls.Add(new EvroLix.SpreadsheetDialogs.KPIDialog.KPIFormulaPresentationTabControl(null, 1033));
                form.Shown += (s, e) => { Find<RadioButton>(form, "rbGraphical").Checked = true; form.Close(); };
                form.ShowDialog();
                Assert.True(Find<Control>(form, "lvGraphics").Enabled);
            }
        }

        [Fact]
        public void SparklineEmptyCellsDropDownReturnsTheChosenSetting()
        {
            using (ControlDropDown dropDown = new ControlDropDown())
            {
                EmptyCellsControl control = new EmptyCellsControl();
                int changes = 0;
                control.DisplayEmptyCellsChanged += (s, e) => changes++;
                dropDown.InnerControl = control;
                dropDown.Show();
                Find<RadioButton>(control, "radioButtonZero").PerformClick();
                Find<CheckBox>(control, "checkBoxDisplayHidden").Checked = true;
                dropDown.Close();

                Assert.Equal(DisplayEmptyCellsAs.Zero, control.DisplayEmptyCellsAs);
                Assert.True(control.DisplayHidden);
                Assert.True(changes > 0);
            }
        }

        [Fact]
        public void SparklineSavedWithAFullyTransparentColourLoadsItTransparent()
        {
            SparklineGroup group = SparklineGroup.CreateColumnSparkline();
            group.Style.ColorAxis = new ColorIndex(2, 1f);

            SparklineGroup loaded = SparklineGroup.Deserialize(group.Serialize());

            Assert.Equal(1f, loaded.Style.ColorAxis.Transparency);
        }

        private class TwoColours : IColorTableCallback
        {
            public IList<Color> GetColors() { return new[] { Color.Red, Color.Blue }; }
        }

        [Fact]
        public void ColourTableFirstReadChecksTheIndexAgainstTheWorkbookPalette()
        {
            ColorTable table = new ColorTable(new TwoColours());

            Assert.Equal(Color.Empty, table[5]);
            Assert.Equal(Color.Blue, table[1]);
        }
    }
}
