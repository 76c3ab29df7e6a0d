using System.Windows.Forms;
using Xunit;

namespace EltaNor.Controls.Tests
{
    public class BrowserControlsTests
    {
        private enum Command { Refresh = 3, Filter = 7 }

        // The browsers' toolbar: its buttons are found by their command id, and a clicked command reaches the handler as that id.
        [Fact]
        public void ToolbarFindsButtonsByIdAndRoutesCommands()
        {
            Command routed = 0;
            var toolbar = new ListViewToolbar<Command>(c => { routed = c; return true; });
            toolbar.Builder.AddButton(Command.Refresh, 1, "Refresh");
            toolbar.Builder.AddButton(Command.Filter, 2, "Filter");

            toolbar.EnableButton(Command.Filter, false);

            var buttons = new System.Collections.Generic.List<ToolStripButton>();
            for (var e = toolbar.GetEnumerator(); e.MoveNext(); ) buttons.Add((ToolStripButton)e.Current);
            Assert.Equal(2, buttons.Count);
            Assert.True(buttons[0].Enabled);
            Assert.False(buttons[1].Enabled);
            Assert.True(toolbar.OnCommand((int)Command.Filter, 0));
            Assert.Equal(Command.Filter, routed);
            Assert.False(toolbar.OnCommand(-1, 0));
        }

        // The search bar keeps the column searched in when the browser sets its columns again in another order.
        [Fact]
        public void SearchBarKeepsSelectedColumnAcrossReorder()
        {
            using (var bar = new SearchBar())
            {
                bar.SetColumns(new[] { Column("caption"), Column("uname") });
                Assert.Equal("caption", bar.SelectedColumn.UniqueName);

                bar.SetColumns(new[] { Column("UNAME"), Column("Caption") });
                Assert.Equal("Caption", bar.SelectedColumn.UniqueName);
            }
        }

        private static SearchBar.ColumnInfo Column(string name)
        {
            return new SearchBar.ColumnInfo { Caption = name, UniqueName = name };
        }
    }
}
