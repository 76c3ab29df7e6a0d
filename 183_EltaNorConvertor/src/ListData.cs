/*
 * Holds the settings for one list as a plain property bag: its ListType, XML text, relational
 * query, alias and index flag, and an UpdateVersion flag, with no validation in any setter.
 */
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Convertor
{
	public class ListData
	{
		/// <summary>
		/// Only the type is set here, so ListXml, RelationalQuery and RelationalAlias stay null
		/// until assigned.
		/// </summary>
		public ListData(ListType _type)
		{
			type = _type;
		}

		public ListType ListType
		{
			get { return type; }
			set { type = value; }
		}
		public string ListXml
		{
			get { return xml; }
			set { xml = value; }
		}
		public string RelationalQuery
		{
			get { return relQuery; }
			set { relQuery = value; }
		}
		public string RelationalAlias
		{
			get { return relAlias; }
			set { relAlias = value; }
		}
		public bool RelationalIndex
		{
			get { return relIndex; }
			set { relIndex = value; }
		}

		public bool UpdateVersion
		{
			get { return updateVersion; }
			set { updateVersion = value; }
		}


		// Private items
		private string xml;
		private string relQuery;
		private string relAlias;
		private bool relIndex;
		private ListType type;
		/// <summary>
		/// Defaults to true, so UpdateVersion reads true unless a caller clears it.
		/// </summary>
		private bool updateVersion = true;
	}
}
