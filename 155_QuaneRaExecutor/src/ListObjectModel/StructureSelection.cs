/*
 * Serializes a structure selection: an ordered list of Selection subclasses, each written under an
 * element name that identifies its type, plus an enable flag. Serialize and Deserialize pair an
 * XmlSerializer for this root type with a string or an XmlTextReader, and wrap any failure in
 * InvalidOperationException.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


namespace QuaneRa.Executor.ListObjectModel
{
	/// <remarks/>
	[XmlRoot("StructureSelection")]
	public class StructureSelection : ListModel
	{
		private TypedBool enable = null;

		/// <remarks/>
		[XmlIgnore]
		public TypedBool Enable
		{
			get 
			{
				// Defaults to enabled: a missing flag becomes true on first read and is kept.
				if (enable == null)
				{
					enable = new TypedBool(true);
				}
				return enable; 
			}
			set
			{
				enable = value;
			}
		}

		[XmlElement("Enable")]
		[ListProperty(ListPropertyValueType.Ignore)]
		public TypedBool XmlEnable
		{
			get
			{
				// Writes nothing for a plain true value, so only a disabled or non-Value flag
				// appears in XML. Reading a document without Enable leaves the field null, and
				// Enable then reports true.
				if ((enable != null) && (enable.Type == ValueType.Value) && (enable.Value == true))
				{
					return null;
				}//if
				return enable;
			}
			set{ enable = value; }
		}

		/// <remarks/>
		[XmlElement("Member", typeof(MemberSelection))]
		[XmlElement("Level", typeof(LevelSelection))]
		[XmlElement("Set", typeof(SetSelection))]
		[XmlElement("Children", typeof(Children))]
		[XmlElement("Parent", typeof(Parent))]
		[XmlElement("Siblings", typeof(Siblings))]
		[XmlElement("Range", typeof(Range))]
		[XmlElement("RangeOnLevel", typeof(RangeOnLevel))]
		[XmlElement("RangeOverLevels", typeof(RangeOverLevels))]
		[XmlElement("Descendants", typeof(Descendants))]
		[XmlElement("PeriodsToDate", typeof(PeriodsToDate))]
		[XmlElement("LastPeriods", typeof(LastPeriods))]
		public GenericList<Selection> Selections
		{
			get{ return selections; }
			set{ selections = value; }
		}
		/// <summary>
		/// Element names pick the subclass in both directions: a Children element is read into a
		/// Children object, and a Range object is written as a Range element. A null list writes no
		/// selection elements.
		/// </summary>
		private GenericList<Selection> selections;

		/// <remarks/>
		public override string Serialize()
		{
			TextWriter writer = new StringWriter();
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(StructureSelection));
				serializer.Serialize(writer, this);
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("StructureSelection serialization failed.", ex);
			}//catch ex
			return writer.ToString();
		}

		/// <remarks/>
		internal static StructureSelection Deserialize(XmlTextReader reader)
		{
			StructureSelection model = null;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(StructureSelection));
				model = serializer.Deserialize(reader) as StructureSelection;
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("StructureSelection deserialization failed.", ex);
			}//catch ex
			return model;
		}//Deserialize
	}//StructureSelection
}//QuaneRa.Executor.ListObjectModel
