using System;
using System.Xml;

namespace AlnoLix.Tree.VFPump
{
	internal class ContextMenuLoader
	{
		private int id;
		
		private string description = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="ContextMenuLoader"/> class.
		/// </summary>
		/// <param name="node">The node.</param>
		public ContextMenuLoader(XmlNode node)
		{
			// loop through all attributes
			foreach(XmlAttribute attr in node.Attributes)
			{
				// Attribute names are matched case-insensitively; attributes that are not listed
				// are ignored, and a missing id leaves 0.
				switch(attr.LocalName.ToLower())
				{
					case "id":
					{
						// A non-numeric id makes Convert.ToInt32 throw a FormatException out of
						// the constructor.
						id = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
						break;
					}
					case "description":
					{
						description = node.Attributes[attr.LocalName].Value;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Gets the id.
		/// </summary>
		/// <value>The id.</value>
		public int Id
		{
			get
			{
				return id;
			}
		}
        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return description;
            }
        }
	}
}
