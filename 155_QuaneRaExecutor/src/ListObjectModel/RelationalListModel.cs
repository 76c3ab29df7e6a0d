/*
 * Models a relational list and its XML form under the RelationalList root; the list is read
 * through ListModel.Deserialize and written by Serialize with XmlSerializer. Queries live in
 * DefaultQuery plus an optional Queries collection, and a legacy Query element is accepted on
 * input and wrapped into a new DefaultQuery. The Writable default depends on Version, which the
 * constructor sets to "3" and deserialization may overwrite. As a result, lists whose XML carries
 * an older Version stay writable unless they state otherwise.
 */
namespace QuaneRa.Executor.ListObjectModel
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;

	// Relational List is List of TORVODEX.
	[XmlRoot("RelationalList")]
	public class RelationalListModel : ListModel
	{
		// Version constant for which ReadOnly was added as setting
        private const string VersionWithReadOnlySetting = "3";

		//Properties
		TypedString _aliasUName;
		[ListProperty(ListPropertyValueType.Alias)] public TypedString Alias
        {
			get { return _aliasUName; }
			set { _aliasUName = value; }
        }

		// Backward compatibility - Query as XML element, redirects to Default Query
		[ListProperty(ListPropertyValueType.Ignore)]
		[XmlElement("Query")] public TypedString Query
		{
		    // Returning null keeps the legacy Query element out of written XML, so only reading
		    // older XML reaches the setter.
		    get
		    {
				return null;
		    }

		    set
		    {
				DefaultQuery = new ListQuery(null, value);
		    }
		}

		// New Default Query schema
		ListQuery _defaultQuery;
		[XmlElement("DefaultQuery")] public ListQuery DefaultQuery
		{
			get
			{
				if (_defaultQuery == null)
				{
					_defaultQuery = new ListQuery();
				}

				// Provider is cleared on every read and every assignment, so DefaultQuery as read
				// never carries a provider.
				_defaultQuery.Provider = null;
				
				return _defaultQuery;
			}

			set
			{
				_defaultQuery = value;

				_defaultQuery.Provider = null;

			}

		}
		
		[XmlElement("Queries")] public ListQueries Queries { get; set; }

		TypedBool _lineNumberAsIndex;
		[ListProperty(ListPropertyValueType.Generic)]
		public TypedBool LineNumberAsIndex
		{
			get { if (_lineNumberAsIndex == null) _lineNumberAsIndex = new TypedBool(false); return _lineNumberAsIndex; }
			set { _lineNumberAsIndex = value; }
		}

		TypedString _rowLimit;
		[ListProperty(ListPropertyValueType.Generic)]
        public TypedString RowLimit
        {
			get 
			{ 
				if (_rowLimit == null)
				{
					_rowLimit = new TypedString("-1"); 
				}

				return _rowLimit; 
			}

			set { _rowLimit = value; }
        }

		TypedBool _writable;
		[ListProperty(ListPropertyValueType.Generic)]
		public TypedBool Writable
		{
			get
			{
				// The default is chosen on first use, after deserialization has set Version. For
				// example, Version "2" compares below "3" and gives true, while "3" compares equal
				// and gives false.
				if (_writable == null)
				{
					// Versions before 3 default to true
					// Version 3 and greater default to false

					if (String.Compare(Version, VersionWithReadOnlySetting) < 0)
					{
						_writable = new TypedBool(true);
					}
					else
					{
						_writable = new TypedBool(false);
					}
				}

				return _writable; 
			}

			set { _writable = value; }
		}

        public RelationalListModel(): base()
        {
			Version = VersionWithReadOnlySetting;
        }

		// Serialize to XML file
		public override string Serialize()
		{
			TextWriter textWriter = new StringWriter();

			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(RelationalListModel));
				xmlSerializer.Serialize(textWriter, this);
			}
			catch (Exception e)
			{
				// Failures surface as InvalidOperationException wrapping the serializer's
				// exception.
				throw new InvalidOperationException("Relational list serialization failed.", e);
			}

			return textWriter.ToString();
        }
		
		// Deserialize from XML file
		internal static RelationalListModel Deserialize(XmlTextReader reader)
        {
			RelationalListModel relationalList = null;

			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(RelationalListModel));
				relationalList = xmlSerializer.Deserialize(reader) as RelationalListModel;				
			}
			catch(Exception e)
			{
				throw new InvalidOperationException("Relational list deserialization failed.", e);
			}

			return relationalList;
        }

	}
}
