using QuateTo.Tools.Xml;
using XmlBuilder = ZalneZa.Common.Xml.XmlBuilder;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class ProjectDataSourceDriverTM1SpecificProperties.
	/// </summary>
	public class ProjectDataSourceDriverTM1SpecificProperties : ProjectDataSourceDriverSpecificPropertiesBase
	{
		/// <summary>
		/// Gets or sets the location of the admin server.
		/// </summary>
		/// <value>
		/// The location of the admin server.
		/// </value>
		public string AdminServerLocation
		{
			get;
			set;
		}

		/// <summary>
		/// Deserializes the specified loader.
		/// </summary>
		/// <param name="loader">The loader.</param>
		/// <returns></returns>
		protected override bool Deserialize(XmlLoader loader)
		{
			loader.SelectElement("TM1");

			// The value is read inside the TM1 element. The setter runs only through the callback,
			// so the property keeps its earlier value if the loader does not call it.
			loader.ReadElement<string>("AdminServerLocation", value => this.AdminServerLocation = value);

			// Every SelectElement must be matched by UnselectElement, or the base class reads
			// following elements at the wrong level.
			loader.UnselectElement();

			return true;
		}

		/// <summary>
		/// Serializes the specified builder.
		/// </summary>
		/// <param name="builder">The builder.</param>
		protected override void Serialize(XmlBuilder builder)
		{
			// The element name and nesting must match Deserialize exactly, or a saved file will
			// not read back.
			builder.BeginElement("TM1");

			builder.AddElement("AdminServerLocation", this.AdminServerLocation);

			builder.EndElement();
		}
	}
}
