/*
 * Maps time zones, each a Name and an Identifier, to XML elements named after the class. TimeZones
 * keeps a list of them, stored as child elements.
 */
using System;

using System.Runtime.Serialization;

using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Schedules
{
	[DataContract]
	public class TimeZone
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Identifier { get; set; }

		public static TimeZone Load(XmlLoader loader)
		{
			bool elementSelected;
			TimeZone zone = new TimeZone();

			// Load works whether the loader already sits on a matching node (the name check
			// ignores case) or a matching child can be selected. It unselects only what it
			// selected itself, so the caller keeps its position, and it returns null when neither
			// case applies.
			elementSelected = string.Compare(loader.NodeName, zone.GetType().Name, true) == 0;
			if (elementSelected || loader.SelectElement(zone.GetType().Name))
			{
				loader.ReadAttribute<string>("Name", value => zone.Name = value);
				loader.ReadAttribute<string>("Identifier", value => zone.Identifier = value);

				if (!elementSelected)
				{
					loader.UnselectElement();
				}
			}
			else
			{
				zone = null;
			}

			return zone;
		}

		public void Save(XmlBuilder builder)
		{
			builder.BeginElement(GetType().Name);
			builder.AddAttribute("Name", Name);
			builder.AddAttribute("Identifier", Identifier);
			builder.EndElement();
		}
	}

	
	public class TimeZones : XmlObject
	{
		public TimeZones()
		{
			Zones = new System.Collections.Generic.List<TimeZone>();
		}

		public int Count { get { return Zones.Count; } }

		public System.Collections.Generic.List<TimeZone> Zones { get; private set; }

		protected override void Load(XmlLoader loader)
		{
			// Every child is passed to TimeZone.Load and the result is appended, even when it is
			// null.
			loader.ForEachChildElement(() => Zones.Add(TimeZone.Load(loader)));
		}

		protected override void Save(XmlBuilder builder)
		{
			foreach (TimeZone zone in Zones)
			{
				zone.Save(builder);
			}
		}
	}
}
