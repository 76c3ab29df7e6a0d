/*
 * Renders a list of Member trees as nested divs, each row a one-row table whose leading cells hold
 * tree-connector images, and separately emits the CSS those rows use. Render methods do nothing
 * until Writer is assigned. Once it is, they pass the list to writeElements and writeElement,
 * which recurse into each member's Children. Each row builds a MemberInfo linked to its parent's
 * MemberInfo, and buildClassicImageList walks that chain upward to pick one image per level.
 * renderChildren accepts an existing parent MemberInfo so a subtree gets connectors matching its
 * place in an already drawn tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.UI;

using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;

namespace EvroLix.WebServices.Application.Classes
{
    public class HtmlHierarchyWriter
    {
        //
        // members
        //

        private string _urlRoot;

        /// <summary>
        /// Used as the id of the wrapper div written by renderHierarchyBody.
        /// </summary>
        private string _id;
        /// <summary>
        /// Empty by default, which makes text cells show each member's Caption; see
        /// writeCellContent.
        /// </summary>
        private string _columnCaptionName = string.Empty;

        /// <summary>
        /// Stays null until Writer is assigned; every public render and style method checks it and
        /// returns without output while it is null.
        /// </summary>
        private HtmlTextWriter _writer;

        //
        // standard
        //

        private static string[] _STANDARD_STYLES = new string[]
        {
            ".i-hb-box {-moz-user-select:none;-webkit-user-select:none;user-select:none;padding:3px 2px 2px 1px;}",
            ".i-hb-box td {white-space:nowrap;vertical-align:center;font-family:arial;font-size:12px;font-style:normal;font-weight:normal;}",
            ".i-hb-el {}",
            ".i-hb-el-core {width:100%;}",
            ".i-hb-el-core tr {border-left:10px solid transparent;}",
            ".i-hb-el-core td {height:16px;}",
            ".i-hb-child-box {}",
            ".i-hb-line,.i-hb-toggle,.i-hb-icon,.i-hb-checkbox {width:16px;}",
            ".i-hb-selected {}",
            "table.i-hb-el-core:hover {background-color:#ebeff2;}",
            "table.i-hb-selected.i-hb-el-core:hover tr {border-left:10px solid #c5d0d8;}",
            "table.i-hb-el-core:hover tr {border-left:10px solid #ebeff2;}",
            ".i-hb-selected .i-hb-line, .i-hb-selected .i-hb-toggle, .i-hb-selected .i-hb-icon, .i-hb-selected .i-hb-checkbox, .i-hb-selected .i-hb-text, .i-hb-selected .i-hb-attribute {background-color:#c5d0d8;}",
            ".i-hb-selected tr {border-left:10px solid #c5d0d8;}",
            ".i-hb-nodisp {display:none !important;}",
            ".i-hb-toggle {}",
            ".i-hb-expanded {}",
            ".i-hb-active {}",
            ".i-hb-action {}",
            ".i-hb-line {}",
            ".i-hb-icon {}",
            ".i-hb-text {padding-left:2px;cursor:default;}",
            ".i-hb-attribute {padding-left:2px;cursor:default;}"
        };

        /// <summary>
        /// The {0} marker is filled in by writeStyles through plain string replacement, because
        /// string.Format would reject the literal CSS braces.
        /// </summary>
        private static string[] _STANDARD_URL_STYLES = new string[]
        {
            "td.i-hb-checkbox {background-image:url({0}/Graphics/skins/dorveren/icn_checkbox-off_enabled.png);background-position:center;background-repeat:no-repeat;}",
            "td.i-hb-checkbox:hover {background-image:url({0}/Graphics/skins/dorveren/icn_checkbox-off_over.png);background-position:center;background-repeat:no-repeat;}",
            "td.i-hb-checkbox:active {background-image:url({0}/Graphics/skins/dorveren/icn_checkbox-off_press.png);background-position:center;background-repeat:no-repeat;}",
            "td.i-hb-checkbox.i-hb-checked {background-image:url({0}/Graphics/skins/dorveren/icn_checkbox-on_enabled.png);background-position:center;background-repeat:no-repeat;}",
            "td.i-hb-checkbox.i-hb-checked:hover {background-image:url({0}/Graphics/skins/dorveren/icn_checkbox-on_over.png);background-position:center;background-repeat:no-repeat;}",
            "td.i-hb-checkbox.i-hb-checked:active {background-image:url({0}/Graphics/skins/dorveren/icn_checkbox-on_press.png);background-position:center;background-repeat:no-repeat;}"
        };

        /// <summary>
        /// Has no leading slash, so UrlRoot must end with one for image paths to form correctly;
        /// the URL styles above insert their own slash after the root instead.
        /// </summary>
        private static string _IMAGE_PATH = "Graphics/skins/dorveren/";

        //
        // constructors
        //

        public HtmlHierarchyWriter(string id)
        {
            _id = id;

            _writer = null;
        }

        //
        // public properties
        //

        /// <summary>
        /// default standard styles
        /// </summary>
        public static String[] STANDARD_STYLES
        {
            get
            {
                return _STANDARD_STYLES;
            }
        }

        /// <summary>
        /// optional override styles
        /// </summary>
        public String[] Styles
        {
            get
            {
                // A new empty array is returned on each call and the property is not virtual, so
                // writeStyleOverrides and the derived document writer write no override rules.
                String[] values = new String[0];

                return values;
            }
        }
        
        public String ColumnCaptionName
        {
            get
            {
                return _columnCaptionName;
            }
            set
            {
                _columnCaptionName = value;
            }
        }

        public String UrlRoot
        {
            get
            {
                return _urlRoot;
            }
            set
            {
                _urlRoot = value;
            }
        }
        

        /// <summary>
        /// default output target uses a standard hybrid of xhtml and html
        /// </summary>
        public TextWriter Writer
        {
            get
            {
                return _writer;
            }
            set
            {
                if (_writer != null)
                {
                    _writer = null;
                }

                // A null value selects an in-memory buffer; this branch does not register the
                // extra attributes that are added below for caller-supplied writers.
                if (value == null)
                {
                    // use a string buffer
                    TextWriter tw = new StringWriter(new StringBuilder());
                    _writer = new XhtmlTextWriter(tw);
                }
                else
                {
                    // Any HtmlTextWriter, including an XhtmlTextWriter, is stored as given without
                    // further configuration.
                    if ((value as HtmlTextWriter) != null)
                    {
                        _writer = value as HtmlTextWriter;
                    }
                    else
                    {
                        // Other TextWriters are wrapped. XhtmlTextWriter filters attributes per
                        // element, so the table spacing, the script type and source, and the
                        // custom div attributes written by the render methods are registered to
                        // keep them in the output.
                        XhtmlTextWriter writer = new XhtmlTextWriter(value);
                        writer.AddRecognizedAttribute("table", "cellspacing");
                        writer.AddRecognizedAttribute("table", "cellpadding");
                        writer.AddRecognizedAttribute("script", "type");
                        writer.AddRecognizedAttribute("script", "src");
                        writer.AddRecognizedAttribute("div", "ColumnCaptionName");
                        writer.AddRecognizedAttribute("div", "UniqueName");
                        writer.AddRecognizedAttribute("div", "Level");
                        _writer = writer;
                    }
                }
            }
        }

        //
        // public methods
        //

        public void writeStyles()
        {
            // Writes bare CSS rules one per line with no style tag around them, so the caller
            // decides where they are placed.
            if (_writer == null)
            {
                return;
            }

            _writer.BeginRender();

            // Plain rules come first, then the image rules, so the image rules follow the plain
            // rules in the output.
            foreach (string style in STANDARD_STYLES)
            {
                _writer.WriteLine(style);
            }

            foreach (string urlStyle in _STANDARD_URL_STYLES)
            {
                // Example: with UrlRoot "/app" the first rule becomes
                // url(/app/Graphics/skins/dorveren/icn_checkbox-off_enabled.png); with a null
                // UrlRoot, Replace removes the marker altogether.
                string style = urlStyle.Replace("{0}", _urlRoot);

                _writer.WriteLine(style);
            }

            _writer.EndRender();
        }

        public void writeStyleOverrides()
        {
            if (_writer == null)
            {
                return;
            }

            _writer.BeginRender();

            foreach (string style in Styles)
            {
                _writer.WriteLine(style);
            }

            _writer.EndRender();
        }

        /// <summary>
        /// Wraps the root rows in the i-hb-box div that carries the id and the ColumnCaptionName
        /// attribute, so the whole tree sits under one element.
        /// </summary>
        public void renderHierarchyBody(List<Member> rootElements)
        {
            if (_writer == null)
            {
                return;
            }

            _writer.BeginRender();

            _writer.AddAttribute(HtmlTextWriterAttribute.Id, _id);
            // This custom attribute is recognized for div only when the setter wrapped a plain
            // TextWriter.
            _writer.AddAttribute("ColumnCaptionName", ColumnCaptionName);
            _writer.AddAttribute(HtmlTextWriterAttribute.Class, "i-hb-box");
            _writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // root elements

            writeElements(rootElements, null);

            _writer.RenderEndTag();

            _writer.EndRender();
        }

        /// <summary>
        /// Writes the same rows as renderHierarchyBody but without the wrapper div.
        /// </summary>
        public void renderHierarchy(List<Member> rootElements)
        {
            if (_writer == null)
            {
                return;
            }

            _writer.BeginRender();

            // root elements

            writeElements(rootElements, null);

            _writer.EndRender();
        }

        /// <summary>
        /// Renders only the given children. parentInfo must be the MemberInfo chain of their
        /// parent, because each child's connector images are derived by walking it. Passing null
        /// draws them as roots.
        /// </summary>
        public void renderChildren(List<Member> children, MemberInfo parentInfo)
        {
            if (_writer == null)
            {
                return;
            }

            _writer.BeginRender();

            writeElements(children, parentInfo);

            _writer.EndRender();
        }

        /// <summary>
        /// Carries one member and its position among its siblings into writeElement; writeElements
        /// reuses a single instance for a whole sibling list.
        /// </summary>
        public class RenderItem
        {
            private Member _member;
            private MemberInfo _parentInfo;
            /// <summary>
            /// Both flags default to true, which matches a list holding a single element.
            /// </summary>
            private bool _first = true;
            private bool _last = true;

            public RenderItem()
            { 
            }

            public Member Element
            {
                get
                {
                    return _member;
                }
                set
                {
                    _member = value;
                }
            }
            
            public bool First
            {
                get
                {
                    return _first;
                }
                set
                {
                    _first = value;
                }
            }

            public bool Last
            {
                get
                {
                    return _last;
                }
                set
                {
                    _last = value;
                }
            }

            public MemberInfo ParentInfo
            {
                get
                {
                    return _parentInfo;
                }
                set
                {
                    _parentInfo = value;
                }
            }
        }

        //
        // private methods
        //
        private void writeElements(List<Member> elements, MemberInfo parentInfo)
        {
            // One RenderItem is reused for every sibling, so all four fields are reassigned on
            // each pass. writeElement replaces ParentInfo, and without the reset below the next
            // sibling would inherit it.
            HtmlHierarchyWriter.RenderItem ri = new HtmlHierarchyWriter.RenderItem();

            // Count is read without a null check, so a null list throws; an empty list writes
            // nothing.
            for (int i = 0; i < elements.Count; i++)
            {
                ri.Element = elements[i];
                // Example: for three siblings, index 0 gets First, index 2 gets Last and index 1
                // gets neither; a lone element gets both.
                ri.First = i == 0;
                ri.Last = i == elements.Count - 1;
                ri.ParentInfo = parentInfo;

                writeElement(ri);
            }
        }

        private void writeElement(HtmlHierarchyWriter.RenderItem ri)
        {
            string name = string.Empty;

            // The row's outer div carries the node id prefixed with EL, the UniqueName and the
            // Level, which identify the member in the output markup.
            _writer.AddAttribute(HtmlTextWriterAttribute.Id, "EL" + Convert.ToString(ri.Element.NodeID));
            _writer.AddAttribute("UniqueName", ri.Element.UniqueName);
            _writer.AddAttribute("Level", Convert.ToString(ri.Element.Level));

            name = "i-hb-el";
            _writer.AddAttribute(HtmlTextWriterAttribute.Class, name);
            _writer.RenderBeginTag(HtmlTextWriterTag.Div);


            // Selected members get the extra i-hb-selected class, which the standard styles colour
            // and border.
            name = "i-hb-el-core" + (ri.Element.Selected ? " i-hb-selected" : string.Empty);
            _writer.AddAttribute(HtmlTextWriterAttribute.Class, name);
            _writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            _writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            _writer.RenderBeginTag(HtmlTextWriterTag.Table);
                

            _writer.RenderBeginTag(HtmlTextWriterTag.Tbody);

            _writer.RenderBeginTag(HtmlTextWriterTag.Tr);

            // The loop below runs up to cellsPerRow inclusive, giving Level + 4 cells: Level line
            // cells, then toggle, icon, checkbox and text. Example: Level 2 yields six cells, with
            // indices 0 and 1 for lines, 2 for the toggle, 3 for the icon, 4 for the checkbox and
            // 5 for the text.
            int cellsPerRow = ri.Element.Level + 3;

            // build member info

            HtmlHierarchyWriter.MemberInfo mi = buildMemberInfo(ri);

            // build list of lines

            List<string> classicImages = buildClassicImageList(mi);

            // write the cells

            for (int i = 0; i <= cellsPerRow; i++)
            {
                // The class must be added before RenderBeginTag opens the td, since pending
                // attributes attach to the next tag opened.
                writeCellAttributes(i, ri);
                _writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writeCellContent(i, ri, classicImages);
                _writer.RenderEndTag();
            }

            _writer.RenderEndTag(); // </tr>

            _writer.RenderEndTag(); // </tbody>
            _writer.RenderEndTag(); // </table>


            // write children
            name = "i-hb-child-box";
            // The child container is always written, even for collapsed members and leaves.
            // Collapsed children are present in the markup but hidden by i-hb-nodisp, and leaves
            // get an empty hidden div.
            if (!ri.Element.HasChildren || !ri.Element.Expanded)
            {
                name += " i-hb-nodisp";
            }
            _writer.AddAttribute(HtmlTextWriterAttribute.Class, name);
            _writer.RenderBeginTag(HtmlTextWriterTag.Div);

            mi.Parent = ri.ParentInfo;
            ri.ParentInfo = mi;

            // Recursion depth follows tree depth. Children is passed without a null check, so each
            // member needs a non-null list, empty for leaves.
            writeElements(ri.Element.Children, mi);

            // Closes the child container first, then the i-hb-el div opened at the top of this
            // method.
            _writer.RenderEndTag();
            _writer.RenderEndTag();
        }

        /// <summary>
        /// Chooses the td class by cell index relative to Level; this index layout must stay in
        /// step with writeCellContent and with the cell count in writeElement.
        /// </summary>
        private void writeCellAttributes(int idx, HtmlHierarchyWriter.RenderItem ri)
        {
            string value = string.Empty;

            // Indices below Level are the indentation columns, one per ancestor level.
            if (idx < ri.Element.Level)
            {
                value = "i-hb-line";
                _writer.AddAttribute(HtmlTextWriterAttribute.Class, value);
            }
            else
                if (idx == ri.Element.Level)
                {
                    // The toggle is marked as an action only when the member has children, and
                    // i-hb-expanded is added only when it is also expanded.
                    value = "i-hb-toggle";
                    if (ri.Element.HasChildren)
                    {
                        value += " i-hb-action";
                        if (ri.Element.Expanded)
                        {
                            value += " i-hb-expanded";
                        }
                    }
                    _writer.AddAttribute(HtmlTextWriterAttribute.Class, value);
                }
                else
                    if (idx == ri.Element.Level + 1)
                    {
                        value = "i-hb-action i-hb-icon";
                        _writer.AddAttribute(HtmlTextWriterAttribute.Class, value);
                    }
                    else
                        if (idx == ri.Element.Level + 2)
                        {
                            // The checkbox cell gets no content; its appearance comes from the
                            // td.i-hb-checkbox background rules in writeStyles.
                            value = "i-hb-action i-hb-checkbox";
                            _writer.AddAttribute(HtmlTextWriterAttribute.Class, value);
                        }
                        else
                            if (idx == ri.Element.Level + 3)
                            {
                                value = "i-hb-action i-hb-text";
                                _writer.AddAttribute(HtmlTextWriterAttribute.Class, value);
                            }
                            else
                            {
                                value = "i-hb-action i-hb-attribute";
                                _writer.AddAttribute(HtmlTextWriterAttribute.Class, value);
                            }
        }

        /// <summary>
        /// Uses the same index layout as writeCellAttributes. lineImages must hold at least Level +
        /// 1 entries, which buildClassicImageList provides for indices 0 through Level.
        /// </summary>
        private void writeCellContent(
            int idx,
            HtmlHierarchyWriter.RenderItem ri,
            List<string> lineImages)
        {
            if (idx < ri.Element.Level)
            {
                writeImage(lineImages[idx]);
            }
            else
                if (idx == ri.Element.Level)
                {
                    // At index Level, the list's last entry is the member's own connector,
                    // carrying the plus, minus or plain state.
                    writeImage(lineImages[idx]);
                }
                else
                    if (idx == ri.Element.Level + 1)
                    {
                        writeImage(getIconImageSrc(ri));
                    }
                    else
                        if (idx == ri.Element.Level + 2)
                        {
                            // checkbox
                        }
                        else
                            if (idx == ri.Element.Level + 3)
                            {
                                // A blank ColumnCaptionName, or one exactly equal to the caption
                                // OutputFormat string, shows Caption; any other value shows
                                // UniqueName. The text is HTML-encoded either way.
                                if(string.IsNullOrWhiteSpace(ColumnCaptionName) || ColumnCaptionName.CompareTo("<OutputFormat type=\"caption\"/>") == 0)
                                {
                                    _writer.WriteEncodedText(ri.Element.Caption);
                                }
                                else
                                {
                                    _writer.WriteEncodedText(ri.Element.UniqueName);
                                }
                            }
                            else
                            {
                                // attribute

                                string text = string.Empty;

                                _writer.WriteEncodedText(text);
                            }
        }

        private void writeImage(string src)
        {
            // An empty alt attribute is written on every connector and icon image.
            _writer.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
            _writer.AddAttribute(HtmlTextWriterAttribute.Src, src);

            _writer.RenderBeginTag(HtmlTextWriterTag.Img);
            _writer.RenderEndTag();
        }

        private string getIconImageSrc(HtmlHierarchyWriter.RenderItem ri)
        {
            // Every member gets the same icon, because ri is not consulted.
            string src = UrlRoot + _IMAGE_PATH + "element.gif";
            
            return src;
        }

        private string getCheckboxImageSrc(HtmlHierarchyWriter.RenderItem ri)
        {
            string src = UrlRoot + _IMAGE_PATH + "checkbox-0.gif";

            return src;
        }

        //
        // HierarchyAlgorithm port
        //

        [System.Runtime.Serialization.DataContract]
        public class MemberInfo
        {
            /// <summary>
            /// Holds one row's position in the tree; Parent links to the enclosing row's info,
            /// forming the ancestor chain that the image builders walk.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public int Id;
            [System.Runtime.Serialization.DataMember]
            public bool First;
            [System.Runtime.Serialization.DataMember]
            public bool Last;
            [System.Runtime.Serialization.DataMember]
            public int Level;
            /// <summary>
            /// Set by buildMemberInfo to 0 for a leaf, 1 for collapsed and 2 for expanded; the
            /// image builders throw on any other value.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public int State;
            [System.Runtime.Serialization.DataMember]
            public MemberInfo Parent;
            [System.Runtime.Serialization.DataMember]
            public string UniqueName = string.Empty;
        }

        private MemberInfo buildMemberInfo(HtmlHierarchyWriter.RenderItem ri)
        {
            MemberInfo mi = new MemberInfo();

            mi.First = ri.First;
            mi.Last = ri.Last;
            mi.Level = ri.Element.Level;
            mi.Id = ri.Element.NodeID;
            // Example: a member with children that is not expanded gets State 1, and an expanded
            // one gets State 2.
            mi.State = ri.Element.HasChildren ? (ri.Element.Expanded ? 2 : 1) : 0;
            mi.UniqueName = ri.Element.UniqueName;
            // For a root row ParentInfo is null, and that ends the upward walk in
            // buildClassicImageList.
            mi.Parent = ri.ParentInfo;

            return mi;
        }

        /// <summary>
        /// Returns one image path per cell from index 0 to Level. The list is built right to left:
        /// the member's own connector goes in first, and each step up the ancestor chain pushes
        /// entries onto the front. The counts telescope to Level + 1 whenever each member's level
        /// exceeds its parent's.
        /// </summary>
        private List<string> buildClassicImageList(HtmlHierarchyWriter.MemberInfo member)
        {
            List<string> images = new List<string>();
            string prefix = UrlRoot + _IMAGE_PATH;
            HtmlHierarchyWriter.MemberInfo current = member;

            HtmlHierarchyWriter.MemberInfo parent = current.Parent;
            // A root has no parent, so -1 stands for the level above the top.
            int pLevel = parent != null ? parent.Level : -1;
            int cLevel = current.Level;
            int cState = current.State;

            // For a root, the state image sits in the last slot and the Level slots before it are
            // all longline.gif. Example: a collapsed root at Level 2 yields longline, longline,
            // plusline.
            if (parent == null)
            {
                // root member
                switch (cState)
                {
                    case 1: // collapsed
                        images.Add(prefix + "plusline.gif");
                        break;
                    case 2: // expanded
                        images.Add(prefix + "minusline.gif");
                        break;
                    case 0: // terminal
                        images.Add(prefix + "longline.gif");
                        break;
                    default:
                        throw new Exception();
                }

                // unshift margins
                for (int i = cLevel - 1; i >= 0; i--)
                {
                    images.Insert(0, prefix + "longline.gif");
                }
            }
            else
            {
                // e.g. switching around the start of the next level later
                bool showFirstLast = false;
                // showFirstLast is fixed at false, so cLast is always the Last flag and every
                // ternary on showFirstLast below takes its second choice.
                bool cLast;
                if (showFirstLast)
                {
                    cLast = current.First;
                }
                else
                {
                    cLast = current.Last;
                }
                // longGap means the member sits more than one level below its parent.
                bool longGap = (cLevel - pLevel) > 1;

                // first, generate the end
                if (longGap)
                {
                    // Example with the parent at Level 0 and this member at Level 3: the state
                    // image goes in first, the loop adds one longline.gif, and then t.gif or l.gif
                    // goes in front, giving three entries for levels 1 to 3.
                    switch (cState)
                    {
                        case 1: // collapsed
                            images.Insert(0, prefix + "plusline.gif");
                            break;
                        case 2: // expanded
                            images.Insert(0, prefix + "minusline.gif");
                            break;
                        case 0: // terminal
                            images.Insert(0, prefix + "longline.gif");
                            break;
                        default:
                            throw new Exception();
                    }

                    for (long i = cLevel - 2; i > pLevel; i--)
                    {
                        images.Insert(0, prefix + "longline.gif");
                    }

                    if (cLast)
                    {
                        images.Insert(0, prefix + (showFirstLast ? "r.gif" : "l.gif"));
                    }
                    else
                    {
                        images.Insert(0, prefix + "t.gif");
                    }
                }
                else
                {
                    // Adjacent level: a single entry combines the sibling position with the state,
                    // using the l variants for a last sibling and the t variants otherwise,
                    // prefixed with plus or minus when the member has children.
                    if (cLast)
                    {
                        switch (cState)
                        {
                            case 1: // collapsed
                                images.Insert(0, prefix + (showFirstLast ? "plusr.gif" : "plusl.gif"));
                                break;
                            case 2: // expanded
                                images.Insert(0, prefix + (showFirstLast ? "minusr" : "minusl.gif"));
                                break;
                            case 0: // terminal
                                images.Insert(0, prefix + (showFirstLast ? "r.gif" : "l.gif"));
                                break;
                            default:
                                throw new Exception();
                        }

                    }
                    else
                    {
                        switch (cState)
                        {
                            case 1: // collapsed
                                images.Insert(0, prefix + "plust.gif");
                                break;
                            case 2: // expanded
                                images.Insert(0, prefix + "minust.gif");
                                break;
                            case 0: // terminal
                                images.Insert(0, prefix + "t.gif");
                                break;
                            default:
                                throw new Exception();
                        }
                    }
                }

                // do the lines for parent levels
                current = parent;
                // Moves to the parent. Its own column is filled only while it still has a parent,
                // so a root ancestor's column is covered by the blanks added after the loop.
                parent = current.Parent;

                while (parent != null)
                {
                    cLevel = current.Level;
                    pLevel = parent.Level;

                    // Levels skipped between an ancestor and its own parent are padded with
                    // blank.gif.
                    if ((cLevel - pLevel) > 1)
                    {
                        for (long i = cLevel - 1; i > pLevel; i--)
                        {
                            images.Insert(0, prefix + "blank.gif");
                        }
                    }

                    // An ancestor that is not the last of its siblings gets vline.gif in its
                    // column; a last sibling gets blank.gif.
                    bool lastCheck = showFirstLast ? current.First : current.Last;

                    if (!lastCheck)
                    {
                        images.Insert(0, prefix + "vline.gif");
                    }
                    else
                    {
                        images.Insert(0, prefix + "blank.gif");
                    }

                    current = parent;
                    parent = current.Parent;
                }

                // do the last level of lines
                int distance = current.Level;

                // The topmost ancestor contributes its Level blanks here, and one more blank fills
                // index 0. Example: a child at Level 1 under a root at Level 0 ends as blank.gif
                // followed by its connector, two entries for Level + 1.
                for (int i = 0; i < distance; i++)
                {
                    images.Insert(0, prefix + "blank.gif");
                }

                // create the actual margin
                images.Insert(0, prefix + "blank.gif");
            }

            return images;
        }

        /// <summary>
        /// Appends to a list supplied by the caller instead of returning a new one. In the gap
        /// case, the connector is inserted after the longline.gif entries, so it ends up in front
        /// of them and no separate state image is added.
        /// </summary>
        private void buildImageList(HtmlHierarchyWriter.MemberInfo member, List<string> images)
        {
            string prefix = UrlRoot + _IMAGE_PATH;

            HtmlHierarchyWriter.MemberInfo current = member;

            HtmlHierarchyWriter.MemberInfo parent = current.Parent;
            int pLevel = parent != null ? parent.Level : -1;
            int cLevel = current.Level;

            int cState = current.State;

            if (parent == null)
            {
                // root member
                switch (cState)
                {
                    case 1: // collapsed
                        images.Add(prefix + "plusline.gif");
                        break;
                    case 2: // expanded
                        images.Add(prefix + "minusline.gif");
                        break;
                    case 0: // terminal
                        images.Add(prefix + "longline.gif");
                        break;
                    default:
                        throw new Exception();
                }

                // unshift margins
                for (int i = cLevel - 1; i >= 0; i--)
                {
                    images.Insert(0, prefix + "longline.gif");
                }
            }
            else
            {
                // e.g. switching around the start of the next level later
                bool showFirstLast = false;
                bool cLast;
                if (showFirstLast)
                {
                    cLast = current.First;
                }
                else
                {
                    cLast = current.Last;
                }
                bool longGap = (cLevel - pLevel) > 1;

                // first, generate the end
                if (longGap)
                {
                    for (long i = cLevel - 1; i > pLevel; i--)
                    {
                        images.Insert(0, prefix + "longline.gif");
                    }
                }

                if (cLast)
                {
                    switch (cState)
                    {
                        case 1: // collapsed
                            images.Insert(0, prefix + (showFirstLast ? "plusr.gif" : "plusl.gif"));
                            break;
                        case 2: // expanded
                            images.Insert(0, prefix + (showFirstLast ? "minusr" : "minusl.gif"));
                            break;
                        case 0: // terminal
                            images.Insert(0, prefix + (showFirstLast ? "r.gif" : "l.gif"));
                            break;
                        default:
                            throw new Exception();
                    }

                }
                else
                {
                    switch (cState)
                    {
                        case 1: // collapsed
                            images.Insert(0, prefix + "plust.gif");
                            break;
                        case 2: // expanded
                            images.Insert(0, prefix + "minust.gif");
                            break;
                        case 0: // terminal
                            images.Insert(0, prefix + "t.gif");
                            break;
                        default:
                            throw new Exception();
                    }
                }

                // do the lines for parent levels
                current = parent;
                parent = current.Parent;

                while (parent != null)
                {
                    cLevel = current.Level;
                    pLevel = parent.Level;

                    if ((cLevel - pLevel) > 1)
                    {
                        for (long i = cLevel - 1; i > pLevel; i--)
                        {
                            images.Insert(0, prefix + "blank.gif");
                        }
                    }

                    // Uses the same ancestor rule as buildClassicImageList: vline.gif for an
                    // ancestor that is not last among its siblings, blank.gif otherwise.
                    cLast = showFirstLast ? current.First : current.Last;

                    if (!cLast)
                    {
                        images.Insert(0, prefix + "vline.gif");
                    }
                    else
                    {
                        images.Insert(0, prefix + "blank.gif");
                    }

                    current = parent;
                    parent = current.Parent;
                }

                // do the last level of lines
                int distance = current.Level;

                for (int i = 0; i < distance; i++)
                {
                    images.Insert(0, prefix + "blank.gif");
                }

                // create the actual margin
                images.Insert(0, prefix + "blank.gif");
            }
        }
    }
}
