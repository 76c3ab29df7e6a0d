/*
 * Holds one level's caption, unique name, cardinality and number, and maps them to XML through the
 * XmlObject Load and Save overrides.
 */
using QuateTo.Tools;
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.PropertyBags.ElementBrowser
{
	public class Level : XmlObject
	{
		public Level()
		{
		}

		public string Caption { get; set; }

		public string UniqueName { get; set; }

		public int Cardinality { get; set; }

		public int LevelNumber { get; set; }

		protected override void Load(XmlLoader loader)
		{
			loader.ReadAttribute<int>("Cardinality", (value) => Cardinality = value);

			loader.ReadAttribute<string>("UniqueName", (value) => UniqueName = value);

			loader.ReadAttribute<string>("Caption", (value) => Caption = value);

			loader.ReadElement<int>("LevelNumber", (value) => LevelNumber = value);
		}

		/// <summary>
		/// Mirrors Load: three attributes plus a LevelNumber child element. Changing a name, or
		/// whether a value is an attribute or an element, on one side alone breaks the round trip.
		/// </summary>
		protected override void Save(XmlBuilder builder)
		{
			builder.AddAttribute<int>("Cardinality", Cardinality);

			builder.AddAttribute<string>("UniqueName", UniqueName);

			builder.AddAttribute<string>("Caption", Caption);

			builder.AddElement<int>("LevelNumber", LevelNumber);
		}
	}
}
