/*
 * Renders an XmlDocument as a coloured, optionally indented RTF string. SetXmlDocument stores the
 * document and runs ParseDocument, which writes the FormatStore header and passes each top-level
 * node to ParseDocumentChilds. That method indents by nesting level with \tab and routes
 * declarations, elements and comments to their writers. ParseXmlElement writes the tag and
 * attributes, then its children, recursing into child elements at level + 1 so indentation follows
 * depth. Colour changes are FormatStore tag strings written before each piece, and the result is
 * read through XmlRtfDocument.
 */
using System;
using System.Xml;
using System.Text;

namespace EltaNor.XMLViewer.Document
{
	/// <summary>
	/// Summary description for Document.
	/// </summary>
	internal class Document
	{
		/// <summary>
		/// Scratch buffer for escaping text nodes in ParseXmlElement; cleared before and after each
		/// use.
		/// </summary>
		StringBuilder tmpStringBuuilder;
		XmlDocument xmlDocument;	
		internal FormatStore formatStore;

        public string XmlRtfDocument
		{
			get	{return xmlRtfDocument;}
		}
		
		public Document()
		{
			formatStore = new FormatStore();
			tmpStringBuuilder = new StringBuilder(1024);
			xmlDocument = null;
			// Indentation is on by default; when false every \tab loop runs zero times.
			indentTags = true;
			xmlRtfDocument = "";
		}
		string xmlRtfDocument;
		internal bool indentTags;
		
		public void SetXmlDocument(XmlDocument xmlDocument)
		{
			this.xmlDocument = xmlDocument;
			ParseDocument();
		}

		private void ParseDocument()
		{
			// A null document leaves xmlRtfDocument as it was: the previous result, or ""
			// initially.
			if (xmlDocument == null)
			{
				return;
			}
			
			StringBuilder strBuilder = new StringBuilder(8192);
			
			strBuilder.Append(formatStore.RtfHeader);
			
			foreach (XmlNode childNode in xmlDocument.ChildNodes)
			{
				ParseDocumentChilds(childNode, ref strBuilder, 0);
			}

			xmlRtfDocument = strBuilder.ToString();
		}
		
		private void ParseDocumentChilds(XmlNode node, ref StringBuilder strBuilder, int level)
		{
			for(int i = 0; (indentTags && i < level); i++)
			{
				strBuilder.Append("\\tab ");
			}
			// Dispatches on the runtime class name. Node kinds not listed here, such as
			// XmlWhitespace or XmlDocumentType, emit only their indentation. Top-level comments
			// get a paragraph break here because ParseXmlComment writes none.
			switch (node.GetType().Name)
			{
				case "XmlDeclaration":
					ParseXmlDeclaration(node, ref strBuilder);
					break;

				case "XmlElement":
					ParseXmlElement(node, ref strBuilder, level);
					break;

				case "XmlComment":
					ParseXmlComment(node, ref strBuilder, level);
					strBuilder.Append("\\par ");
					break;
			}
		}

		private void ParseXmlDeclaration(XmlNode node, ref StringBuilder strBuilder)
		{
			strBuilder.Append(formatStore.SymbolTag);
			strBuilder.Append("<?");
			strBuilder.Append("xml ");
		
			strBuilder.Append(formatStore.AttributeTag);
			
			bool isStr = false, isNumber = false;
			
			// Walks the declaration text and switches colours around quoted values. For
			// version="1.0", "version" is in attribute colour and =" in symbol colour, then the
			// value colour starts. The first value character is a digit, so a space goes in first,
			// keeping it from running into a numbered control word ending the tag. The closing
			// quote switches back to attribute colour.
			for(int i = 0; i < node.InnerText.Length; i++)
			{
				if ((node.InnerText[i] == '=') && (i < node.InnerText.Length) &&  (node.InnerText[i+1] == '"'))
				{
					strBuilder.Append(formatStore.SymbolTag);					
					strBuilder.Append(node.InnerText[i++]);
					strBuilder.Append(node.InnerText[i]);
	
					strBuilder.Append(formatStore.AttributeTextTag);
					isStr = true;
					isNumber = true;
				}
				else if ((node.InnerText[i] == '"') && (isStr != false))
				{
					strBuilder.Append(formatStore.SymbolTag);
					strBuilder.Append(node.InnerText[i]);					
					strBuilder.Append(formatStore.AttributeTag);
					isStr = false;
					isNumber = true;
				}
				else
				{
					if (isNumber)
					{
						isNumber = false;
						if (Char.IsDigit(node.InnerText[i]))
						{
							strBuilder.Append(" ");
						}
					}
					strBuilder.Append(node.InnerText[i]);
				}
			}
			strBuilder.Append(formatStore.SymbolTag);
			
			// The declaration always ends with " ?>" and a paragraph break.
			strBuilder.Append(" ?>\\par ");
		}
		
		private void ParseXmlComment(XmlNode node, ref StringBuilder strBuilder, int level)
		{
			strBuilder.Append(formatStore.SymbolTag);
			strBuilder.Append("<!--");
			
			strBuilder.Append(node.InnerText);
	
			strBuilder.Append(formatStore.SymbolTag);
			
			strBuilder.Append("-->");
		}

		private void ParseXmlElement(XmlNode node, ref StringBuilder strBuilder, int level)
		{
			strBuilder.Append(formatStore.SymbolTag);
			strBuilder.Append("<");
			
			strBuilder.Append(formatStore.TagTag);
			strBuilder.Append(node.Name);
			

			if (node.Attributes != null && node.Attributes.Count > 0)
			{
				ParseXmlAttributes(node.Attributes,  ref strBuilder);
			}

			// Elements with no children are written self-closing, so <a></a> is shown as <a/>.
			if (node.ChildNodes == null || node.ChildNodes.Count == 0)
			{
				strBuilder.Append(formatStore.SymbolTag);
				strBuilder.Append("/>");
			}
			else
			{
				strBuilder.Append(formatStore.SymbolTag);
				strBuilder.Append(">");

				if (node.ChildNodes.Count != 0)
				{
					bool newLineAdded = false;
					
					// Child elements start a new line one level deeper, text and CDATA stay
					// inline, and comments start a new line indented one level deeper. Other child
					// kinds are written as nothing.
					foreach (XmlNode childNode in node.ChildNodes)
					{
						switch (childNode.GetType().Name)
						{
							case "XmlElement":
								newLineAdded = true;
								strBuilder.Append("\\par ");
								ParseDocumentChilds(childNode, ref strBuilder, level + 1);
								break;
							case "XmlText":
								strBuilder.Append(formatStore.TagTextTag);
								if (childNode.InnerText.Length > 0 && Char.IsDigit(childNode.InnerText, 0))
								{
									strBuilder.Append(" ");
								}
								tmpStringBuuilder.Length = 0;
								for (int i=0;i < childNode.InnerText.Length; i++)
								{
									if (IsUnicodeCharacter(childNode.InnerText[i]))
									{
										tmpStringBuuilder.Append("{\\uc1 \\u");
										tmpStringBuuilder.Append(((ushort)childNode.InnerText[i]).ToString());
										tmpStringBuuilder.Append("}");
									}  
									else
									{
										tmpStringBuuilder.Append(childNode.InnerText[i]);
									}
								}
								    
								// HtmlEncode turns characters such as <, > and & into entities.
								// The escape groups built above are made only of backslashes,
								// braces, letters, digits and spaces, which it leaves as they are.
								strBuilder.Append(System.Web.HttpUtility.HtmlEncode(tmpStringBuuilder.ToString()));
								tmpStringBuuilder.Length = 0;
								break;
							case "XmlCDataSection":
								strBuilder.Append(formatStore.SymbolTag);
								strBuilder.Append("<![CDATA[");
								
								strBuilder.Append(formatStore.CdataTag);
                                              strBuilder.Append(childNode.InnerText);
								strBuilder.Append(formatStore.SymbolTag);
						
								strBuilder.Append("]]>");
								break;

							case "XmlComment":
								strBuilder.Append("\\par ");
								for(int i = 0; (indentTags && i <= level); i++)
								{
									strBuilder.Append("\\tab ");
								}
								ParseXmlComment(childNode, ref strBuilder, level);
								break;
						}
					}
					// When a child element was written, the closing tag goes on its own line at
					// this element's indentation; text-only elements stay on one line, as in
					// <a>x</a>.
					if (newLineAdded)
					{
						strBuilder.Append("\\par ");
						for(int i = 0; (indentTags && i < level); i++)
						{
							strBuilder.Append("\\tab ");
						}
					}
					
				}
				
				strBuilder.Append(formatStore.SymbolTag);
				strBuilder.Append("</");
				
				strBuilder.Append(formatStore.TagTag);
				strBuilder.Append(node.Name);
                
				strBuilder.Append(formatStore.SymbolTag);
				strBuilder.Append(">");
			}
		}

		/// <summary>
		/// Each attribute is written as name in attribute colour, =" in symbol colour, the value in
		/// attribute-text colour, then a closing quote in symbol colour.
		/// </summary>
		private void ParseXmlAttributes(XmlAttributeCollection attributes, ref StringBuilder strBuilder)
		{
			foreach (XmlAttribute attribute in attributes)
			{
				strBuilder.Append(formatStore.AttributeTag);
				strBuilder.Append(attribute.Name);
				strBuilder.Append(formatStore.SymbolTag);
				strBuilder.Append("=\"");
				
				strBuilder.Append(formatStore.AttributeTextTag);
				strBuilder.Append(attribute.Value);
				strBuilder.Append(formatStore.SymbolTag);
				strBuilder.Append("\"");
			}
		}
		private bool IsUnicodeCharacter(char ch)
		{
			return (ch > 255);
		}
	}
}
