/*
 * Builds one menu item from an XML node. A vf-menu-item element supplies the icon provider id,
 * description, names, actions, shortcuts and icons, with icon paths resolved against the
 * configurator's MediaPath. A vf-menu-item-seperator element only sets the separator flag. Any
 * other element leaves every field at its default. Name, ShortcutName and UniqueId all return one
 * GUID string, created on first use.
 */
using System;
using System.Collections;
using System.Xml;

namespace AlnoLix.Tree.VFPump
{
	internal class MenuItemLoader
	{
		private Hashtable customIcons;
		private Hashtable names;
		private Hashtable shortcuts;
		private bool separator;
		private Guid guid = Guid.Empty;
		private ArrayList actions;
		private string description = string.Empty;
		private int iconProviderSubsystemId;
		private Configurator configurator;

		public MenuItemLoader(XmlNode node, Configurator configurator)
		{
			this.configurator = configurator;
			iconProviderSubsystemId = 0;
			switch (node.LocalName)
			{
				case "vf-menu-item":
					// Only iconprovider and description are read; any other attribute is skipped.
					foreach (XmlAttribute item in node.Attributes)
					{
						switch (item.LocalName)
						{
							case "iconprovider":
								// A non-numeric iconprovider value throws FormatException from
								// Convert.ToInt32.
								iconProviderSubsystemId = Convert.ToInt32(node.Attributes[item.LocalName].Value);
								continue;
							case "description":
								description = node.Attributes[item.LocalName].Value;
								continue;
						}
					}
					// If a child is missing, the XmlNodeList indexer at 0 returns null, and that
					// null is passed to XmlHelper.
					names = XmlHelper.GetNames(node.SelectNodes("name")[0]);
					actions = XmlHelper.GetActions(node.SelectNodes("actions")[0]);
					shortcuts = XmlHelper.GetShortcuts(node.SelectNodes("shortcut")[0]);
					// Every icon child is passed here, not just the first.
					customIcons = XmlHelper.GetIcons(node.SelectNodes("icon"), this.configurator.MediaPath);
					return;
				// The match uses this exact spelling, so the XML must spell it the same way.
				case "vf-menu-item-seperator":
					separator = true;
					return;
				// For this case and for separators, names, actions, shortcuts and customIcons stay
				// null.
				default:
					return;
			}
		}

		public ArrayList Actions
		{
			get { return actions; }
		}

		public Hashtable CustomIcons
		{
			get { return customIcons; }
		}

		public int IconProviderSubsytemId
		{
			get { return iconProviderSubsystemId; }
		}

		public string Name
		{
			get { return UniqueId; }
		}

		public string UniqueId
		{
			get { 
				// The first call creates the GUID and later calls reuse it, so one instance keeps
				// one id while each new loader gets a different one.
				if (guid == Guid.Empty)
				{
					guid = Guid.NewGuid();
				};
				return guid.ToString() ; 
			}
		}

		public string ShortcutName
		{
			get { return UniqueId; }
		}

		public string Description
		{
			get { return description; }
		}

		public Hashtable Captions
		{
			get { return names; }
		}

		public Hashtable Shortcuts
		{
			get { return shortcuts; }
		}

		public bool IsSeparator
		{
			get { return separator; }
		}

		/// <summary>
		/// Needs shortcuts to be set, which happens only for vf-menu-item nodes; on separators this
		/// throws NullReferenceException.
		/// </summary>
		public bool HasShortcut
		{
			get { return shortcuts.Count > 0; }
		}
	}
}
