using System.ComponentModel;
using System.Globalization;
using System.Threading;
using EvroLix.SpreadsheetDialogs.Common;
using Xunit;

namespace EvroLix.SpreadsheetDialogs.Tests
{
    // 172's editing controls given the values a stored object hands them.
    [Collection("Spreadsheet dialogs")]
    public class ControlValueTests
    {
        [Fact]
        public void LineWidthBelowTheSpinnerMinimumFallsBackToOnePoint()
        {
            using (LineWidthControl control = new LineWidthControl())
            {
                control.LineWidth = 0.1f;
                Assert.Equal(1.0f, control.LineWidth);
            }
        }

        [Fact]
        public void ButtonPropertiesKeepTheirTranslatedNamesUnderATurkishCulture()
        {
            // The property grid lists a button's properties through its converter; their resource keys hold an "i", which Turkish
            // upper-cases to a dotted capital.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            try
            {
                ActiveXButtonProperties button = new ActiveXButtonProperties();
                PropertyDescriptor colour = TypeDescriptor.GetConverter(button).GetProperties(button)["BackgroundColor"];
                Assert.Equal("Background color", colour.DisplayName);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
