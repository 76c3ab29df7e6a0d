using System.Windows.Forms;
using Xunit;

namespace EltaNor.CollapsiblePanels.Tests
{
    public class CollapsiblePanelTests
    {
        // A fully collapsing panel shrinks to its title (plus border) and gets its height back on expanding;
        // a partially collapsing one keeps its height.
        [Fact]
        public void CollapseShrinksToTitleAndExpandRestores()
        {
            using (var panel = new CollapsiblePanel { BorderStyle = BorderStyle.FixedSingle, Height = 200 })
            {
                int changed = 0;
                panel.PanelExpandStateChanged += (s, e) => changed++;

                panel.PanelExpandState = PanelExpandState.Collapsed;
                Assert.Equal(2 + panel.TitleHeight, panel.Height);
                panel.PanelExpandState = PanelExpandState.Expanded;
                Assert.Equal(200, panel.Height);
                Assert.Equal(2, changed);

                panel.PanelType = PanelType.PartiallyCollapse;
                panel.PanelExpandState = PanelExpandState.Collapsed;
                Assert.Equal(200, panel.Height);
            }
        }
    }
}
