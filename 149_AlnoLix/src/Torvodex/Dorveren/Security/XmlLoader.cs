/*
 * Reads and edits an XmlDocument through a stack of nodes. The top of the stack is the current
 * node: SelectElement pushes a child, UnSelectElement pops it, and every read or write acts
 * relative to the top, so selects and unselects must be paired. Reads parse InnerText or attribute
 * values and return false, not throwing, when a node is missing or its text does not parse. Write
 * methods move, rename or remove nodes around the current one. Floats are stored with "." and
 * converted to the current culture's separator before parsing, matching how XmlBuilder writes
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using AlnoLix;


namespace Torvodex.Dorveren.Security
{
    /// <summary> Class utilized to load xml files </summary>
    public class XmlLoader
    {
        /// <summary>
        /// The document being read and edited; Xml returns its current InnerXml, including any
        /// edits.
        /// </summary>
        private XmlDocument document;
        /// <summary>
        /// Stays null until AddNamespacePrefix is first called. Each lookup by name uses it only
        /// when it is non-null, so prefixed names in a path resolve only after their prefixes are
        /// registered.
        /// </summary>
        private XmlNamespaceManager nsManager;
        /// <summary>
        /// The bottom entry is the root element pushed by the constructor. Popping that too leaves
        /// the stack empty, after which any member that peeks throws InvalidOperationException.
        /// </summary>
        private Stack<XmlNode> stack = new Stack<XmlNode>();
        /// <summary>
        /// -1 means no version was read: loadVersion was false, the root had no Version attribute,
        /// or its value was not an integer.
        /// </summary>
        private int version = -1;

        public XmlLoader(string xml, bool loadVersion)
        {
            document = new XmlDocument();
            // With no resolver, external resources such as a DTD that the text references are not
            // fetched.
            document.XmlResolver = null;

            // Malformed text throws XmlException here, before the stack holds anything.
            document.LoadXml(xml);
            stack.Push(document.DocumentElement);

            // LoadVersion reads from the top of the stack, which at this point is the root.
            if (loadVersion)
                LoadVersion();
        }
        //---------------------------------------------------------------------

        public XmlLoader(XmlDocument _document, bool loadVersion)
        {
            // The caller's document object is used as is, so every edit made through this loader
            // changes that document.
            document = _document;
            // If the document has no root, DocumentElement is null and null is pushed; later
            // members that use the current node then throw NullReferenceException.
            stack.Push(document.DocumentElement);

            if (loadVersion)
                LoadVersion();
        }
        //---------------------------------------------------------------------

        public int CustomVersion
        {
            get { return version; }
        }
        //---------------------------------------------------------------------

        public string NodeName
        {
            // XmlNode.Name includes any namespace prefix, for example "p:item".
            get { return stack.Peek().Name; }
        }
        //---------------------------------------------------------------------

        public int NodesCount { get { return stack.Peek().ChildNodes.Count; } }
        //---------------------------------------------------------------------

        public string Xml { get { return document.InnerXml; } }
        //---------------------------------------------------------------------

        public void UpgradeCustomVersion(int newVersion)
        {
            // Only the field changes. The Version attribute in the document stays as it was unless
            // WriteAttributeValue is also called while the root is current.
            version = newVersion;
        }
        //*********************************************************************
        // Load methods
        //*********************************************************************
        #region Load Methods

        public void AddNamespacePrefix(string prefix, string nameSpace)
        {
            // Created lazily on the document's NameTable, so the namespace names are shared with
            // the document.
            if (nsManager == null)
                nsManager = new XmlNamespaceManager(document.NameTable);

            nsManager.AddNamespace(prefix, nameSpace);
        }
        //---------------------------------------------------------------------

        public bool SelectElement(int childIndex)
        {
            // ChildNodes counts text, comment and whitespace nodes as well as elements. For
            // <a>hi<b/></a>, index 0 selects the text "hi" and index 1 selects b.
            if (childIndex < 0 || childIndex >= stack.Peek().ChildNodes.Count)
                return false;

            XmlNode node = stack.Peek().ChildNodes[childIndex];
            if (node == null)
                return false;

            // The node becomes current, so the caller must later call UnSelectElement to return to
            // the parent.
            stack.Push(node);

            return true;
            
        }
        //---------------------------------------------------------------------

        /// <summary> Selects a node ,if exists,with specified name. The node is
        /// setted as stack top </summary>
        public bool SelectElement(string name)
        {
            // name is an XPath expression evaluated from the current node: "b" finds the first
            // child element b, "b/c" a grandchild. Only the first match is taken.
            XmlNode node = nsManager != null ?
                            stack.Peek().SelectSingleNode(name, nsManager)
                            : node = stack.Peek().SelectSingleNode(name);

            // When nothing matches, the stack is left as it was.
            if (node == null)
                return false;

            stack.Push(node);

            return true;
        }
        //---------------------------------------------------------------------

        /// <summary> Unselects a node </summary>
        public void UnSelectElement()
        {
            // There is no guard: popping the root empties the stack, and popping an empty stack
            // throws InvalidOperationException.
            stack.Pop();
        }
        //---------------------------------------------------------------------
        
        /// <summary> Reads node value if exists, as stack top </summary>
        public bool ReadElement(out string value)
        {
            // Always succeeds. InnerText joins the text of all descendants, so <a>x<b>y</b></a>
            // gives "xy".
            value = stack.Peek().InnerText;
            return true;
        }
        //---------------------------------------------------------------------

        /// <summary> Reads node value if exists, as stack top </summary>
        public bool ReadElement(out int value)
        {
            // The out value is set before the try, so a failed parse leaves 0.
            value = 0;
            try
            {
                // "42" gives 42 and true. "4.2", an empty string or an overflowing "3000000000"
                // throws inside the try, so the method returns false with 0.
                value = Convert.ToInt32(stack.Peek().InnerText);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> Reads node value if exists, as stack top </summary>
        public bool ReadElement(out float value)
        {
            value = 0.0f;
            try
            {
                // In a culture whose decimal separator is a comma, "1.5" becomes "1,5" and parses
                // as 1.5.
                string node = stack.Peek().InnerText.Replace(@".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                value = Convert.ToSingle(node);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> Reads node value if exists, as stack top </summary>
        public bool ReadElement(out bool value)
        {
            value = false;
            try
            {
                // Convert.ToBoolean accepts "True" or "false" in any case; "1" or "yes" throws and
                // gives false.
                value = Convert.ToBoolean(stack.Peek().InnerText);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> Reads node value if exists, as stack top </summary>
        public bool ReadElement(out Guid value)
        {
            value = Guid.Empty;
            try
            {
                // The Guid constructor accepts the usual forms, with or without hyphens or braces;
                // any other text gives Guid.Empty and false.
                value = new Guid(stack.Peek().InnerText);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> Reads node value if exists, as stack top </summary>
        public bool ReadElement<T>(out T value) where T : struct
        {
            // Passing asString false means the text is read as an integer, not as an enum member
            // name.
            return ReadElement(out value, false);
        }
        //---------------------------------------------------------------------

        /// <summary> Reads node value if exists, as stack top </summary>
        public bool ReadElement<T>(out T value, bool asString) where T : struct
        {
            value = default(T);
            try
            {
                // With asString true, Enum.Parse matches the member name, for example "Red", and
                // throws ArgumentException if T is not an enum. With asString false, the int is
                // unboxed into T, which works only when T is int or an enum based on int. Any
                // other T throws InvalidCastException; either exception is caught and the method
                // returns false.
                if (asString)
                    value = (T)Enum.Parse(typeof(T), stack.Peek().InnerText);
                else
                    value = (T)(object)Convert.ToInt32(stack.Peek().InnerText);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------
        
        /// <summary> looks for the child element with the specified and reads its value </summary>
        public bool ReadElement(string name, out string value)
        {
            // The named forms look the child up with the same XPath rule as SelectElement, but
            // they do not push it, so the current node does not change.
            value = null;

            XmlNode node = nsManager != null ?
                             stack.Peek().SelectSingleNode(name, nsManager)
                             : node = stack.Peek().SelectSingleNode(name);

            // A missing node gives false and null, while a node that exists but is empty gives
            // true and "".
            if (node == null)
                return false;

            value = node.InnerText;
            return true;
        }
        //---------------------------------------------------------------------

        /// <summary> looks for the child element with the specified and reads its value </summary>
        public bool ReadElement(string name, out int value)
        {
            value = 0;

            XmlNode node = nsManager != null ?
                             stack.Peek().SelectSingleNode(name, nsManager)
                             : node = stack.Peek().SelectSingleNode(name);

            // From the false result alone, a caller cannot tell a missing node from text that did
            // not parse; both leave 0.
            if (node == null)
                return false;

            try
            {
                value = Convert.ToInt32(node.InnerText);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> looks for the child element with the specified and reads its value </summary>
        public bool ReadElement(string name, out float value)
        {
            value = 0.0f;

            XmlNode node = nsManager != null ?
                             stack.Peek().SelectSingleNode(name, nsManager)
                             : node = stack.Peek().SelectSingleNode(name);

            if (node == null)
                return false;

            try
            {
                // Uses the same "." to culture separator swap as the unnamed float read.
                string strValue = node.InnerText.Replace(@".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                value = Convert.ToSingle(strValue);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> looks for the child element with the specified and reads its value </summary>
        public bool ReadElement(string name, out bool value)
        {
            value = false;

            XmlNode node = nsManager != null ?
                            stack.Peek().SelectSingleNode(name, nsManager)
                            : node = stack.Peek().SelectSingleNode(name);

            if (node == null)
                return false;

            try
            {
                value = Convert.ToBoolean(node.InnerText);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> looks for the child element with the specified and reads its value </summary>
        public bool ReadElement(string name, out Guid value)
        {
            value = Guid.Empty;

            XmlNode node = nsManager != null ?
                        stack.Peek().SelectSingleNode(name, nsManager)
                        : node = stack.Peek().SelectSingleNode(name);

            if (node == null)
                return false;

            try
            {
                value = new Guid(node.InnerText);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> looks for the child element with the specified and reads its value </summary>
        public bool ReadElement<T>(string name, out T value) where T : struct
        {
            return ReadElement(name, out value, false);
        }
        //---------------------------------------------------------------------

        /// <summary> looks for the child element with the specified and reads its value </summary>
        public bool ReadElement<T>(string name, out T value, bool asString) where T : struct
        {
            // Enum and int handling follows the unnamed generic read; a missing node and a failed
            // conversion both return false with default(T).
            value = default(T);

            XmlNode node = nsManager != null ?
                            stack.Peek().SelectSingleNode(name, nsManager)
                            : node = stack.Peek().SelectSingleNode(name);

            if (node == null)
                return false;

            try
            {
                if (asString)
                    value = (T)Enum.Parse(typeof(T), node.InnerText);
                else
                    value = (T)(object)Convert.ToInt32(node.InnerText);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> looks for the child element with the specified and reads its value </summary>
        public bool ReadElement(string name, Stream value)
        {
            // The node text is decoded from base64 and written at the stream's current position.
            // The stream is not rewound, so a caller reading it back must reset Position. Text
            // that is not valid base64 throws before anything is written, and the method returns
            // false. This reverses XmlBuilder.AddElement(string, Stream).
            XmlNode node = nsManager != null ?
                            stack.Peek().SelectSingleNode(name, nsManager)
                            : node = stack.Peek().SelectSingleNode(name);

            if (node == null)
                return false;

            try
            {
                byte[] bytes = Convert.FromBase64String(node.InnerText);
                value.Write(bytes, 0, bytes.Length);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------
        
        /// <summary> Reads attribute value </summary>
        public bool ReadAttribute(string name, out string value)
        {
            value = null;

            // Attributes is null on non-element nodes, so if SelectElement(int) made a text node
            // current, this line throws NullReferenceException.
            XmlAttribute attrib = stack.Peek().Attributes[name];
            if (attrib == null)
                return false;

            value = attrib.Value;

            // An attribute that exists but is empty gives true and "".
            return true;
        }

        /// <summary> Reads attribute value </summary>
        public bool ReadAttribute(string name, out int value)
        {
            value = 0;

            XmlAttribute attrib = stack.Peek().Attributes[name];
            if (attrib == null)
                return false;

            try
            {
                // Parsing follows the element reads: "7" gives 7; anything unparsable gives 0 and
                // false.
                value = Convert.ToInt32(attrib.Value);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> Reads attribute value </summary>
        public bool ReadAttribute(string name, out bool value)
        {
            value = false;

            XmlAttribute attrib = stack.Peek().Attributes[name];
            if (attrib == null)
                return false;

            try
            {
                value = Convert.ToBoolean(attrib.Value);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> Reads attribute value </summary>
        public bool ReadAttribute(string name, out Guid value)
        {
            value = Guid.Empty;

            XmlAttribute attrib = stack.Peek().Attributes[name];
            if (attrib == null)
                return false;

            try
            {
                value = new Guid(attrib.Value);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> Reads attribute value </summary>
        public bool ReadAttribute<T>(string name, out T value) where T : struct
        {
            // asString false again: the attribute value is read as an integer.
            return ReadAttribute(name, out value, false);
        }
        //---------------------------------------------------------------------

        /// <summary> Reads attribute value </summary>
        public bool ReadAttribute<T>(string name, out T value, bool asString) where T : struct
        {
            value = default(T);

            XmlAttribute attrib = stack.Peek().Attributes[name];
            if (attrib == null)
                return false;

            try
            {
                // Same two conversion paths and failure rules as the generic element reads.
                if (asString)
                    value = (T)Enum.Parse(typeof(T), attrib.Value);
                else
                    value = (T)(object)Convert.ToInt32(attrib.Value);
                return true;
            }
            catch { }
            return false;
        }
        //---------------------------------------------------------------------

        /// <summary> Reads xml fragment </summary>
        public bool GetXmlFragment(out string value)
        {
            // Returns the markup of the children, not the node's own tags: with <a><b/></a>
            // current at a, the value is "<b />".
            value = stack.Peek().InnerXml;
            return true;
        }
        //---------------------------------------------------------------------

        /// <summary> Reads xml fragment </summary>
        public bool GetXmlFragment(string name, out string value)
        {
            value = null;

            XmlNode node = nsManager != null ?
                            stack.Peek().SelectSingleNode(name, nsManager)
                            : node = stack.Peek().SelectSingleNode(name);

            if (node == null)
                return false;

            // A missing child gives false; a child with no content gives true and "".
            value = node.InnerXml;
            return true;
        }
        //---------------------------------------------------------------------

        #endregion

        //*********************************************************************
        // Write methods
        //*********************************************************************
        #region Write Methodas

        /// <summary> Inserts a new element in the specified position. The new element 
        /// contains any node in moveAsChild list </summary>
        public bool InsertElement(string newName, MoveAsChildDelegate moveAsChild)
        {
            // Position -1 tells the other overload to append the new element at the end.
            return InsertElement(newName, -1, moveAsChild);
        }
        //---------------------------------------------------------------------

        /// <summary> Inserts a new element in the specified position. The new element 
        /// contains any node in moveAsChild list </summary>
        public bool InsertElement(string newName, 
                                  int position, 
                                  MoveAsChildDelegate moveAsChild)
        {
            // A null or empty name returns false before anything changes.
            if (String.IsNullOrEmpty(newName))
                return false;
            
            List<XmlNode> moveList = new List<XmlNode>();
            
            // Matching nodes are collected first because AppendChild moves each node out of the
            // live ChildNodes list, and changing that list while iterating over it would disturb
            // the loop. Only direct children are tested, by their Name.
            foreach (XmlNode node in stack.Peek().ChildNodes)
            {
                // With a null delegate nothing is moved, and the new element is inserted empty.
                if (moveAsChild != null && moveAsChild(node.Name))
                    moveList.Add(node);
            }

            XmlElement newElement = document.CreateElement(newName);
            
            foreach (XmlNode node in moveList)
            {
                // AppendChild detaches each node from the current node, so the matches move into
                // the new element in their original order.
                newElement.AppendChild(node);
            }

            // The new element is pushed and becomes current, so the caller must unselect it.
            // position indexes the children left after the move: if x, a, y has a moved out,
            // position 1 puts the new element before y, giving x, new, y. An index past the last
            // child yields null, and InsertBefore with null appends.
            if (position == -1)
                stack.Push(stack.Peek().AppendChild(newElement)); // add to the end
            else                                                  // add in specified position
                stack.Push(stack.Peek().InsertBefore(newElement, stack.Peek().ChildNodes[position]));

            return true;
        }
        //---------------------------------------------------------------------

        /// <summary> Renames the current node with a new name preserving its content and childs </summary>
        public bool RenameElement(string newName)
        {
            // XmlNode.Name is read-only, so renaming builds a new element and moves the content
            // across.
            XmlElement newElement = document.CreateElement(newName);
            XmlAttributeCollection attribCollection = stack.Peek().Attributes;
            XmlNodeList childList = stack.Peek().ChildNodes;

            // Each AppendChild removes FirstChild from the old node, so the loop ends when the old
            // node is empty. A node with no children skips the loop.
            while (stack.Peek().HasChildNodes)
            {
                newElement.AppendChild(stack.Peek().FirstChild);
            }

            // Each Append moves attribute 0 off the old node and shrinks the count, which ends the
            // loop.
            while (attribCollection.Count > 0)
            {
                newElement.Attributes.Append(attribCollection[0]);
            }

            XmlNode parentNode = stack.Peek().ParentNode;

            // The new element is inserted before the old one and the old one is then removed, so
            // the new element keeps its place among its siblings.
            parentNode.InsertBefore(newElement, stack.Peek());
            parentNode.RemoveChild(stack.Peek());
            
            stack.Pop();

            // The new element itself is selected, so it becomes the current node.
            stack.Push(newElement);
            return true;
        }
        //---------------------------------------------------------------------

        /// <summary> Removes current node from xml structure </summary>
        public void RemoveElement()
        {
            // A node with no parent is left in place and stays selected. Otherwise the node is
            // detached and popped, so the entry below it on the stack, usually its parent, becomes
            // current.
            if (stack.Peek().ParentNode != null)
            {
                stack.Peek().ParentNode.RemoveChild(stack.Peek());
                stack.Pop();    // only remove from structure, and unselect the node
            }
        }
        //---------------------------------------------------------------------

        /// <summary> Change or write attribute value </summary>
        public bool WriteAttributeValue(string name, string value)
        {
            // The method always returns true.
            bool retVal = true;
            XmlAttribute attrib = stack.Peek().Attributes[name];
            if (attrib == null)
            {
                // A missing attribute is created on the current node; an existing one is
                // overwritten.
                attrib = document.CreateAttribute(name);
                stack.Peek().Attributes.Append(attrib);
            }
            attrib.Value = value;
            return retVal;
        }
        //---------------------------------------------------------------------

        public void WriteElementValue(string value)
        {
            // InnerText replaces all children with one text node; markup characters in value are
            // kept as text, not parsed.
            stack.Peek().InnerText = value;
        }
        //---------------------------------------------------------------------

        public void WriteElementXml(string value)
        {
            // value is parsed as markup and replaces all children; malformed markup throws
            // XmlException.
            stack.Peek().InnerXml = value;
        }
        #endregion

        #region private metodos

        /// <summary>
        /// Reads the Version attribute that XmlBuilder's versioned constructor writes on the root.
        /// Version="3" sets version to 3; a missing or non-integer value leaves -1.
        /// </summary>
        private void LoadVersion()
        {
            string vValue = null;

            ReadAttribute("Version", out vValue);

            if (vValue != null)
            {
                try { version = Convert.ToInt32(vValue); }
                catch { }
            }
        }
        #endregion
    }
}
