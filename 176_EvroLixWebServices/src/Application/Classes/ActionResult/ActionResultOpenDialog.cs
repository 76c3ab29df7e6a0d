/*
 * Holds the data of an open-dialog action result and turns it into a client command string.
 * LoadFrom, which the factory calls right after creating the object, finds the OpenDialog child of
 * the result root and lets the base class read its part from that child. It then reads the title,
 * report and object names, position, size, engine id and scrollbar flag. GetResponse later writes
 * those values into an OpenDialogInfo XML fragment behind an OpenDialog? prefix and appends the
 * inherited session token after an ampersand.
 */
#region Using Directives

using System.Security;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;


using EvroLix.WebServices;
using EvroLix.WebServices.Application.Classes.Document;

#endregion

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
	internal class ActionResultOpenDialog : ActionResultAction
	{
		private static readonly string ELEM_OPEN_DIALOG = "OpenDialog";
		
		private static readonly string ELEM_ENGINE_ID = "engineId";
		private static readonly string ELEM_DIALOG_TITLE = "dialogTitle";
		private static readonly string ELEM_REPORT_NAME = "reportName";
		private static readonly string ELEM_COLUMN = "column";
		private static readonly string ELEM_ROW = "row";
		private static readonly string ELEM_HEIGHT = "height";
		private static readonly string ELEM_WIDTH = "width";
		private static readonly string ELEM_OBJECT_NAME = "objectName";
		private static readonly string ELEM_SCROLLBARS = "scrollbars";

		/// <summary>
		/// These fields stay null, 0 or false until LoadFrom runs, so GetResponse gives meaningful
		/// values only after loading.
		/// </summary>
		private	string		_dialogTitle;
		private string		_reportName;
		private	string		_objectName;
		private long		_column;
		private long		_row;
		private long		_engineId;
		private long		_width;
		private long		_height;
		private bool		_scrollbars;

		public string DialogTitle
		{
			get {return this._dialogTitle;}
		}
		  
		public string ReportName
		{
			get {return this._reportName;}
		}

		public string ObjectName
		{
			get {return this._objectName;}
		}
		
		public long Column
		{
			get {return this._column;}
		}
		public long Row
		{
			get {return this._row;}
		}

		public long EngineId
		{
			get {return this._engineId;}
		}

		public long Width
		{
			get {return this._width;}
		}
		
		public long Height
		{
			get {return this._height;}
		}

		public bool Scrollbars
		{
			get {return this._scrollbars;}
		}

		/// <summary>
		/// Loads the action result information specific to OpenDialog actions from the XML document element
		/// </summary>
		internal override void LoadFrom(Element parentElement)
		{	
			Element elemOpenDialog = GetChildElement(parentElement, ELEM_OPEN_DIALOG);
			// The base class reads from the OpenDialog child, not from the result root, so any
			// values it reads must sit inside that child element.
			base.LoadFrom(elemOpenDialog);
			
			this._dialogTitle = elemOpenDialog.GetValue(ELEM_DIALOG_TITLE).GetString();
			this._reportName = elemOpenDialog.GetValue(ELEM_REPORT_NAME).GetString();
			this._objectName = elemOpenDialog.GetValue(ELEM_OBJECT_NAME).GetString();
			// Position, size and engine id are read as long integers; the scrollbar flag is read
			// as a boolean.
			this._column = elemOpenDialog.GetValue(ELEM_COLUMN).GetLong();
			this._row = elemOpenDialog.GetValue(ELEM_ROW).GetLong();
			this._engineId = elemOpenDialog.GetValue(ELEM_ENGINE_ID).GetLong();
			this._width = elemOpenDialog.GetValue(ELEM_WIDTH).GetLong();
			this._height = elemOpenDialog.GetValue(ELEM_HEIGHT).GetLong();
			this._scrollbars = elemOpenDialog.GetValue(ELEM_SCROLLBARS).GetBoolean();
		}

		/// <summary>
		/// Returns the Client response which will be executed on the browser
		/// </summary>
		internal override string GetResponse(TORVODEXConnector connector, Page webPage, string ButtonName, string range)
		{
			//Funktion aufruf + Parameter zusammenstellen

			StringBuilder builder = new StringBuilder();

			// The output is the prefix OpenDialog?, then an OpenDialogInfo element whose children
			// come in this order: EngineId, ReportName, DialogTitle, Width, Height, Column, Row,
			// ObjectName, Scrollbars. With engine id 12 the first child holds the text 12.
			builder.Append("OpenDialog?");
			builder.Append("<OpenDialogInfo>");				
				builder.Append("<EngineId>");
					builder.Append(this._engineId.ToString());
				builder.Append("</EngineId>");
				builder.Append("<ReportName>");
					// SecurityElement.Escape turns less-than, greater-than, ampersand, quote and
					// apostrophe characters into entities, so a report name like A&B is written as
					// A&amp;B and cannot break the fragment; the numeric fields need no escaping.
					builder.Append(SecurityElement.Escape(this._reportName));
				builder.Append("</ReportName>");
				builder.Append("<DialogTitle>");
					builder.Append(SecurityElement.Escape(this._dialogTitle));
				builder.Append("</DialogTitle>");
				builder.Append("<Width>");
					builder.Append(this._width.ToString());
				builder.Append("</Width>");
				builder.Append("<Height>");
					builder.Append(this._height.ToString());
				builder.Append("</Height>");
				builder.Append("<Column>");
					builder.Append(this._column.ToString());
				builder.Append("</Column>");
				builder.Append("<Row>");
					builder.Append(this._row.ToString());
				builder.Append("</Row>");
				builder.Append("<ObjectName>");
					builder.Append(SecurityElement.Escape(this._objectName));
				builder.Append("</ObjectName>");
				builder.Append("<Scrollbars>");
					// bool.ToString writes True or False with a capital first letter.
					builder.Append(this._scrollbars.ToString());
				builder.Append("</Scrollbars>");
			builder.Append("</OpenDialogInfo>");

			// Append Token of current session
			builder.Append("&");
			// The session token comes last, after the closing OpenDialogInfo tag and an ampersand.
			builder.Append(this._token.ToString());

			return builder.ToString();
		}
	}
}
