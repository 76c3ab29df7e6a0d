// Stands in for Syncfusion's EditControl (Syncfusion.Edit.Windows), the code editor control, which is paid
// and not served: a plain text editor (on RichTextBox) with the members the client's controls (182) and the
// script editor (171) call. Positions are 1-based columns and lines; there is no syntax colouring, and an undo
// group is not merged into one undo step.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Edit
{
    public class EditControl : RichTextBox
    {
        public EditControl()
        {
            AcceptsTab = true;
            WordWrap = false;
            DetectUrls = false;
        }

        /// <summary>The syntax definition the editor was given (no colouring here).</summary>
        public EditConfigurator Configurator { get; } = new EditConfigurator();

        /// <summary>The caret: X is its column, Y its line.</summary>
        public Point CurrentPosition
        {
            get { return ToPosition(SelectionStart + SelectionLength); }
        }

        public string CurrentLineText
        {
            get
            {
                Point p = CurrentPosition;
                int start = ToOffset(1, p.Y);
                int end = Text.IndexOf('\n', start);
                return end < 0 ? Text.Substring(start) : Text.Substring(start, end - start);
            }
        }

        public EditSelection Selection
        {
            get
            {
                Point start = ToPosition(SelectionStart), end = ToPosition(SelectionStart + SelectionLength);
                return new EditSelection(new EditPosition(start.Y, start.X), new EditPosition(end.Y, end.X));
            }
        }

        public void SetSelection(int startColumn, int startLine, int endColumn, int endLine)
        {
            int start = ToOffset(startColumn, startLine);
            Select(start, Math.Max(0, ToOffset(endColumn, endLine) - start));
        }

        public void UndoGroupOpen()
        {
        }

        public void UndoGroupClose()
        {
        }

        /// <summary>
        /// Finds the next match after the selection (before it when up), going round the document's end, and selects it.
        /// </summary>
        public bool FindText(string text, bool matchCase, bool wholeWord, bool searchHidden, bool up)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            string all = Text;
            StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            int from = up ? SelectionStart - 1 : SelectionStart + SelectionLength;
            for (int pass = 0; pass < 2; pass++)
            {
                int index = from;
                while (true)
                {
                    index = up ? (index < 0 ? -1 : all.LastIndexOf(text, Math.Min(index, all.Length - 1), comparison))
                               : (index > all.Length ? -1 : all.IndexOf(text, index, comparison));
                    if (index < 0)
                        break;
                    if (!wholeWord || (IsWordEdge(all, index - 1) && IsWordEdge(all, index + text.Length)))
                    {
                        Select(index, text.Length);
                        return true;
                    }
                    index += up ? -1 : 1;
                }
                from = up ? all.Length - 1 : 0;
            }
            return false;
        }

        private static bool IsWordEdge(string text, int index)
        {
            return index < 0 || index >= text.Length || !(char.IsLetterOrDigit(text[index]) || text[index] == '_');
        }

        private Point ToPosition(int offset)
        {
            string text = Text;
            offset = Math.Max(0, Math.Min(offset, text.Length));
            if (offset == 0)
                return new Point(1, 1);
            int lineStart = text.LastIndexOf('\n', offset - 1) + 1;
            int line = 1;
            for (int i = 0; i < lineStart; i++)
                if (text[i] == '\n')
                    line++;
            return new Point(offset - lineStart + 1, line);
        }

        private int ToOffset(int column, int line)
        {
            string text = Text;
            int offset = 0;
            for (int l = 1; l < line && offset <= text.Length; l++)
            {
                int next = text.IndexOf('\n', offset);
                if (next < 0)
                    return text.Length;
                offset = next + 1;
            }
            int end = text.IndexOf('\n', offset);
            return Math.Min(offset + Math.Max(0, column - 1), end < 0 ? text.Length : end);
        }
    }

    public class EditConfigurator
    {
        /// <summary>The last definition file read.</summary>
        public System.Xml.XmlDocument Configuration { get; private set; }

        public void Open(string path)
        {
            var document = new System.Xml.XmlDocument();
            document.Load(path);
            Configuration = document;
        }
    }

    public class EditSelection
    {
        public EditSelection(EditPosition start, EditPosition end)
        {
            Start = start;
            End = end;
        }

        public EditPosition Start { get; private set; }

        public EditPosition End { get; private set; }
    }

    public class EditPosition
    {
        public EditPosition(int line, int column)
        {
            VirtualLine = line;
            VirtualColumn = column;
        }

        public int VirtualLine { get; private set; }

        public int VirtualColumn { get; private set; }
    }
}
