/*
 * Describes a data-link list and converts it to and from XML under the DataLinkList root.
 * ListModel.Deserialize reads the root element name and, for DataLinkList, hands the positioned
 * reader to the internal Deserialize here. Serialize writes the whole object with XmlSerializer.
 * Most settings are created on first read with fixed defaults: false flags, RowLimit "-1" and
 * empty queries. Callers therefore never see null for these settings, but Alias has no default and
 * may be null.
 */
namespace QuaneRa.Executor.ListObjectModel
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;

	// Datalink List
	[XmlRoot("DataLinkList")]
	public class DataLinkListModel : ListModel
	{
		//Properties
		TypedString aliasUName;
		[ListProperty(ListPropertyValueType.Alias)] public TypedString Alias
		{
			get { return aliasUName; }
			set { aliasUName = value; }
		}
		
		TypedBool rowNumberAsIndex;
		[ListProperty(ListPropertyValueType.Generic)]
		public TypedBool RowNumberAsIndex
		{
			get 
			{
				if (rowNumberAsIndex == null)
				{
                    rowNumberAsIndex = new TypedBool(false);
				}

				return rowNumberAsIndex;

			}

			set { rowNumberAsIndex = value; }
		}
		
		TypedBool showColumnNames;
		[ListProperty(ListPropertyValueType.Generic)]
		public TypedBool ShowColumnNames
		{
			get 
			{
				if (showColumnNames == null)
				{
					showColumnNames = new TypedBool(false);
				}

				return showColumnNames;


			}

			set { showColumnNames = value; }
		}

		TypedString rowLimit;
		[ListProperty(ListPropertyValueType.Generic)]
        public TypedString RowLimit
        {
			get
			{
                if (rowLimit == null)
                {
                    rowLimit = new TypedString("-1");
                }

				return rowLimit;
			}

			set { rowLimit = value; }
        }

		TypedString query;
		[ListProperty(ListPropertyValueType.Generic)]
		public TypedString Query
		{
			get
			{
                if (query == null)
                {
					query = new TypedString();
                }

				return query;
			}

			set { query = value; }

		}

		TypedString datalinkQuery;
		[ListProperty(ListPropertyValueType.Generic)]
		public TypedString DatalinkQuery
		{
			get
			{
                if (datalinkQuery== null)
                {
					datalinkQuery = new TypedString();
                }

				return datalinkQuery;
			}

			set { datalinkQuery = value; }

		}

		// Constructor
        public DataLinkListModel() : base()
        {
			// Version is set before XmlSerializer fills the object, so a Version attribute in the
			// XML replaces this value, and XML without one keeps "1".
			Version = "1";
        }

		// Serialize to XML
		public override string Serialize()
		{
			TextWriter textWriter = new StringWriter();

			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataLinkListModel));
				xmlSerializer.Serialize(textWriter, this);
			}
			catch (Exception e)
			{
				// Any serializer failure is rethrown as InvalidOperationException with the
				// original as inner exception, so callers handle one exception type.
				throw new InvalidOperationException("DataLink list serialization failed.", e);
			}

			return textWriter.ToString();
		}

		// Deserialize from XML
		internal static DataLinkListModel Deserialize(XmlTextReader reader)
		{
			DataLinkListModel dataLinkList = null;

			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataLinkListModel));
				// The as cast gives null rather than throwing if the result is not a
				// DataLinkListModel.
				dataLinkList = xmlSerializer.Deserialize(reader) as DataLinkListModel;
			}
			catch (Exception e)
			{
				throw new InvalidOperationException("DataLink list deserialization failed.", e);
			}

			return dataLinkList;

		}

	}
}
