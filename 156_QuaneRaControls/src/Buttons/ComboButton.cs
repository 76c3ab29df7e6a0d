/*
 * A drop-down arrow button for ListViewCombo. It keeps the parent so it can hand painting to the
 * parent's active style. A mouse press inside its area marks it pushed.
 */
using System.Drawing;

namespace QuaneRaControls.Buttons;

internal class ComboButton : AbstractButton
{
    /// <summary>
    /// drawing polygrone for combo box
    /// </summary>
    private static readonly Region ArrowCombo;

    private readonly ListViewCombo parent;

    public ComboButton(ListViewCombo parent) : base(parent, ArrowCombo)
    {
        this.parent = parent;
    }

    static ComboButton()
    {
        var cp = new System.Drawing.Drawing2D.GraphicsPath();
        // Makes a triangle with its base from x=-3 to x=4 at y=-1 and its tip at (0,3), so it
        // points down. The shape is built once in the static constructor and shared by every
        // instance.
        cp.AddPolygon(new Point[] { new Point(-3, -1), new Point(4, -1), new Point(0, 3) });
        ArrowCombo = new Region(cp);
    }

    protected override void PaintImpl(Graphics g)
    {
        parent.ActiveStyle.DrawButton(g, this);
    }

    public override bool OnMouseDown(Point pt)
    {
        // A point outside returns false and leaves IsPushed unchanged.
        if (!Contains(pt))
            return false;
        IsPushed = true;
        return true;
    }
}
