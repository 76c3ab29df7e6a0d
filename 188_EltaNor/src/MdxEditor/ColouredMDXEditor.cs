/*
 * Extends RichTextBox into a syntax-coloured editor: each edit that changes the text goes to a
 * TextDocument, which re-parses it and supplies RTF that the control then shows. WndProc is the
 * hub. It samples the Ctrl and Shift state on every message and takes over Ctrl+V and Shift+Insert
 * pasting. After Delete and typed characters it re-parses while redraw is suspended. The
 * document's enablePaint flag and WM_SETREDRAW are both cleared before an edit and set again after
 * it, so WM_PAINT does not paint the text while it is half-updated. The Text setter, Paste and the
 * SelectedText setter take the same parse-then-show path for text set from code.
 */
namespace EltaNor.MdxEditor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    using EltaNor.WindowsHooks ;
    using EltaNor.MdxEditor.Document;

    public class ColouredMDXEditor : RichTextBox
    {
        /// <summary>
        /// Created in the constructor with this control, and every property and WndProc path
        /// reaches through it.
        /// </summary>
        private EltaNor.MdxEditor.Document.TextDocument textDocument;
        /// <summary>
        /// Both flags are read from the live keyboard state at the start of every WndProc call
        /// rather than tracked from key messages.
        /// </summary>
        private bool isCtrlPressed;
        private bool isShiftPressed;
        /// <summary>
        /// Caret position saved before a re-parse and used to put the caret back afterwards; it is
        /// only meaningful within a single edit.
        /// </summary>
        private int oldSelectionStart;
        private Graphics internalGraphics;
        /// <summary>
        /// Defaults to true, so a plain Enter reaches the control as input unless this is turned
        /// off.
        /// </summary>
        private bool acceptsReturn = true;

        #region Public Properties

        [Category("Format"), Description("The color of functions")]
        public Color FunctionsColor
        {
            // Each colour property reads and writes the document's colour store by symbol type;
            // the setter also passes the control's current Font.
            get { return this.textDocument.FontsAdnColour . GetForeGroundColor (ESymbolType.eFunction); }
            set { this.textDocument.FontsAdnColour . SetForeGroundColor  ( ESymbolType.eFunction,value,this.Font ) ;}
        }

        [Category("Format"), Description("The color of identifiers")]
        public Color IdentifiersColor
        {
            get { return this.textDocument.FontsAdnColour.GetForeGroundColor(ESymbolType.eIdentifier); }
            set { this.textDocument.FontsAdnColour . SetForeGroundColor (ESymbolType.eIdentifier, value, this . Font); }
        }

        [Category("Format"), Description("The color of keywords")]
        public Color KeywordsColor
        {
            get { return this.textDocument.FontsAdnColour . GetForeGroundColor(ESymbolType.eKeyword); }
            set { this.textDocument.FontsAdnColour . SetForeGroundColor (ESymbolType.eKeyword ,value, this . Font); }
        }

        [Category("Format"), Description("The color of numbers")]
        public Color NumbersColor
        {
            get { return this.textDocument.FontsAdnColour.GetForeGroundColor(ESymbolType.eNumber); }
            set { this.textDocument.FontsAdnColour.SetForeGroundColor(ESymbolType.eNumber, value, this.Font); }
        }

        [Category("Format"), Description("The color of properties")]
        public Color PropertiesColor
        {
            get { return this.textDocument.FontsAdnColour . GetForeGroundColor (ESymbolType.eProperties); }
            set { this.textDocument.FontsAdnColour . SetForeGroundColor (ESymbolType.eProperties, value, this . Font); }
        }

        [Category("Format"), Description("The color of strings")]
        private Color StringsColor
        {
            get { return this.textDocument.FontsAdnColour . GetForeGroundColor (ESymbolType.eString); }
            set { this.textDocument.FontsAdnColour . SetForeGroundColor (ESymbolType.eString, value, this . Font); }
        }

        [Category("Format"), Description("The color of symbols")]
        public Color SymbolsColor
        {
            get { return this.textDocument.FontsAdnColour.GetForeGroundColor(ESymbolType.eSymbol); }
            set { this.textDocument.FontsAdnColour.SetForeGroundColor(ESymbolType.eSymbol, value, this.Font); }
        }

        /// <summary>
        /// Read by IsInputKey to decide whether a plain Enter is given to the control.
        /// </summary>
        [Category("Format"), Description("Accept Enter")]
        public bool AcceptsReturn
        {
            get { return this.acceptsReturn; }
            set { this.acceptsReturn = value; }
        }

        /// <summary>
        /// Properties of selected text.
        /// </summary>
        public override string SelectedText
        {
            get { return base.SelectedText; }
            set 
            {
                Console.WriteLine(value);
                // Replacing the selection re-parses and then moves the caret past the inserted
                // text: with SelectionStart 5 and value "abc", the caret ends at 8.
                oldSelectionStart = SelectionStart;
                base.SelectedText = value;
                this.SelectionStart = oldSelectionStart + 1;
                this.textDocument.Parse();
                this.SelectionStart = oldSelectionStart +  value.Length ;
            }
        }

        /// <summary>
        /// Properties of entire text.
        /// </summary>
        public override string Text
        {
            get 
            {
                return base.Text;
            }
            set 
            {
                // A null value is ignored, leaving the current text unchanged.
                if (value != null)
                {
                    base.Text = value;
                    // The whole new text is parsed. The coloured RTF replaces the plain text only
                    // when both the RTF and the text are non-empty, so an empty value stays as
                    // plain empty text.
                    this.textDocument.ParseAllText(value);
                    if (this.textDocument.Rtf.Length > 0 && base.Text.Length > 0)
                    {
                        this.Rtf = this.textDocument.Rtf;
                    }
                }
            }
        }

        #endregion

        #region Public Constructors

        public ColouredMDXEditor()
        {
            this.textDocument = new EltaNor.MdxEditor.Document.TextDocument (this);

            this.isCtrlPressed = false;
            this.isShiftPressed = false;
            this.CausesValidation = false;
            this.DetectUrls = false;
            this.HideSelection = true;
            // URL detection and word wrap are off, so lines stay unwrapped and scroll
            // horizontally.
            this.WordWrap = false;
            this.internalGraphics = CreateGraphics();
            this.HideSelection = false;
        }

        /// <summary>
        /// Hides RichTextBox.Paste rather than overriding it, so it runs only when called through
        /// this type. After the native paste, the full text is re-parsed and the RTF applied under
        /// the same non-empty rule as the Text setter.
        /// </summary>
        public new void Paste()
        {
            base.Paste(); 
            this.textDocument.ParseAllText (base.Text);
            if (this.textDocument.Rtf.Length > 0 && base.Text.Length > 0)
            {
                this.Rtf = this.textDocument.Rtf ;
            }
        }

        #endregion

        #region Protected Methods
        
        protected override bool IsInputKey ( System.Windows.Forms.Keys keyData)
        {
            // Enter without Alt is an input key only when acceptsReturn is true; when this returns
            // false, WinForms leaves the key to dialog-key handling such as a form's accept
            // button.
            if ((( keyData & Keys.Alt) == 0 ) &&
                ((keyData & Keys.KeyCode ) == Keys.Return ))
            {
                return this.acceptsReturn ;
            }
            return base.IsInputKey (keyData);
        }


        protected override void WndProc(ref Message msg)
        {
            // A key counts as held when its key state shifted right by 8 is nonzero, checking both
            // the left and the right key.
            if ((User32.GetKeyState(Keys.LControlKey) >> 8) != 0 ||
                ( User32.GetKeyState(Keys.RControlKey) >> 8)!= 0 )
                this.isCtrlPressed = true;
            else
                this.isCtrlPressed = false;

            if ((User32.GetKeyState(Keys.LShiftKey) >> 8) != 0 ||
                ( User32.GetKeyState(Keys.RShiftKey) >> 8)!= 0 )
                this.isShiftPressed = true;
            else
                this.isShiftPressed = false;

            switch ((Msgs) msg.Msg)
            {
                case Msgs.WM_KEYDOWN :
                {
                    // Ctrl+V and Shift+Insert are not passed to base here, so the native paste
                    // does not run and the paste is done by rebuilding the whole text instead.
                    if ( (msg.WParam.ToInt32() == (int) Keys.V && this.isCtrlPressed) ||
                        ( msg.WParam.ToInt32() == (int)Keys.Insert && this.isShiftPressed)) 
                    {
                        // Redraw is switched off and painting is blocked until the new RTF is
                        // assigned, to avoid showing the intermediate text.
                        User32.SendMessage (this.Handle, (int) Msgs.WM_SETREDRAW,
                            new IntPtr (0),IntPtr.Zero);
                        this.textDocument.enablePaint = false;
                        IDataObject iData1 = Clipboard .GetDataObject  ();
                        // Only Unicode text is pasted; with other clipboard content the text stays
                        // as it was.
                        if (iData1.GetDataPresent (DataFormats.UnicodeText))
                        {
                            // The new text is the part before the selection, then the clipboard
                            // text, then the part after the selection. For "abcdef" with selection
                            // start 2, length 2 and clipboard "XY", this gives "abXYef" and the
                            // caret ends at 4.
                            string prefix = this.Text.Substring (0,this.SelectionStart );
                            string sufix = this.Text.Substring (this.SelectionStart + this.SelectionLength  );
                            oldSelectionStart = SelectionStart;
                            prefix += iData1.GetData (DataFormats.UnicodeText).ToString();
                            prefix += sufix;
                            this.textDocument.ParseAllText (prefix);
                            this.Rtf = this.textDocument.Rtf;
                            this.SelectionStart = oldSelectionStart + iData1.GetData (DataFormats.Text).ToString().Length;
                        }
                        this.textDocument.enablePaint = true;
                        User32.SendMessage (this.Handle, (int) Msgs.WM_SETREDRAW,
                            new IntPtr (1) ,IntPtr.Zero);
                        // Shift+Insert also invalidates the control after redraw is restored.
                        if (msg.WParam.ToInt32() == (int)Keys.Insert)
                            this.Invalidate ();
                    }
                    else if (msg.WParam.ToInt32() == (int)Keys.Delete && 
                        !this.isCtrlPressed && 
                        !this.isShiftPressed)
                    {
                        // A plain Delete lets the native control delete first, then re-parses with
                        // the caret put back. The early return skips the break below.
                        User32.SendMessage (this.Handle, (int) Msgs.WM_SETREDRAW,
                            new IntPtr (0),IntPtr.Zero);
                        this.textDocument.enablePaint = false;

                        base.WndProc (ref msg);
                        if (!this.isCtrlPressed)
                        {
                            oldSelectionStart = SelectionStart;
                            this.textDocument.Parse ();
                            this.SelectionStart = oldSelectionStart;
                        }

                        this.textDocument.enablePaint = true;
                        User32.SendMessage (this.Handle, (int) Msgs.WM_SETREDRAW,
                            new IntPtr (1) ,IntPtr.Zero);
                        this.Refresh ();
                        return;
                    }
                    else
                        base.WndProc (ref msg);
                    break;
                }
                // Key-up needs no re-parse and goes straight to the native control.
                case Msgs.WM_KEYUP :
                {
                    base.WndProc (ref msg);
                    break;
                }

                case Msgs.WM_CHAR:
                {
                    // The native control inserts the typed character first. The re-parse
                    // afterwards is skipped while Ctrl is held, so Ctrl shortcuts arriving as
                    // characters do not trigger it.
                    User32.SendMessage (this.Handle, (int) Msgs.WM_SETREDRAW,
                        new IntPtr (0),IntPtr.Zero);
                    this.textDocument.enablePaint = false;

                    base.WndProc (ref msg);
                    if (!this.isCtrlPressed)
                    {
                        //Save Scroll Position
                        EltaNor.WindowsHooks.POINT pt = GetScrollPos () ;

                        // Both the caret and the scroll position are set back to the values taken
                        // before re-parsing.
                        oldSelectionStart = SelectionStart;
                        this.textDocument.Parse ();
                        this.SelectionStart = oldSelectionStart;

                        //Restore Scroll Position
                        SetScrollPos (pt) ;

                    }

                    this.textDocument.enablePaint = true;
                    User32.SendMessage (this.Handle, (int) Msgs.WM_SETREDRAW,
                        new IntPtr (1),IntPtr.Zero);
                    this.Refresh ();
                    break;
                }
                case Msgs.WM_PAINT :
                {
                    // While enablePaint is false, WM_PAINT is answered with a zero result instead
                    // of painting.
                    if (this.textDocument.enablePaint)
                        base.WndProc(ref msg);
                    else
                        msg.Result = IntPtr.Zero;
                    break;
                }
                default:
                {
                    base.WndProc(ref msg);
                    break;
                }
            }
        }

     #region Private Methods
        // ****************
        // Get Scroll Position
        //
        // These extensions of System.Windows.Forms.RichTextBox are used to deal 
        // with the screen redraw when wordwarp is disabled and 
        // the scolled position to the right

        private POINT GetScrollPos()
        {
            // Use Win API helper function 
            POINT ptScrollInfo = new POINT();
            unsafe 
            {
                // The pointer addresses the local struct, so the control writes the scroll point
                // directly into it.
                IntPtr pScrollInfo = new IntPtr(&ptScrollInfo);
                User32.SendMessage
                (
                    this.Handle,    // Windows Handle to the RichTextBox 
                    1245,           // EM_GETSCROLLPOS
                    new IntPtr(0),  //Not used
                    pScrollInfo     //Passed by Ref to calling function 
                );
            }
            
            //return the Co-ords in a Point struct.
            return ptScrollInfo;   
        }


        // ***************
        // Set Scroll Position
        //
        // Used to set the scroll position after an edit
        // has taken place.
        //
        private void SetScrollPos(POINT point)
        {
            // Use Win API helper function 
            unsafe
            {
                // The scroll point is passed by address for the control to read.
                IntPtr pScrollInfo = new IntPtr(&point);
                User32.SendMessage
                (
                    this.Handle,   // Windows Handle to the RichTextBox 
                    1246,          // EM_SETSCROLLPOS
                    new IntPtr(0), // Not used
                    pScrollInfo    // Passed by Ref to calling function 
                );
            }
        }

        #endregion


     #endregion

    }
}
