using System.Linq;
using System.Xml;
using System.Data.SqlClient;
using AlnoLix.Tools;

namespace AlnoLix.Tree.VFPump
{
	/// <summary>
	/// This class loads a toolbar item configuration from an XML node.
	/// </summary>
	internal class ToolBarItemLoader
	{
		// =========================================================
		// private objects
		// =========================================================
		private bool separator;                     // indicates, if this element is a separator
		/// <summary>
		/// Stays null when the item node has no menuid attribute, and for separators, so callers
		/// must allow a null MenuId.
		/// </summary>
		private string menuid;                      // menu id of the menu this menu item directs to

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="node">XMLNode to work on.</param>
		public ToolBarItemLoader(XmlNode node)
		{
			// defines, if this is a separator object
			switch (node.LocalName)
			{
				// Any other element name matches no case, leaving separator false and menuid null,
				// so an unknown node reads as a plain item without a menu.
				case "vf-toolbar-item":
					// read sections
					foreach (XmlAttribute at in node.Attributes)
					{
						// Only the menuid attribute is read; any other attribute on the item is
						// ignored.
						switch (at.LocalName)
						{
							case "menuid":
								// Reading by name inside the loop is harmless here, because this
								// branch runs only when that attribute exists.
								menuid = node.Attributes["menuid"].Value;
								break;
						}
					}

					// set separator indicator
					this.separator = false;
					break;

				case "vf-toolbar-item-separator":
					// set separator indicator
					this.separator = true;
					break;
			}
		}

		#region Properties
		/// <summary>
		/// Gets the menu id, to which this menu item refers.
		/// </summary>
		public string MenuId
		{
			get { return this.menuid; }
		}

		/// <summary>
		/// Gets, if this menu entry is a menu separator.
		/// </summary>
		public bool IsSeparator
		{
			get { return this.separator; }
		}
		#endregion
	}
}
