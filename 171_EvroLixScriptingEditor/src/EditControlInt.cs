/*
 * Subclasses the Syncfusion edit control for the script editor. It tells which key presses change
 * text, lets internal code subscribe to replace-all progress reports, and runs a replace-all over
 * the document. ScriptEditor creates it, passing itself, and its KeyDown handler calls IsDirtyKey.
 * ReplaceAll marks the text changed through that editor's Dirty property. It reports wrap-around
 * and full-pass states to ReplaceAllInfo subscribers, whose Continue answer decides whether
 * replacing goes on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit;

namespace EvroLix.ScriptingEditor {
    internal class EditControlInt : EditControl {
        private ScriptEditor editor;
        /// <summary>
        /// Backing field of ReplaceAllInfo; ReplaceAll returns false at once while it is null.
        /// </summary>
        private ReplaceAllDelegate h;

        public EditControlInt(ScriptEditor parentEditor){
            editor = parentEditor;
        }
        /// <summary>
        /// The store that ScriptEditor.Dirty reads and writes; it is separate from the base
        /// control's own state.
        /// </summary>
        public bool IsModified {
            get;
            set;
        }
        /// <summary>
        /// Returns true for keys taken to change text. Letters and digits count only without Ctrl
        /// or Alt. OEM punctuation keys count with any modifier. A KeyValue equal to '-' counts
        /// when Shift is held. The editing and numeric-pad operator keys in the switch count even
        /// with Ctrl or Alt held.
        /// </summary>
        public bool IsDirtyKey (KeyEventArgs e)
        {
            int keyVal = e.KeyValue;
            Keys keyCode = e.KeyCode;

            if ( keyVal >= 'A' && keyVal <= 'Z' )
                return (!e.Control && !e.Alt);
            else if ( keyCode >= Keys.NumPad0 && keyCode <= Keys.NumPad9 )
                return (!e.Control && !e.Alt);
            else if ( keyCode >= Keys.D0 && keyCode <= Keys.D9 )
                return (!e.Control && !e.Alt);
            else if ( keyCode >= Keys.Oem1 && keyCode <= Keys.Oem8 )
                return true;
            else if ( keyVal == '-' && e.Shift )
                return true;
                
            else
                switch ((Keys)keyVal)
                {
                    case Keys.Back:
                    case Keys.Tab:
                    case Keys.Return:
                    case Keys.Space:
                    case Keys.Delete:
                    case Keys.Multiply:
                    case Keys.Add:
                    case Keys.Separator:
                    case Keys.Subtract:
                    case Keys.Decimal:
                    case Keys.Divide:
                    case Keys.OemBackslash:
                        return true;
                }
                
            return false;
        }

        internal event ReplaceAllDelegate ReplaceAllInfo {
            // Compare-exchange loop: it builds the combined delegate from the handler it read and
            // stores it only if the field still holds that handler; otherwise it retries, so a
            // concurrent subscribe or unsubscribe is not lost.
            add {
						ReplaceAllDelegate prev;
			      ReplaceAllDelegate curr = this.h;

			      do {
			         prev = curr;
			         ReplaceAllDelegate temp = (ReplaceAllDelegate) System.Delegate.Combine(prev, (System.Delegate) value);
			         curr = System.Threading.Interlocked.CompareExchange(ref this.h, temp, prev);
			      }
			      while (curr != prev);
            }
            remove{
						ReplaceAllDelegate prev;
			      ReplaceAllDelegate curr = this.h;

			      do {
			         prev = curr;
			         ReplaceAllDelegate temp = (ReplaceAllDelegate) System.Delegate.Remove(prev, (System.Delegate) value);
			         curr = System.Threading.Interlocked.CompareExchange(ref this.h, temp, prev);
			      }
			      while (curr != prev);
            }
        }

        /// <summary>
        /// Returns true if at least one match was replaced. rowWrapFindStart holds the end of the
        /// previous match and is used to detect the search wrapping past the document end.
        /// CurrFindStart keeps the starting caret, used to detect a full pass and to restore the
        /// caret afterwards.
        /// </summary>
        public bool ReplaceAll(string text, bool caseSensitive, bool wholeWord, bool searchInHidden, string replacetext)
        {
            var rowWrapFindStart = new Point(base.CurrentPosition.X,
                                               base.CurrentPosition.Y);
            Point CurrFindStart = new Point(base.CurrentPosition.X,
                                               base.CurrentPosition.Y);
            bool flag = false;
            bool bRollOver = false;
            if (this.h == null) return false;

            // All replacements form one undo group, so a single Undo reverts the whole run.
            base.UndoGroupOpen();
            while(base.FindText(text, caseSensitive, wholeWord, searchInHidden, false)){
                bool bNormal = true;							
            
                // If the selection is not exactly the search text, the first occurrence on the
                // current line is reselected. IndexOf is 0-based and columns are 1-based: in "a =
                // foo", "foo" is at index 4, so columns 5 to 8 are selected.
                if(!string.Equals(this.SelectedText, text, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase)) {
                    int num = this.CurrentLineText.IndexOf(text,0) + 1;
                    if(num >= 1) {
                        this.SetSelection(num, this.Selection.Start.VirtualLine, num + text.Length, this.Selection.End.VirtualLine);
                    }
                }

                // A match ending at or before the previous match's end means the search wrapped.
                // bNormal false skips the full-pass check in this same iteration.
                if ((this.Selection.End.VirtualLine < rowWrapFindStart.Y) || 
                    ((this.Selection.End.VirtualLine == rowWrapFindStart.Y) && (this.Selection.End.VirtualColumn <= rowWrapFindStart.X))) {
                    bRollOver = true;
                    bNormal = false;

                    // A subscriber must set Continue to true to keep replacing after the wrap.
                    if (this.h == null) break;
                        ReplaceAllEventArgs eventArgs1 = new ReplaceAllEventArgs(SearchStatus.EndOfDocuReached);
                        this.h((object) this, eventArgs1);
                    if(!eventArgs1.Continue) break;
                }

                rowWrapFindStart.Y = this.Selection.End.VirtualLine;
                rowWrapFindStart.X = this.Selection.End.VirtualColumn;     

                // After a wrap, a match starting at or after the original caret means the whole
                // document has been covered. If the handler lets it continue, bRollOver is reset
                // and the check is not made again until the next wrap.
                if(bRollOver && bNormal) {
                    if ((this.Selection.Start.VirtualLine > CurrFindStart.Y) ||(
				                (this.Selection.Start.VirtualLine == CurrFindStart.Y) && (this.Selection.Start.VirtualColumn >= CurrFindStart.X))) {
                            if (this.h != null) {
                                ReplaceAllEventArgs eventArgs2 = new ReplaceAllEventArgs(SearchStatus.WholeDocuSearched);
                                this.h((object) this, eventArgs2);
                                if(!eventArgs2.Continue) break;
                                bRollOver = false;
                            }
                    }
                }

                flag = true;
                this.SelectedText = replacetext;
                editor.Dirty = true;
            }
            base.UndoGroupClose();
            // Collapses the selection at the starting caret; arguments are column, line, column,
            // line, as in the reselection above.
            this.SetSelection(CurrFindStart.X,CurrFindStart.Y,
											CurrFindStart.X,CurrFindStart.Y);
            return flag;
        }
    }
}
