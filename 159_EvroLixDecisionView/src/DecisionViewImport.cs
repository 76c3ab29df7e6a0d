using System.Xml;

using EvroLix.ObjectModel.DrawObjects;

namespace EvroLix.DecisionView
{
	/// <summary>
	/// Imports a saved view document (solvitix/views/view) into a report definition: each dimension
	/// or dimension group on an axis needs one olap block, each slicer dimension one list view.
	/// </summary>
	public class DecisionViewImport
	{
		private ReportImportDefinition definition = new ReportImportDefinition();

		/// <summary>
		/// Reads the view document; false when it is no view document or holds no view.
		/// </summary>
		public bool ImportXML( string xml )
		{
			definition = new ReportImportDefinition();
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			try
			{
				document.LoadXml( xml );
			}
			catch ( XmlException )
			{
				return false;
			}
			if ( document.DocumentElement.Name != DVXmlText.solvitix )
				return false;

			XmlNodeList views = document.DocumentElement.SelectNodes( DVXmlText.views + "/" + DVXmlText.view );
			foreach ( XmlElement view in views )
			{
				foreach ( XmlElement axis in view.SelectNodes( DVXmlText.axes + "/" + DVXmlText.axis ) )
				{
					foreach ( XmlNode item in axis.ChildNodes )
					{
						if ( item.Name == DVXmlText.dimension || item.Name == DVXmlText.group )
							definition.OlapBlocks.Add( new DrawOlapBlockData() );
					}
				}
				foreach ( XmlElement slicer in view.SelectNodes( DVXmlText.slicers + "/" + DVXmlText.dimension ) )
				{
					DrawListViewActiveXData listView = new DrawListViewActiveXData();
					listView.Text = slicer.GetAttribute( DVXmlText.uniqueName );
					definition.ListViews.Add( listView );
				}
				XmlNode gridStyle = view.SelectSingleNode( DVXmlText.styles + "/" + DVXmlText.gridStyle );
				if ( gridStyle != null )
					definition.GridStylesXML = gridStyle.InnerXml;
			}
			return views.Count > 0;
		}

		/// <summary>
		/// The olap blocks the imported view needs
		/// </summary>
		public int NeededOlapBlocksCount
		{
			get { return definition.OlapBlocks.Count; }
		}

		/// <summary>
		/// The list views the imported view needs
		/// </summary>
		public int NeededDrawListViewsCount
		{
			get { return definition.ListViews.Count; }
		}
	}
}
