using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlnoLix.OaSsoProvider {
  /// <summary>
  /// A label with an etched horizontal separator line.
  /// </summary>
  public class SplitLabel : System.Windows.Forms.UserControl {

    private System.Drawing.Graphics m_refGraphics;

    private System.Drawing.Pen m_refDarkPen;

    private System.Drawing.Pen m_refLightPen;

    private System.Windows.Forms.Label lblLabel;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;


    /// <summary>
    /// Constructor to create new instance of <see cref="SplitLabel" />.
    /// </summary>
    public SplitLabel() {
      InitializeComponent();

      this.m_refGraphics = this.CreateGraphics();
      // A dark line with a light line one pixel below gives the etched look.
      this.m_refLightPen = new Pen(SystemColors.ControlLightLight, 1F);
      this.m_refDarkPen = new Pen(SystemColors.ControlDark, 1F);

      // A font change alters the label height, so the control resizes and redraws.
      this.lblLabel.FontChanged += new EventHandler(lblLabel_FontChanged);
    } // END SplitLabel()

    /// <summary>
    /// Adjusts the height and redraws the separator line.
    /// </summary>
    protected void RefreshControl() {
      this.SetHeight();
      this.DrawLine();
    } // END RefreshControl()

    /// <summary>
    /// Draws the separator line through the middle of the control.
    /// </summary>
    protected void DrawLine() {
      // A fresh Graphics is created on each call and disposed at the end, so the line follows the
      // current size.
      this.m_refGraphics = this.CreateGraphics();
      this.m_refGraphics.Clear(this.BackColor);

      // For example, a height of 13 puts the dark line at y 5 and the light line at y 6.
      int iHeight = (this.Height / 2) - 1;
      Point p1 = new Point(0, iHeight);
      Point p2 = new Point(this.Width, iHeight);

      this.m_refGraphics.DrawLine(this.m_refDarkPen, p1, p2);
      p1.Y = p1.Y + 1;
      p2.Y = p2.Y + 1;

      this.m_refGraphics.DrawLine(this.m_refLightPen, p1, p2);
      this.m_refGraphics.Dispose();
    } // END DrawLine()

    /// <summary>
    /// Sets the control height to the height of the label.
    /// </summary>
    protected void SetHeight() {
      this.lblLabel.Refresh();
      // Refresh first so the auto-sized label has its height for the current font. In the designer
      // this height is 13.
      this.Height = this.lblLabel.Height;
    } // END SetHeight()

    /// <summary>
    /// Releases the resources used.
    /// </summary>
    /// <param name="disposing">true if disposing managed and unmanaged resources</param>
    protected override void Dispose(bool disposing) {
      if (disposing)
        if(components != null)
          components.Dispose();
      base.Dispose(disposing);
    } // END Dispose(bool)


    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.lblLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // lblLabel
      // 
      this.lblLabel.AutoSize = true;
      this.lblLabel.Dock = System.Windows.Forms.DockStyle.Left;
      this.lblLabel.Location = new System.Drawing.Point(0, 0);
      this.lblLabel.Name = "lblLabel";
      this.lblLabel.Size = new System.Drawing.Size(43, 13);
      this.lblLabel.TabIndex = 1;
      this.lblLabel.Text = "lblLabel";
      this.lblLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // SplitLabel
      // 
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.lblLabel);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.Name = "SplitLabel";
      this.Size = new System.Drawing.Size(368, 32);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.SplitLabel_Paint);
      this.Resize += new System.EventHandler(this.SplitLabel_Resize);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Get or set text of the label.
    /// </summary>
    /// <see cref="System.Windows.Forms.Label" />
    public override string Text {
      // Text and Caption both read and write the same label text.
      get {
        return lblLabel.Text;
      }
      set {
        this.lblLabel.Text = value;
      } // END set
    } // END Text

    /// <summary>
    /// Get or set caption for label.
    /// </summary>
    /// <see cref="System.Windows.Forms.Label" />
    public string Caption {
      get {
        return lblLabel.Text;
      }
      set {
        this.lblLabel.Text = value;
      } // END set
    } // END Caption

    /// <summary>
    /// Get or set the font of the label.
    /// </summary>
    public System.Drawing.Font Font {
      // This is declared without override, so code holding a Control reference gets the
      // UserControl font, not the label's.
      get {
        return this.lblLabel.Font;
      }
      set {
        this.lblLabel.Font = value;
      } // END set
    } // END Font


    #region event handling methods
    private void SplitLabel_Resize(object sender, System.EventArgs e) {
      // Setting Height here can raise Resize again. It stops once the height already matches the
      // label.
      this.RefreshControl();
    } // END SplitLabel_Resize(object, EventArgs)

    private void SplitLabel_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
      // This draws through its own Graphics rather than e.Graphics.
      this.RefreshControl();
    } // END SplitLabel_Paint(object, PaintEventArgs)

    private void lblLabel_FontChanged(object sender, EventArgs e) {
      this.RefreshControl();
    } // END lblLabel_FontChanged(object, EventArgs)
    #endregion
  }
}
