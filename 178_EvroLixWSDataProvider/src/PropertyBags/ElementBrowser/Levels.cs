/*
 * Keeps an ordered list of Level objects and stores them as children of an Items element, with
 * each entry using Level's own load and save.
 */
using System.Collections.Generic;

using QuateTo.Tools.Xml;
using QuateTo.Tools;

namespace EvroLix.WSDataProvider.PropertyBags.ElementBrowser
{
	public class Levels : XmlObject
	{
		public Levels()
		{
			Items = new List<Level>(16);
		}

		public List<Level> Items {get; set; }

		protected override void Load(XmlLoader loader)
		{
			if (loader.SelectElement("Items"))
			{
				// Each child becomes a new Level, appended in document order. The list is not
				// cleared first.
				loader.ForEachChildElement(() =>
					{
						var level = new Level();
						level.LoadInternal(loader);
						Items.Add(level);
					});
				loader.UnselectElement();
			}
		}

		protected override void Save(XmlBuilder builder)
		{
			// An empty list writes no Items element, so Load skips the block.
			if (Items.Count > 0)
			{
				builder.BeginElement("Items");
				foreach (var level in Items)
				{
					level.SaveInternal(builder);
				}
				builder.EndElement();
			}
		}
	}
}
