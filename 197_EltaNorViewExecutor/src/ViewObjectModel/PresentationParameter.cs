/*
 * One named presentation setting: Name and Type serialize as XML attributes and Value as element
 * text, with Type read by BaseView as STRING, INT or BOOL.
 */
using System.Xml.Serialization;


namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public class PresentationParameter : ViewFireEvents
	{
		private string name;
		[XmlAttribute("Name")]
		public string Name
		{
			get { return name; }
			set { name = value;	}
		}

		private string type;
		[XmlAttribute("Type")]
		public string Type
		{
			get { return type; }
			set { type = value;	}
		}

		private string value;
		[XmlText]
		public string Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
	}
}
