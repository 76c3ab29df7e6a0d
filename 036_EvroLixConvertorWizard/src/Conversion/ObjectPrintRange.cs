using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.Forms;
using AlnoLix.Tools;
using AlnoLix.Tree;
using EvroLix.ObjectModel;

namespace EvroLix.ConvertorWizard.Conversion
{
	/// <summary>
	/// Temporary class to hold print ranges (within one print node) until they are really set to print object.
	/// </summary>
	[Serializable]
	public class ObjectPrintRanges : List<ObjectPrintRange>
	{
		/// <summary>
		/// Creates instance of the object by the xml string.
		/// </summary>
		/// <param name="xml">The data to load.</param>
		/// <returns>The restored object.</returns>
		public static ObjectPrintRanges Load(string xml)
		{
			// Any failure while parsing or deserializing is swallowed here, so a malformed or
			// mismatched string gives null rather than an exception; callers must check for null.
			try
			{
				XmlTextReader reader = new XmlTextReader(xml, XmlNodeType.Document, null);
				// Clearing the resolver stops the reader from fetching external DTDs or entities
				// named in the loaded string.
				reader.XmlResolver = null;
				XmlSerializer xmls = new XmlSerializer(typeof(ObjectPrintRanges));

				// The serializer builds the list items through the public parameterless
				// constructor, so every item starts with an empty ObjectID before XmlObjectID is
				// applied.
				return xmls.Deserialize(reader) as ObjectPrintRanges;

			}
			catch (Exception)
			{
			}

			return null;
		}
	}

	/// <summary>
	/// One object print range to apply to the POV.
	/// </summary>
	[Serializable]
	public class ObjectPrintRange
	{
		#region Members

		ContextObjectID objectID;

		#endregion

		/// <summary>
		/// Initializes a new isntance of the ObjectPrintRange class.
		/// </summary>
		public ObjectPrintRange()
		{
			// Empty is the starting value, so an item whose XML has no ObjectID element keeps
			// Empty instead of null.
			objectID = ContextObjectID.Empty;
		}

		/// <summary>
		/// Gets or sets the id of the object.
		/// </summary>
		[XmlIgnore]
		public ContextObjectID ObjectID
		{
			get { return objectID; }
			set { objectID = value; }
		}

		/// <summary>
		/// Gets or sets the id of the object just as a string. It is needed for serialization purposes.
		/// </summary>
		[XmlElement("ObjectID")]
		public string XmlObjectID
		{
			// ContextObjectID is hidden from the serializer by XmlIgnore; this string form is what
			// gets written, and its setter rebuilds the id on load, so ToString and the string
			// constructor must round-trip.
			get { return objectID.ToString(); }
			set { objectID = new ContextObjectID(value); }
		}

		/// <summary>
		/// Gets or secs object name.
		/// </summary>
		public string ObjectName { get; set; }

		/// <summary>
		/// Gets or sets whether this object is visibile for printing.
		/// </summary>
		public bool Show { get; set; }

		/// <summary>
		/// Gets or sets whether this object has print enabled.
		/// </summary>
		public bool Print { get; set; }

		/// <summary>
		/// Gets of sets whether this object has a print range.
		/// </summary>
		public bool HasPrintRange { get; set; }


		/// <summary>
		/// Gets or sets whether this object has a different member label from folder properties.
		/// </summary>
		public string MemberFrom { get; set; }

		/// <summary>
		/// Gets or sets whether this object has a different member label from folder properties.
		/// </summary>
		public string MemberTo { get; set; }

	}
}
