/*
 * Reads the node's type attribute, if present, once at construction and exposes it; without one,
 * Type stays null.
 */
using System;
using System.Xml;

namespace AlnoLix.Tree.VFPump
{
	class StatusBarItemLoader
	{
		private string type;
		public StatusBarItemLoader(XmlNode node)
		{
			foreach (XmlAttribute a in node.Attributes)
			{
				switch (a.LocalName)
				{
					case "type":
						type = node.Attributes["type"].Value;
						break;
				}
			}
		}

		public string Type
		{
			get { return type; }
		}

	}
}
