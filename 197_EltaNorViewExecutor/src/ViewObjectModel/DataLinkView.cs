/*
 * Serializable view whose payload is a DataLinkListModel, with Version set to "1" when it is
 * constructed. It takes part in BaseView's Serialize and Clone, which send its XML back through
 * the static Deserialize methods here.
 */
using System;

using System.Xml;
using System.Xml.Serialization;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.ViewExecutor.ViewObjectModel;

namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public class DataLinkView: BaseView
	{
		public const String CURRENT_VERSION = "1";

		public DataLinkView(): base()
		{
			this.Version = CURRENT_VERSION;
		}

		private DataLinkListModel _dataLinkList;
		public DataLinkListModel DataLinkList
		{
			set { _dataLinkList = value; }
			get { return _dataLinkList; }
		}

		public static DataLinkView Deserialize(XmlReader reader)
		{
			// Any exception during deserialization, including malformed XML or a root element
			// other than DataLinkView, is caught and null is returned.
			DataLinkView view = null;

			try
			{
				XmlSerializer xmlSerializer =
					new XmlSerializer(typeof(DataLinkView));
				view = (DataLinkView)xmlSerializer.Deserialize(reader);
			}
			catch(Exception )
			{
			}

			return view;
		}

		public static DataLinkView Deserialize(string viewXml)
		{
			XmlTextReader reader  = new XmlTextReader(viewXml, XmlNodeType.Document, null);
			// Without a resolver, external DTDs or entities referenced by the XML string are not
			// fetched while it is parsed as a whole document.
			reader.XmlResolver = null;
			return Deserialize(reader);
		}
	}
} // End namespace EltaNor.ViewExecutor.ViewObjectModel
//---------------------------------------------------------------
// End file ...\Logic\ViewDefinition\DataLinkView.cs
//---------------------------------------------------------------
