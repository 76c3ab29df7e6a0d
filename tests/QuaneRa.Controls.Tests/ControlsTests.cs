/*
 * Drives the ListViewTree control and its ListDocTree and ListDocBox documents. TestTree calls the
 * control's own mouse and key handlers, so clicks and keys arrive as window messages would. Show
 * hosts the control in a visible form and pumps messages so layout and row sizes are real before
 * any click. Click positions come from Indent and RowHeight: a top-level expand box lies in the
 * first indent, and a node's text starts one indent further in per level. Document-only tests
 * cover removing a node alone, sorting by user data, and refusing a node structure that skips a
 * level without adding any part of it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls;
using Xunit;

namespace QuaneRa.Controls.Tests
{
    public class ControlsTests
    {
        /// <summary>Hands mouse clicks and keys to the view as the window messages would.</summary>
        private sealed class TestTree : ListViewTree
        {
            public void Click(int x, int y)
            {
                // One left click at client coordinates; both handlers run, so whichever of them
                // acts sees the click.
                var e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }

            public void Key(Keys key)
            {
                OnKeyDown(new KeyEventArgs(key));
            }
        }

        private static Form Show(Control view)
        {
            // The view fills a fixed 300×200 client area.
            var form = new Form { ClientSize = new Size(300, 200) };
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);
            form.Show();
            // Pending messages are processed so the form is shown and laid out before the test
            // goes on.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Renders the control to a bitmap and reports whether any pixel in the area differs from
        /// the one just inside its top-right corner, which is taken as the background.
        /// </summary>
        private static bool HasDrawnPixels(Control view, Rectangle area)
        {
            using (var bitmap = new Bitmap(view.Width, view.Height))
            {
                view.DrawToBitmap(bitmap, new Rectangle(Point.Empty, view.Size));
                // For the area (Indent, 0, 100, row) this samples x = Indent + 99, y = 1.
                Color background = bitmap.GetPixel(area.Right - 1, area.Top + 1);
                for (int x = area.Left; x < area.Right; x++)
                    for (int y = area.Top; y < area.Bottom; y++)
                        if (bitmap.GetPixel(x, y) != background)
                            return true;
            }
            return false;
        }

        [Fact]
        public void TreeShowsItsNodesExpandsAndSelectsByMouse()
        {
            // Without a caption or border, row 0 starts at client y = 0, which the click positions
            // rely on.
            var tree = new TestTree { Caption = false, BorderStyle = BorderStyle.None };
            var doc = (ListDocTree)tree.UsedDocument;
            ITreeNode europe = doc.RootNode.AddChild("Europe", true, 0);
            ITreeNode prague = europe.AddChild("Prague", false, 1);
            doc.RootNode.AddChild("Asia", false, 0);

            var opened = new List<string>();
            var selected = new List<string>();
            tree.BranchOpened += (s, e) => opened.Add(e.Node.Text);
            tree.SelectionChanged += (s, e) => selected.Add(e.Node.Text);

            using (Show(tree))
            {
                int row = tree.RowHeight;
                // Only Europe and Asia show while Europe is closed.
                Assert.Equal(2, doc.VisibleCount);
                Assert.Same(europe, tree.FirstVisibleNode);
                Assert.True(HasDrawnPixels(tree, new Rectangle(tree.Indent, 0, 100, row)), "the first row shows its text");

                // The expand box of a top-level node stands in the first indent.
                tree.Click(tree.Indent / 2, row / 2);
                Assert.True(europe.Opened);
                Assert.Equal(new[] { "Europe" }, opened);
                // Opening Europe shows Prague, so 3 rows are visible.
                Assert.Equal(3, doc.VisibleCount);

                // The child's text starts two indents in, in the second row.
                tree.Click(2 * tree.Indent + 10, row + row / 2);
                Assert.True(prague.Selected);
                Assert.True(prague.Active);
                // SelectionChanged fired once, for Prague.
                Assert.Equal(new[] { "Prague" }, selected);

                // Clicking the expand box again closes the branch.
                tree.Click(tree.Indent / 2, row / 2);
                Assert.False(europe.Opened);
                Assert.Equal(2, doc.VisibleCount);
            }
        }

        [Fact]
        public void KeysMoveTheSelectionAndARefusedChangeKeepsIt()
        {
            var tree = new TestTree { Caption = false, BorderStyle = BorderStyle.None };
            var doc = (ListDocTree)tree.UsedDocument;
            ITreeNode first = doc.RootNode.AddChild("First", true, 0);
            ITreeNode child = first.AddChild("Child", false, 1);
            ITreeNode second = doc.RootNode.AddChild("Second", false, 0);

            using (Show(tree))
            {
                // The tree moves by keys only from an active node.
                tree.Key(Keys.Down);
                Assert.False(first.Selected);
                // One indent plus 10 lands on First's text in the first row.
                tree.Click(tree.Indent + 10, tree.RowHeight / 2);
                Assert.True(first.Selected && first.Active);

                tree.Key(Keys.Right);
                Assert.True(first.Opened);

                // Down moves the selection to the child and clears it from the parent.
                tree.Key(Keys.Down);
                Assert.True(child.Selected && child.Active);
                Assert.False(first.Selected);

                tree.Key(Keys.Left);
                Assert.True(first.Selected);

                // The handler refuses any change that would select Second.
                tree.SelectionChanging += (s, e) => e.CancelAction = e.Node == second;
                // End aims at the last visible node, Second, and the refusal keeps First selected
                // and active.
                tree.Key(Keys.End);
                Assert.False(second.Selected);
                Assert.True(first.Selected && first.Active);
            }
        }

        [Fact]
        public void ANodeRemovedAloneHandsItsChildrenToItsParent()
        {
            var doc = new ListDocTree();
            ITreeNode europe = doc.RootNode.AddChild("Europe", true, 0);
            ITreeNode prague = europe.AddChild("Prague", false, 1);
            ITreeNode vienna = europe.AddChild("Vienna", false, 1);
            doc.RootNode.AddChild("Asia", false, 0);

            // Only Europe is removed, and Prague and Vienna take its place: the root goes from 2
            // children to 2 - 1 + 2 = 3.
            doc.RootNode.RemoveChild(0, false);

            Assert.Equal(3, doc.RootNode.ChildCount);
            Assert.Same(prague, doc.RootNode[0]);
            Assert.Same(vienna, doc.RootNode[1]);
            Assert.Equal(1, vienna.Index);
            // Vienna now sits at index 1 on level 0, one level up from where it was.
            Assert.Equal(0, vienna.Level);
        }

        [Fact]
        public void SortingByUserDataComparesTheUserData()
        {
            var doc = new ListDocTree();
            // The last argument is the user data the sort compares: a 3, b 1, c 2.
            doc.RootNode.AddChild("a", false, 0, 3);
            doc.RootNode.AddChild("b", false, 0, 1);
            doc.RootNode.AddChild("c", false, 0, 2);

            INodeCollection nodes = doc.RootNode.GetChilds(false);
            nodes.Sort(SortType.UserDataComparer);

            // Ascending user data gives b (1), c (2), a (3); the indexer returns an object, hence
            // the cast.
            Assert.Equal(new[] { "b", "c", "a" }, new[] { 0, 1, 2 }.Select(i => ((ITreeNode)nodes[i]).Text));
        }

        [Fact]
        public void ANodesStructureThatSkipsALevelIsRefused()
        {
            var box = new ListDocBox();
            // Level 0 followed by level 2 skips level 1, so nothing is added.
            Assert.False(box.AddNodesStructure(new[] { new TreeItemDataExt(0, "A"), new TreeItemDataExt(2, "B") }));
            Assert.Equal(0, box.RootNode.ChildCount);

            var tree = new ListDocTree { AllowSubControls = true, ShareSubControls = true };
            // A tree with shared sub-controls also refuses a structure whose first item is at
            // level 1, and adds nothing.
            Assert.False(tree.AddNodesStructure(new[] { new TreeItemDataExt2(1, "A", null, null) }));
            Assert.Equal(0, tree.RootNode.ChildCount);
        }
    }
}
