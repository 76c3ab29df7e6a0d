/*
 * Provides a text box that always holds a formula starting with "=". Its text is normalized
 * through CheckFormulaFormat whenever it is set, on losing focus, and on Enter. After normalizing,
 * it raises FormulaValidation with the current Text. With ShowCustomString on, the box is disabled
 * and Text returns the stored formula instead of the visible text. Formula and Text keep
 * _storedFormula in step while custom mode is off.
 */
using System;
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.Common
{
    public sealed class InputFormulaTextBox : TextBox
    {
        public const string EqualsSymbol = "=";

        private const int WM_KEYUP = 0x101 ;
        
        public event EventHandler<FormulaValidationEventArgs> FormulaValidation;

        public InputFormulaTextBox()
        {
            // Starts with just the "=" prefix.
            base.Text = EqualsSymbol;
            
        }

        
        /// <summary>
        /// Use custom string to illustrate that there is always a formula in the back.
        /// </summary>
        bool _showCustomString;
        /// <summary>
        /// The real formula, returned by Text while ShowCustomString is on.
        /// </summary>
        string _storedFormula;
        public bool ShowCustomString
        {
            get { return _showCustomString; }
            set
            {
                if (_showCustomString == value)
                {
                    return;
                }

                // Turning the mode on captures the visible text first, so Text keeps returning it
                // later.
                if (!_showCustomString)
                {
                    _storedFormula = base.Text;
                }

                _showCustomString = value;
                // Editing is blocked while the custom string is shown.
                Enabled = (!_showCustomString);
            }
        }

        /// <summary>
        /// Removes the spaces of the string and sets the text.
        /// </summary>
        public string Formula
        {
            set {  
                _storedFormula = CheckFormulaFormat(value);
                if (!_showCustomString)
                {
                    // While custom mode is on, only the stored formula changes and the visible
                    // text is left alone.
                    base.Text = _storedFormula;
                }
            }
        }

        public override string Text
        {
            get { if (_showCustomString)
                        return _storedFormula;
                  else
                        return base.Text;
            }
            set { 
                // The visible text is always normalized, but the stored formula is updated only
                // when custom mode is off.
                base.Text = CheckFormulaFormat(value);
                if (!_showCustomString)
                { 
                    _storedFormula = base.Text; 
                }
            }
        }

        public void SelectAll()
        { 
            // Selects everything after the leading "=", so typing replaces only the expression.
            Select(1, base.Text.Length - 1);
        }



        

        protected override void OnLostFocus(EventArgs e)
        {
            // Reassigning the text runs it through CheckFormulaFormat before validation.
            Text = base.Text;
            OnFormulaValidation();

            base.OnLostFocus (e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {

            // Enter is handled here and also in OnPreviewKeyDown and ProcessKeyMessage. Each path
            // normalizes and raises validation; marking it handled keeps the carriage return from
            // going to the base box.
            if (e.KeyChar == '\r')
            {
                 Text = base.Text;
                OnFormulaValidation();
                e.Handled = true;
            }
            

            base.OnKeyPress(e);
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (e.KeyCode == Keys.Enter)
            {
                Text = base.Text;
                OnFormulaValidation();
            }
            
        }

        protected override bool ProcessKeyMessage(ref Message m)
        {
            
            if (m.Msg == WM_KEYUP)
            {
                // 13 is the Enter virtual-key code; this catches Enter on key-up.
                if ((int)m.WParam == 13)
                {
                    Text = base.Text;
                    OnFormulaValidation();
                }
            }

            return base.ProcessKeyMessage(ref m);
        }
        
        private void OnFormulaValidation()
        {
            if (FormulaValidation != null)
            {
                // Passes Text, which is the stored formula while custom mode is on.
                FormulaValidationEventArgs eventArgs = new FormulaValidationEventArgs(this.Text);
                FormulaValidation(this, eventArgs);
                
            }
        }

        /// <summary>
        /// Checks if the formula is in the right format
        /// </summary>
        /// <param name="formula">Formula, which should be checked.</param>
        /// <returns>Formula in the right format.</returns>
        public static string CheckFormulaFormat(string formula)
        {
            if (!string.IsNullOrEmpty(formula))
            {
                // "  ==SUM(A1) " is trimmed to "==SUM(A1)", every leading "=" is stripped to give
                // "SUM(A1)", and the result is "=SUM(A1)". Null, "" and whitespace-only input all
                // become "=".
                return EqualsSymbol + formula.Trim().TrimStart(EqualsSymbol.ToCharArray());
            }
            return EqualsSymbol;
        }
    }
}
