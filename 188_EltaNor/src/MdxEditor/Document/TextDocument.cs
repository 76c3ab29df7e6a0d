/*
 * Builds RTF for an MDX editor control in two ways. ParseAllText turns a whole input string into
 * one RTF document: a shared header, then the parser's coloured body, then a closing brace. Parse
 * recolours only the line around the caret: it re-tokenizes that line and sets colours on the view
 * through its selection, rather than rebuilding RTF. rtfHeader is static, so every instance shares
 * it; it is filled on the first ParseAllText call and replaced whenever any instance's FormatStore
 * raises its header-change event.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace EltaNor.MdxEditor.Document
{
    /// <summary>
    /// Summary description for Document.
    /// </summary>
    internal class TextDocument
    {
        /// <summary>
        /// Reused on every call; parser.count and parser.ParsedSymbols hold the symbols from the
        /// most recent Parse call only.
        /// </summary>
        private SyntaxParser parser;
        private SymbolPosition[] words;
        private ColouredMDXEditor view;
        private FormatStore fontsAndColours;
        private string rtf;
        /// <summary>
        /// Static, so one header serves all instances; it is written by RtfHeaderChange and lazily
        /// by ParseAllText.
        /// </summary>
        private static string rtfHeader;
        internal bool enablePaint;

        internal FormatStore FontsAdnColour
        {
            get { return fontsAndColours; }
        }

        internal string Rtf
        {
            get { return rtf; }
        }

        internal TextDocument(ColouredMDXEditor view)
        {
            fontsAndColours = new FormatStore();
            parser = new SyntaxParser();
            words = new SymbolPosition[32000];
            enablePaint = true;
            this.view = view;
            // The handler is static, so a header change in any instance's FormatStore replaces the
            // header used by every instance.
            fontsAndColours.OnRftHeaderChange +=
                new DelegateRtfHeaderChange(RtfHeaderChange);
        }

        private static void RtfHeaderChange(object sender, ArgsOfRtfHeaderChange e)
        {
            // used in all in currentlty class instances
            rtfHeader = e.newRtf;
        }

        internal void Parse()
        {
            int currChIndex = view.GetLineFromCharIndex(view.SelectionStart);
            int index;

            StringBuilder sb = new StringBuilder();
            int posStart = 0, posEnd = 0;

            sb.Length = 0;

            // With an empty control, rtf becomes just the header plus a closing brace and nothing
            // is recoloured.
            if (view.Text.Length <= 0)
            {
                sb.Append(rtfHeader);
                sb.Append("}");
                rtf = sb.ToString();
                return;
            }

            string functionStringColorTag = fontsAndColours.GetForeGroundColorTag(ESymbolType.eFunction);
            string IdentifierColorTag = fontsAndColours.GetForeGroundColorTag(ESymbolType.eIdentifier);
            string KeywordColorTag = fontsAndColours.GetForeGroundColorTag(ESymbolType.eKeyword);
            string NumberColorTag = fontsAndColours.GetForeGroundColorTag(ESymbolType.eNumber);
            string StringColorTag = fontsAndColours.GetForeGroundColorTag(ESymbolType.eString);
            string SymbolColorTag = fontsAndColours.GetForeGroundColorTag(ESymbolType.eSymbol);
            string defaultColorTag = "\\cf0 ";

            //backing up to the front of the line, increment is 1
            posStart = view.SelectionStart - 1;
            // Walks back from the character before the caret and stops on the preceding '\n' or at
            // index 1, so the line buffer starts at that newline; for "ab\ncd" with the caret at 5
            // the walk goes 4, 3, 2 and stops on '\n'. With the caret at 0, posStart starts at -1,
            // the loop does not run, and it is clamped to 0 below.
            while (posStart > 0 && view.Text[posStart] != '\n')
            { posStart--; }

            //going forward we need to get the entire line, increment is 1
            posEnd = view.SelectionStart;
            // Walks forward to the next '\n' or to the last index; stopping on the last index
            // bumps posEnd by one so the final character is kept. For "ab\ncd" with the caret at
            // 4, posEnd stops at 4 and becomes 5, giving the buffer "\ncd" from posStart 2.
            while (posEnd < view.Text.Length - 1 && view.Text[posEnd] != '\n')
            { posEnd++; }
            if (posEnd == view.Text.Length - 1) posEnd++;
            // position to start backup need to set again check the value on -1
            if (posStart < 0) posStart = 0;
            // getting the line we need to examine
            string buffer = view.Text.Substring(posStart, posEnd - posStart);
            // Passing posStart as the offset makes each symbol's Position an absolute index into
            // view.Text, which the SelectionStart assignments below rely on.
            parser.Parse(buffer, posStart);

            // binary search for the symbol at the caret
            int firstPoint = 0;
            // Narrows [firstPoint, endPoint) toward the symbol whose Position equals the caret. It
            // ends on an exact match or when the midpoint can no longer move. With count 0 the
            // loop does not run and borderPoint stays 0.
            int endPoint   = parser.count;
            int borderPoint = endPoint / 2;
            while(!(firstPoint == endPoint || borderPoint == firstPoint || borderPoint == endPoint))
            {
                if (parser.ParsedSymbols[borderPoint].Position > view.SelectionStart)
                { 
                    endPoint = borderPoint;
                    borderPoint = ((endPoint - firstPoint) / 2) + firstPoint;
                }
                else if (parser.ParsedSymbols[borderPoint].Position < view.SelectionStart)
                {
                    firstPoint = borderPoint;
                    borderPoint = ((endPoint- firstPoint)/2) + firstPoint;
                }
                else {break;}
                
            }

            // Paint a word
            if (borderPoint > 1) borderPoint -= 2;
            // borderPoint has just been moved back two symbols when it was above 1, so the walk
            // starts a little before the found symbol and then visits every symbol to the end of
            // the parsed line. Spaces, tabs and newlines are skipped.
            if (parser.count > 0)
            {
                for (index = borderPoint; index < parser.count; index++)
                {
                    // Each colouring case selects the symbol's absolute range and sets
                    // SelectionColor, which recolours text already in the control. Only the
                    // default case touches the local builder.
                    switch (parser.ParsedSymbols[index].SymbolType)
                    {
                        case ESymbolType.eSpace: continue;
                        case ESymbolType.eTab: continue;
                        case ESymbolType.eNewLine: continue;

                        case ESymbolType.eFunction:

                            view.SelectionStart  = parser.ParsedSymbols[index].Position;
                            view.SelectionLength = parser.ParsedSymbols[index].Length;
                            view.SelectionColor  = fontsAndColours.GetForeGroundColor(ESymbolType.eFunction);
                            break;

                        case ESymbolType.eIdentifier:
                            view.SelectionStart  = parser.ParsedSymbols[index].Position;
                            view.SelectionLength = parser.ParsedSymbols[index].Length;
                            view.SelectionColor  = fontsAndColours.GetForeGroundColor(ESymbolType.eIdentifier);
                            break;

                        case ESymbolType.eKeyword:

                            view.SelectionStart  = parser.ParsedSymbols[index].Position;
                            view.SelectionLength = parser.ParsedSymbols[index].Length;
                            view.SelectionColor  = fontsAndColours.GetForeGroundColor(ESymbolType.eKeyword);
                            break;

                        case ESymbolType.eNumber:

                            view.SelectionStart  = parser.ParsedSymbols[index].Position;
                            view.SelectionLength = parser.ParsedSymbols[index].Length;
                            view.SelectionColor  = fontsAndColours.GetForeGroundColor(ESymbolType.eNumber);
                            break;

                        case ESymbolType.eProperties:

                            view.SelectionStart  = parser.ParsedSymbols[index].Position;
                            view.SelectionLength = parser.ParsedSymbols[index].Length;
                            view.SelectionColor  = fontsAndColours.GetForeGroundColor(ESymbolType.eProperties);
                            break;

                        case ESymbolType.eString:

                            view.SelectionStart = parser.ParsedSymbols[index].Position;
                            view.SelectionLength = parser.ParsedSymbols[index].Length;
                            view.SelectionColor = fontsAndColours.GetForeGroundColor(ESymbolType.eString);
                            break;

                       case ESymbolType.eSymbol:
                            view.SelectionStart = parser.ParsedSymbols[index].Position;
                            view.SelectionLength = parser.ParsedSymbols[index].Length;
                            view.SelectionColor = fontsAndColours.GetForeGroundColor(ESymbolType.eSymbol);
                            break;

                        default:
                            sb.Append(defaultColorTag);
                            sb.Append(parser.ParsedSymbols[index].Symbol);

                            break;

                    }
                }
            }
            // Collapses the selection. SelectionStart stays at the last coloured symbol's
            // position, or at the original caret if nothing was coloured.
            view.SelectionLength = 0;
        }

        /// <summary>
        /// Builds the full RTF for inputString into rtf. It does not change the view.
        /// </summary>
        internal void ParseAllText(string inputString)
        {
            StringBuilder sb = new StringBuilder();


            sb.Length = 0;
            // The first call in any instance builds the header from the view's font. Because the
            // field is static, later instances reuse that header.
            if (rtfHeader == null)
            {
                fontsAndColours.GenerateRtfHeader(view.Font);
                rtfHeader = fontsAndColours.RtfHeader;
            }


            // Empty input yields header plus closing brace, the same as the empty case in Parse.
            if (inputString.Length <= 0)
            {
                sb.Append(rtfHeader);
                sb.Append("}");
                rtf = sb.ToString();
                return;
            }
            sb.Append(rtfHeader);

            // The parser converts the whole string straight to RTF, inserting the matching colour
            // tag before each symbol kind; "\cf0 " selects colour table entry 0 for everything
            // else.
            sb.Append(
                parser.ParseDirecToRtf
                 (inputString,                                      //input string 
                fontsAndColours.GetForeGroundColorTag(ESymbolType.eFunction),
                fontsAndColours.GetForeGroundColorTag(ESymbolType.eIdentifier),
                fontsAndColours.GetForeGroundColorTag(ESymbolType.eKeyword),
                fontsAndColours.GetForeGroundColorTag(ESymbolType.eNumber),
                fontsAndColours.GetForeGroundColorTag(ESymbolType.eProperties),
                fontsAndColours.GetForeGroundColorTag(ESymbolType.eString),
                fontsAndColours.GetForeGroundColorTag(ESymbolType.eSymbol),
                "\\cf0 ")
                 );
            sb.Append("}");

            rtf = sb.ToString();
        }
    }

}
