/*
 * Serializable view whose payload is a BISListModel, with Version set to "1" when it is
 * constructed. It plugs into BaseView's Serialize and Clone, which hand its XML back to the static
 * Deserialize methods below.
 */
using System;

using System.Xml;
using System.Xml.Serialization;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.ViewExecutor.ViewObjectModel;

namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public class BISView: BaseView
	{
		public const String CURRENT_VERSION = "1";

		public BISView(): base()
		{ 
			this.Version = CURRENT_VERSION;
		}

		private BISListModel bisList;
		public BISListModel BISList
		{
			set { bisList = value; }
			get { return bisList; }
		}

		public static BISView Deserialize(XmlReader reader)
		{
			// Any exception during deserialization, such as malformed XML or a root element that
			// is not BISView, is caught and yields null.
			BISView view = null;

			try
			{
				XmlSerializer xmlSerializer =
					new XmlSerializer(typeof(BISView));
				view = (BISView)xmlSerializer.Deserialize(reader);
			}
			catch(Exception )
			{
			}

			return view;
		}

		public static BISView Deserialize(string viewXml)
		{
			XmlTextReader reader  = new XmlTextReader(viewXml, XmlNodeType.Document, null);
			// With no resolver, external DTDs or entities named in the XML are not fetched while
			// the string is parsed as one document.
			reader.XmlResolver = null;
			return Deserialize(reader);
		}
	}
} // End namespace EltaNor.ViewExecutor.ViewObjectModel
//---------------------------------------------------------------
// End file ...\Logic\ViewDefinition\BISView.cs
//---------------------------------------------------------------
