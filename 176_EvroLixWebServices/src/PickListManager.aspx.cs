/*
 * Code-behind for a pick-list popup. On the first request it copies query-string values into
 * hidden fields and session variables, fills the two attribute combo boxes, fetches every item
 * from the connector and renders each one as a table row. The current list is kept in Session
 * under the trimmed button name plus "PickListArray". On a postback the client sends a command
 * through the hidden T_Dummy field, or a button fires; the handler changes the stored list, calls
 * the connector and redraws the table through ShowPickList. OK and Cancel write a return value to
 * the session and register a script that closes the window.
 */
using System;
using Resources;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZalneZa.ApplicationStudio.WebServices.DataContracts;

namespace EvroLix.WebServices
{
	/// <summary>
	/// Codebehind class for the PickListManager aspx-page.
	/// </summary>
	public class PickListManager : System.Web.UI.Page
	{
		#region Members
		protected System.Web.UI.HtmlControls.HtmlForm FormPickListManager;
		protected System.Web.UI.WebControls.Button B_Select;
		protected System.Web.UI.WebControls.DropDownList LV_AttributeSelect;
		protected System.Web.UI.WebControls.TextBox T_SearchText;
		protected System.Web.UI.WebControls.Button B_SelectAll;
		protected System.Web.UI.WebControls.Button B_UnselectAll;
		protected System.Web.UI.WebControls.Button B_SortAsc;
		protected System.Web.UI.WebControls.Button B_SortDesc;
		protected System.Web.UI.WebControls.DropDownList LV_Attributes;
		protected System.Web.UI.WebControls.Panel pnlDetails;
		protected System.Web.UI.HtmlControls.HtmlGenericControl scroll1;
		protected System.Web.UI.WebControls.Table TableDetail;
		protected System.Web.UI.WebControls.TableRow TableRow1;
		protected System.Web.UI.WebControls.Button B_OK;
		protected System.Web.UI.WebControls.Button B_Cancel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden T_Dummy;
		protected System.Web.UI.HtmlControls.HtmlInputHidden T_ButtonName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden T_ListDefinition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden scrollPos;
		protected System.Web.UI.HtmlControls.HtmlInputHidden T_InstanceId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden T_Title;
		public System.Web.UI.HtmlControls.HtmlGenericControl myTitle;
		const string DEFAULT_INSTANCE_ID = "1";
		const string STRING_UNDEFINED = "undefined";
		#endregion

		#region Override methods

		/// <summary>
		/// This method is provided by the framework. It handles initialization.
		/// </summary>
		/// <param name="e">object with event arguments</param>
		/// 
		protected override void OnInit(EventArgs e)
		{
			// Required for Designer-Support.
			InitializeComponent();

			base.OnInit( e );
		}

		/// <summary>
		/// Required method for Designer support.
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

		#region Event handler

		/// <summary>
		/// Load-Method of the page that fills and adjusts the elements with data
		/// </summary>
		/// <param name="sender">Object that sends the event</param>
		/// <param name="e">Arguments for the event</param>
		protected void Page_Load(Object sender, EventArgs e)
		{
			// When no user is logged in, the page returns before any other setup, so the
			// session-timeout script and the reset of the return value are skipped.
			TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
			if ( !connector.isUserLogedIn )
			{
				ClientScript.RegisterStartupScript(GetType(), "CloseMe",
					"<script>window.returnValue=2;window.close();</script>" );
			    return;
			}

			// only before entering the IsPostBack - branch in the first call
			if ( !IsPostBack )
			{
				Log.WriteInfo( LogIDs.PLMReadQuerystring, EvroLix.WebServices.Application.Classes.Util.GetQueryString( Request ));

				// don't cache this page...
				Response.Cache.SetCacheability( HttpCacheability.NoCache );

				// The hidden field keeps the button name across postbacks; it is the key under
				// which the item list is stored in Session.
				TORVODEXSessionVariables.Instance.PickListButtonName = Server.UrlDecode(Request.QueryString.Get("ButtonName"));

				T_ButtonName.Value = Server.UrlDecode(Request.QueryString.Get("ButtonName"));
				T_ListDefinition.Value = Server.UrlDecode(Request.QueryString.Get("ListDefinition"));

				T_Title.Value = Server.UrlDecode( Request.QueryString.Get("Title"));
				if ( T_Title.Value.Length == 0 )
				{
					T_Title.Value = Strings.LABEL_PICKLIST_TITLE;
				}
				TORVODEXSessionVariables.Instance.PickListIsNetscape = Server.UrlDecode(Request.QueryString.Get("isNetscape"));
				T_InstanceId.Value = Server.UrlDecode( Request.QueryString.Get("InstanceId"));
				// A missing instance id, or the literal "undefined" in any letter case, falls back
				// to "1".
				if ( String.IsNullOrEmpty( T_InstanceId.Value ) || String.Compare( T_InstanceId.Value, STRING_UNDEFINED,
					StringComparison.OrdinalIgnoreCase ) == 0 )
				{
					T_InstanceId.Value = DEFAULT_INSTANCE_ID;
				}

				LocalizeSite();

				// fill the attribute-select-box
				try
				{
					Log.WriteInfo(LogIDs.PLMSetData);
					// One attribute list feeds both combo boxes; only the search box also gets an
					// extra "Name" entry.
					ArrayList attributes = connector.GetPickListAttributes( T_InstanceId.Value );
					FillAttributeSelectComboBox(attributes);
					FillAttributesComboBox(attributes);
					// Any exception from these three steps replaces the table with an error
					// message and disables the controls.
					ShowInitialPickList(connector);
				}
				catch (Exception ex)
				{
					Log.WriteDebug(ex);
					ShowErrorMessage(ex.Message);
				}
			}
			else
			{
				// first handle dummy action
				if (T_Dummy.Value.Length > 0)
				{
					try 
					{
						// T_Dummy holds a command word, then ';', then a unique name; for example
						// "Expand;A.B" yields "A.B". If no ';' is present, IndexOf returns -1 and
						// the whole value becomes the name.
						if (T_Dummy.Value.IndexOf("Expand", StringComparison.Ordinal) > -1)
						{
							int i = T_Dummy.Value.IndexOf(";", StringComparison.Ordinal);
							string uniqueName = T_Dummy.Value.Substring(i+1);
							Log.WriteInfo(LogIDs.PLMStartExpand, uniqueName);
							onExpand(uniqueName); 
							
						}
						else if (T_Dummy.Value.IndexOf("Collapse", StringComparison.Ordinal) > -1)
						{
							int i = T_Dummy.Value.IndexOf(";", StringComparison.Ordinal);
							string uniqueName = T_Dummy.Value.Substring(i+1);
							Log.WriteInfo(LogIDs.PLMStartCollapse, uniqueName );
							onCollapse(uniqueName);
						}
						else if (T_Dummy.Value.IndexOf("Nothing", StringComparison.Ordinal) > -1)
						{
							ShowPickList();
						}
						else if (T_Dummy.Value.IndexOf("Search", StringComparison.Ordinal) > -1)
						{
							Log.WriteInfo(LogIDs.PLMStartSearch );
							onSearch();
						}
					}
					catch (Exception ex)
					{
						Log.WriteDebug(ex);
						ShowErrorMessage(ex.Message);
					}
				}

				// Cleared so that a later postback, such as a button click, does not run the same
				// command again.
				T_Dummy.Value = String.Empty;
			}
			// The title is restored from the hidden field on every request, including postbacks.
			myTitle.InnerText = T_Title.Value;

			// init return value as canceled
			TORVODEXSessionVariables.Instance.PickListReturnValue = "0";

			// Automatically close the Picklist after the Session expires
			if ( !Page.ClientScript.IsClientScriptBlockRegistered( GetType(), "SessionClose" ) )
			{
				// session close string, time to close is (Session.Timeout minutes) - 1 second (1000ms)
				long closeTime = Session.Timeout * 60000 - 1000;

				// The check prevents registering the script twice. Example: with a 20-minute
				// session timeout, closeTime = 20 * 60000 - 1000 = 1,199,000 ms.
				Page.ClientScript.RegisterClientScriptBlock( GetType(), "SessionClose",
					"<script>var idTimeoutTimer = setTimeout('self.close();', "
					+ closeTime.ToString( CultureInfo.InvariantCulture ) + ");"
					+ "self.returnValue=2;</script>");
			}
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// This function brings the elements of the pickList to the right language
		/// </summary>
		private void LocalizeSite()
		{
			B_Select.Text = Strings.LABEL_SELECT;
			B_SelectAll.Text = Strings.LABEL_SELECT_ALL;
			B_UnselectAll.Text = Strings.LABEL_UNSELECT_ALL;
			B_SortDesc.Text = Strings.LABEL_SORT_DESC;
			B_SortAsc.Text = Strings.LABEL_SORT_ASC;
		}

		/// <summary>
		/// onSearch maps the selected index by position. With three attributes, "Name" sits at
		/// index 3, which maps to SEARCH_NAME; it is selected by default because it is the last
		/// item.
		/// </summary>
		private void FillAttributeSelectComboBox(ArrayList attributes)
		{
			for (int i = 0; i < attributes.Count; i++)
			{
				LV_AttributeSelect.Items.Add(attributes[i].ToString());
			}

			LV_AttributeSelect.Items.Add("Name");  // default

			// default is not available in version 6.1 and lower, so we must set selected index to the last item
			LV_AttributeSelect.SelectedIndex = LV_AttributeSelect.Items.Count - 1;
		}

		/// <summary>
		/// Cleared first so a repeated fill does not duplicate entries; the selected text drives
		/// the attribute column in GetAttributeValue.
		/// </summary>
		private void FillAttributesComboBox(ArrayList attributes)
		{
			LV_Attributes.Items.Clear();
			for (int i = 0; i < attributes.Count; i++)
			{
				LV_Attributes.Items.Add(attributes[i].ToString());
			}

		}

		/// <summary>
		/// Rethrows after logging, so the caller's catch in Page_Load shows the error message.
		/// </summary>
		private void ShowInitialPickList(TORVODEXConnector connector)
		{

			ArrayList pickListItems;
			try 
			{
				Log.WriteInfo(LogIDs.PLMShowInitialPickList );
				pickListItems = connector.GetPickListAllElements(T_ButtonName.Value,T_ListDefinition.Value,T_InstanceId.Value);  
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				throw;
			}

			// When the list is empty, nothing is stored in Session; a later ShowPickList then
			// finds null and only disables the controls.
			if (pickListItems.Count == 0)
			{
				// no querystring set
				EnableControls(false);
				LV_Attributes.Enabled = false;

				TableDetail.Rows.Add(AddErrorMessage(Strings.LABEL_ERROR));
				TableDetail.Rows.Add(AddErrorMessage(Strings.LABEL_PICKLIST_ERROR_MSG));
				TableDetail.Rows.Add(AddErrorMessage(String.Empty));
				Log.WriteError(LogIDs.PLMError, Strings.LABEL_PICKLIST_ERROR_MSG);
				return;
			}

			// elements found
			BuildPickList(pickListItems, connector.PickListHierarchyIsInverted); 
		}

		private void EnableControls(bool bEnabled)		
		{
			B_Select.Enabled = bEnabled;
			B_SelectAll.Enabled = bEnabled;
			B_SortAsc.Enabled = bEnabled;
			B_SortDesc.Enabled = bEnabled;
			B_UnselectAll.Enabled = bEnabled;
			LV_AttributeSelect.Enabled = bEnabled;
			LV_Attributes.Enabled = bEnabled;
			T_SearchText.Enabled = bEnabled;
			B_OK.Enabled = bEnabled;
		}

		/// <summary>
		/// Each row holds a tree cell and an attribute cell. When inverted, each row is inserted at
		/// the top, so the list A, B, C displays as C, B, A while the stored list keeps its
		/// original order.
		/// </summary>
		private void BuildPickList(ArrayList elements, bool isInverted)
		{
			TableDetail.Rows.Clear();

			int cnt = elements.Count;
			for (int i = 0; i < cnt; i++)
			{
				TableRow row = new TableRow();
				row.Attributes.Add("Height","18");  // ugly hack instead of *.css...
				row.Attributes.Add("vertical-align","bottom");  // ugly hack instead of *.css...

				PickListItem pickListItem = (PickListItem) elements[i];

				row.Controls.Add(AddTableCell(pickListItem));
				row.Controls.Add(AddAttributeCell(GetAttributeValue(pickListItem)));
				if (isInverted)
				{
					TableDetail.Rows.AddAt(0, row);
				}
				else
				{
				    TableDetail.Rows.Add(row);
				}
			}

			// The list is stored after rendering; every later expand, collapse, search and select
			// action reads it back from here.
			SetPickListArray(elements);
		}

		/// <summary>
		/// get elements for pickList from onVision (SetData)
		/// </summary>
		private void ShowPickList()
		{
			Log.WriteInfo(LogIDs.PLMShowPickList );

			// Returns null when no list was stored for this button name, for example after an
			// empty initial load.
			ArrayList elements = GetPickListArray();

			if (elements == null)
			{
				// no querystring set
				EnableControls(false);
				return;
			}

			BuildPickList(elements, TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.PickListHierarchyIsInverted);
		}

		/// <summary>
		/// Only the texts "Attribute1", "Attribute2" and "Attribute3" map to item fields; any other
		/// selection yields an empty string.
		/// </summary>
		private string GetAttributeValue(PickListItem item)
		{
			Log.WriteInfo( LogIDs.PLMGetAttributeValue );

			string attributeName = LV_Attributes.SelectedItem.Text;
			string returnValue = String.Empty;

			switch (attributeName)
			{
				case "Attribute1":
					returnValue = item.Attribut1;
					break;
				case "Attribute2":
					returnValue = item.Attribut2;
					break;
				case "Attribute3":
					returnValue = item.Attribut3;
					break;
			}

			return returnValue;
		}

		/// <summary>
		/// Flag 1 marks an expanded node, shown with a minus image and a collapse callback. Flag 2
		/// marks a collapsed node, shown with a plus image and an expand callback. Flag 0 marks a
		/// leaf with a blank image. For any other flag, the callback and the image URL stay empty.
		/// </summary>
		private TableCell AddTableCell(PickListItem item)
		{
			TableCell cell = new TableCell();
			const int imageSize = 18;  // hard coded sizes, as same code is used server and client side...

			cell.BorderWidth = 0;
			cell.BorderColor = Color.DarkGray;
			cell.Height = Unit.Pixel(imageSize);
			cell.Wrap = false;
			cell.CssClass = "itemCell";

			string jsCallback = string.Empty;

			if (1 == item.Flag)
			{
				jsCallback = "collapsePickListItem(\"" + HttpUtility.JavaScriptStringEncode(item.UniqueName) + "\")";
			}
			if (2 == item.Flag)
			{
				jsCallback = "expandPickListItem(\"" + HttpUtility.JavaScriptStringEncode(item.UniqueName) + "\")";
			}
			if (0 == item.Flag)
			{
				jsCallback = "doNothing()";
			}

			// we need to adjust image size depending on level in the hierarchy
			// and add empty images in front to align following images... 
			ImageButton emptyImg = new ImageButton();
			emptyImg.Height = Unit.Pixel(imageSize - 5);
			// The blank spacer indents each row by level; for example, level 2 gives 5 + 10 * 2 =
			// 25 pixels.
			int width = 5 + (10 * item.Level);
			emptyImg.Width = Unit.Pixel(width);
			emptyImg.ImageUrl = "graphics/ftv2blank.gif";
			emptyImg.Attributes.Add("Onclick",jsCallback);
			emptyImg.ImageAlign = ImageAlign.Middle;
			emptyImg.Style.Add("vertical-align","middle");
			cell.Controls.Add(emptyImg);

			// insert image button
			ImageButton img = new ImageButton();
			if (0 == item.Flag)
			{
				img.ImageUrl = "graphics/ftv2blank.gif";
			}
			else if (1 == item.Flag)
			{
				img.ImageUrl = "graphics/btnminus.gif";
			}
			else if (2 == item.Flag)
			{
				img.ImageUrl = "graphics/btnplus.gif";
			}
			img.Attributes.Add("Onclick",jsCallback);
			img.ImageAlign = ImageAlign.Middle;
			img.Style.Add("vertical-align","middle");
			cell.Controls.Add(img);

			// insert image
			System.Web.UI.WebControls.Image img1 = new System.Web.UI.WebControls.Image();
			if (item.Selected)
			{
				img1.ImageUrl = "img/checked.gif";
			}
			else
			{
				img1.ImageUrl = "img/unchecked.gif";
			}
			img1.ImageAlign = ImageAlign.Middle;
			img1.Style.Add("vertical-align","middle");
			String encodedUniqueName = Server.UrlEncode( item.UniqueName);

			// The name is URL-encoded, and any quote or backslash is then swapped for a token so
			// that it cannot end the JavaScript string literal.
			string jsCallback2 = "selectPickListElement(this, \"" + encodedUniqueName.Replace("\"", "&ovquote;").Replace("\\", "&ovbackslash;") + "\")";

			img1.Attributes.Add("Onclick",jsCallback2);
			cell.Controls.Add(img1);

			// insert caption
			string s = item.DisplayName;
			// '&' must be escaped first; otherwise the '&' inside the "&gt;" and "&lt;" just added
			// would be escaped again.
			s = s.Replace("&", "&amp;");
			s = s.Replace(">", "&gt;");
			s = s.Replace("<", "&lt;");
			// Applied after HTML escaping, so the "&#8364;" entity it inserts is not escaped
			// again.
			s = FormatStringHelper(s);

			string t = FormatStringHelper2(item.DisplayName);
			t = t.Replace("&", "&amp;");
			t = t.Replace(">", "&gt;");
			t = t.Replace("<", "&lt;");

			Label label1 = new Label();
			label1.Height = Unit.Pixel(imageSize);
			label1.Text = s;
			label1.Style.Add("vertical-align","middle");
			cell.Controls.Add(label1);

			// this is a bug in .Net-1.1.  RowSpan must not be 0
			// otherwise the whole table is invalid!!
			cell.RowSpan = 1;	
			cell.Style.Add("vertical-align","middle");
			return cell;
		}

		/// <summary>
		/// The label shows the escaped text with an entity for the first euro sign, while the
		/// tooltip shows the raw text with that sign spelled as "EUR".
		/// </summary>
		private TableCell AddAttributeCell(string text)
		{
			TableCell cell = new TableCell();
			const int imageSize = 18;  // hard coded sizes, as same code is used server and client side...

			cell.Height = Unit.Pixel(imageSize);
			cell.BorderWidth = 0;
			cell.BorderColor = Color.DarkGray;
			cell.Wrap = false;

			// insert image
			ImageButton emptyImg = new ImageButton();
			emptyImg.Height = Unit.Pixel(imageSize - 5);
			emptyImg.Width = Unit.Pixel(5);
			emptyImg.ImageUrl = "graphics/ftv2blank.gif";
			emptyImg.ImageAlign = ImageAlign.Middle;
			emptyImg.Style.Add("vertical-align","middle");
			cell.Controls.Add(emptyImg);

			// insert caption
			string s = text;
			s = s.Replace("&", "&amp;");
			s = s.Replace(">", "&gt;");
			s = s.Replace("<", "&lt;");
			s = FormatStringHelper(s);
			string t = FormatStringHelper2(text);

			Label label1 = new Label();
			label1.Text = s;
			label1.ToolTip = t;
			label1.Height = Unit.Pixel(imageSize);
			label1.Style.Add("vertical-align","middle");
			cell.Controls.Add(label1);

			// this is a bug in .Net-1.1.  RowSpan must not be 0
			// otherwise the whole table is invalid!!
			cell.RowSpan = 1;	
			cell.Style.Add("vertical-align","middle");
			return cell;
		}

		/// <summary>
		/// Builds a single row holding red bold text; callers stack three of these rows.
		/// </summary>
		private TableRow AddErrorMessage(string text)
		{
			TableRow row = new TableRow();

			TableCell cell = new TableCell();
			cell.BorderWidth = 0;
			cell.BorderColor = Color.Black;
			cell.Attributes.Add("Width","95%");
			cell.Attributes.Add("CellSpacing","0");

			// insert caption
			Label label1 = new Label();
			label1.Text = text;
			label1.ForeColor = Color.Red;
			label1.Font.Bold = true;

			cell.Controls.Add(label1);
			row.Controls.Add(cell);
			return row;
		}

		/// <summary>
		/// Replaces the whole table and disables every input, so the user can only cancel.
		/// </summary>
		private void ShowErrorMessage(string errorMessage)
		{
			TableDetail.Rows.Clear();
			TableDetail.Rows.Add(AddErrorMessage(Strings.LABEL_ERROR));
			TableDetail.Rows.Add(AddErrorMessage(errorMessage));
			TableDetail.Rows.Add(AddErrorMessage(""));
			EnableControls(false);
		}

		private ArrayList GetPickListArray()
		{
			// Example: a button name of " BtnA " gives the key "BtnAPickListArray", so each
			// pick-list button in a session keeps its own list.
			string pickListId = T_ButtonName.Value.Trim();
			ArrayList items = (ArrayList)Session[pickListId + "PickListArray"];
			return items;
		}

		private void SetPickListArray(ArrayList elements)
		{
			string pickListId = T_ButtonName.Value.Trim();
			Session[pickListId + "PickListArray"] = elements;
		}

		private string FormatStringHelper(string input)
		{
			// Workaround for UTF8-Character € (for Spain)
			string returnString = input;
			// Only the first euro sign is replaced. For example, "5€ 10€" becomes "5&#8364; 10€".
			if (returnString.IndexOf("€") > -1)
			{
				int pos = returnString.IndexOf("€");
				string tempString = returnString.Substring(0, pos);
				string tempString2 = returnString.Substring(pos+1, returnString.Length-pos-1);
				returnString = tempString + "&#8364;" + tempString2;
			}

			return returnString;
		}

		/// <summary>
		/// Replaces only the first euro sign; for example, "5€" becomes "5EUR".
		/// </summary>
		private string FormatStringHelper2(string input)
		{
			// Workaround for UTF8-Character € (for Spain)
			string returnString = input;
			if (returnString.IndexOf("€") > -1)
			{
				int pos = returnString.IndexOf("€");
				string tempString = returnString.Substring(0, pos);
				string tempString2 = returnString.Substring(pos+1, returnString.Length-pos-1);
				returnString = tempString + "EUR" + tempString2;
			}

			return returnString;
		}

		/// <summary>
		/// Turns the first '?' back into a euro sign; for example, "Price?" becomes "Price€".
		/// CheckUniqueName uses it to match a name in which the sign arrived as '?'.
		/// </summary>
		private string ReformatStringHelper(string input)
		{
			// Workaround for UTF8-Character € (for Spain)
			string returnString = input;
			if (returnString.IndexOf("?") > -1)
			{
				int pos = returnString.IndexOf("?");
				string tempString = returnString.Substring(0, pos);
				string tempString2 = returnString.Substring(pos+1, returnString.Length-pos-1);
				returnString = tempString + "€" + tempString2;
			}

			return returnString;
		}

		/// <summary>
		/// compares UniqueNames, considering the problem with '€'
		/// </summary>
		/// <param name="input1"></param>
		/// <param name="input2"></param>
		/// <returns></returns>
		private bool CheckUniqueName(string input1, string input2)
		{
			// The comparison ignores case; the second try matches a client name whose euro sign
			// was replaced by '?'.
			if ( String.Compare( input1, input2, true ) == 0)
				return true;
			if ( String.Compare( input1, ReformatStringHelper( input2 ), true ) == 0)
				return true;
			return false;
		}

		///<summary>
		/// encode xml;
		/// since .Net 3.0 the System.Xml.XmlEncoding.XmlTextEncSecurityElement(strIn)
		/// performs this task.
		///</summary>
		private string xmlEncode(string strIn)
		{
			// '&' is replaced first so the entities added afterward are not escaped a second time.
			return strIn.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
		}
		#endregion

		#region Event Handler

		/// <summary>
		/// The stored list is marked as selected before the connector is called, but the table is
		/// redrawn only when the connector returns true.
		/// </summary>
		protected void B_SelectAll_Click(Object sender, EventArgs e)
		{
			Log.WriteInfo( LogIDs.PLMSelectAll );

			ArrayList elements = GetPickListArray();

			for (int i = 0; i < elements.Count; i++)
			{
				PickListItem item = (PickListItem)elements[i];
				item.Selected = true;
			}

			SetPickListArray(elements);

			try
			{
				TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				if (connector.SelectPickListAll(T_ButtonName.Value,T_InstanceId.Value))
				{
					ShowPickList();
				}
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowErrorMessage(ex.Message);
			}
		}

		protected void B_UnselectAll_Click(Object sender, EventArgs e)
		{
			Log.WriteInfo( LogIDs.PLMUnselectAll );

			ArrayList elements = GetPickListArray();

			for (int i = 0; i < elements.Count; i++)
			{
				PickListItem item = (PickListItem)elements[i];
				item.Selected = false;
			}

			SetPickListArray(elements);

			try
			{
				TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				if (connector.UnselectPickListAll(T_ButtonName.Value,T_InstanceId.Value))
				{
					ShowPickList();
				}
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowErrorMessage(ex.Message);
			}
		}

		/// <summary>
		/// Redraws from the stored list, so the attribute column picks up the newly selected
		/// attribute.
		/// </summary>
		protected void onAttributChanged(Object sender, EventArgs e) 
		{ 
			try
			{
				ShowPickList();
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowErrorMessage(ex.Message);
			}
		}

		/// <summary>
		/// Marks the matching item as expanded (flag 1), removes the children it shows, asks the
		/// connector for its children and inserts them right after the item. Any inserted child
		/// with a nonzero flag is forced to 2, so it appears collapsed.
		/// </summary>
		private void onExpand(string uniqueName) 
		{ 
			Log.WriteInfo(LogIDs.PLMExpand, uniqueName );

			ArrayList elements = GetPickListArray();
			int myIndex = -1;
			PickListItem pickListItem = null;

			for (int i = 0; i < elements.Count; i++)
			{
				pickListItem = (PickListItem)elements[i];
				if (CheckUniqueName(pickListItem.UniqueName, uniqueName))
				{
					myIndex = i;
					pickListItem.Flag = 1;
					break;
				}
			}

			// first remove elements with "higher" depth which have been expanded before to prevent doubling elements
			bool bContinue = true;

			// Only the run of children directly after the item is removed; the loop stops at the
			// first item that is not a child.
			while (bContinue && (myIndex + 1 < elements.Count))
			{
				PickListItem newItem2 = (PickListItem)elements[myIndex+1];
				if ( IsChildOf( pickListItem, newItem2, elements ))
				{
					elements.RemoveAt(myIndex+1);
				}
				else
				{
					bContinue = false;
				}
			}

			ArrayList newElements = null;
			try 
			{
				TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				newElements = connector.ExpandPickListElementByName(T_ButtonName.Value,pickListItem.UniqueName,T_InstanceId.Value);
			} 
			catch( Exception ex) 
			{
				Log.WriteDebug(ex);
				throw ex;
			} 

			for (int i = 0; i < newElements.Count; i++)
			{
				PickListItem newItem = (PickListItem)newElements[i];
				if (newItem.Flag > 0)
				{
					newItem.Flag = 2;
				}
				// Children keep the connector's order; for example, with the item at index 3,
				// three children go to indexes 4, 5 and 6.
				elements.Insert(myIndex+1+i,newItem);
			}

			SetPickListArray(elements);

			ShowPickList();
		}

		/// <summary>
		/// Marks the item as collapsed (flag 2) and removes the children that directly follow it.
		/// The list is stored before the connector call, so the session keeps the collapsed state
		/// even if that call throws.
		/// </summary>
		private void onCollapse(string theUniqueName ) 
		{ 
			Log.WriteInfo(LogIDs.PLMCollapse, theUniqueName);

			ArrayList elements = GetPickListArray();
			string uniqueName = theUniqueName;
			int myIndex = -1;
			PickListItem pickListItem = null;

			for (int i = 0; i < elements.Count; i++)
			{
				pickListItem = (PickListItem)elements[i];
				if (CheckUniqueName(pickListItem.UniqueName, theUniqueName))
				{
					// The stored spelling of the name is used for the connector call, not the
					// client's spelling, which may differ in letter case or in the euro sign.
					uniqueName = pickListItem.UniqueName;
					myIndex = i;
					pickListItem.Flag = 2;
					break;
				}
			}

			// first remove elements with "higher" depth to prevent inconsistencies
			bool bContinue = true;
			while (bContinue && (myIndex + 1 < elements.Count))
			{
				PickListItem newItem2 = (PickListItem)elements[myIndex+1];
				if ( IsChildOf( pickListItem, newItem2, elements ))
				{
					elements.RemoveAt(myIndex+1);
				}
				else
				{
					bContinue = false;
				}
			}

			SetPickListArray(elements);

			try 
			{
				TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				if (connector.CollapsePickListElementByName(T_ButtonName.Value,uniqueName,T_InstanceId.Value))
				{
					ShowPickList();
				}
			} 
			catch( Exception ex) 
			{
				Log.WriteDebug(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Item2 counts as a child when its unique name starts with Item1's name, for example "A"
		/// and "A.1", or when its ParentIndex equals Item1's Index.
		/// </summary>
		private bool IsChildOf(PickListItem Item1, PickListItem Item2, ArrayList array)
		{
			if(Item2.UniqueName.IndexOf(Item1.UniqueName) == 0 ||
				Item2.ParentIndex == Item1.Index)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Resets the scroll position, asks the connector to sort and then refetches the full list,
		/// which replaces the stored list. After a non-empty result, only the opposite sort
		/// direction stays enabled.
		/// </summary>
		protected void B_SortDesc_Click(Object sender, EventArgs e)                                
		{
			try
			{
				Log.WriteInfo(LogIDs.PLMSortDesc );
				scrollPos.Value = "0";
				TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				if (connector.SortPickList(T_ButtonName.Value,false,1,T_InstanceId.Value))
				{
					ArrayList elements = connector.GetPickListAllElements(T_ButtonName.Value,T_ListDefinition.Value,T_InstanceId.Value);  
					BuildPickList(elements, connector.PickListHierarchyIsInverted);
					if (elements.Count > 0)
					{
						B_SortAsc.Enabled = true;
						B_SortDesc.Enabled = false;
					}
				}
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowErrorMessage(ex.Message);
			}
		}

		protected void B_SortAsc_Click(Object sender, EventArgs e)                                
		{
			try
			{
				Log.WriteInfo( LogIDs.PLMSortAsc );
				scrollPos.Value = "0";
				TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
				if (connector.SortPickList(T_ButtonName.Value,true,1,T_InstanceId.Value))
				{
					ArrayList elements = connector.GetPickListAllElements(T_ButtonName.Value,T_ListDefinition.Value,T_InstanceId.Value);  
					BuildPickList(elements, connector.PickListHierarchyIsInverted);
					if (elements.Count > 0)
					{
						B_SortAsc.Enabled = false;
						B_SortDesc.Enabled = true;
					}
				}
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowErrorMessage(ex.Message);
			}
		}

		protected void B_Select_Click(Object sender, EventArgs e)                                
		{
			try
			{
				onSearch();
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowErrorMessage(ex.Message);
			}
		}

		/// <summary>
		/// An empty search text just redraws the list. Otherwise the text is XML-escaped, the
		/// selected combo index is mapped to a search mode, and every stored item whose name
		/// matches a search result is marked as selected. Items already selected stay selected.
		/// </summary>
		private void onSearch() 
		{
			// if the search-box is empty, show pickList again
			if (T_SearchText.Text.Trim().Length == 0)
			{
				ShowPickList();
				return;
			}

			string conditionValue = xmlEncode(T_SearchText.Text.Trim());

			Log.WriteInfo(LogIDs.PLMSearch, conditionValue );

			TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
			string buttonName = T_ButtonName.Value;

			// find correct Search mode 
			const long SEARCH_ATTRIBUTE1 = 4;
			const long SEARCH_ATTRIBUTE2 = 8;
			const long SEARCH_ATTRIBUTE3 = 15;
			const long SEARCH_NAME = 1;

			long modus;
			int selectedSearchMode = LV_AttributeSelect.SelectedIndex;
			switch (selectedSearchMode)
			{
				case 0:
					modus = SEARCH_ATTRIBUTE1;
					break;
				case 1:
					modus = SEARCH_ATTRIBUTE2;
					break;
				case 2:
					modus = SEARCH_ATTRIBUTE3;
					break;
				case 3:
					modus = SEARCH_NAME;
					break;
				// An index outside 0 to 3 sends mode 0.
				default:
					modus = 0;
					break;
			}

			// get the complete pickList
			ArrayList pickListElements = GetPickListArray();

			// search picklist
			// get an array with all found elements (complete onVision-PickList elements)
			ArrayList searchResultElements = null;
			try 
			{
				searchResultElements = connector.SearchPickList(buttonName, conditionValue,modus,T_InstanceId.Value);  
			} 
			catch (Exception ex) 
			{
				Log.WriteDebug(ex);
				throw ex;
			} 

			// mark each found element in the previous array

			// outer loop is over picklist elements
			for (int i = 0; i < pickListElements.Count; i++)
			{
				PickListItem currentItem = (PickListItem)pickListElements[i];

				// reset switch
				bool bInner = true;

				// inner loop is over found onVision-PickList elements
				for (int j = 0; bInner && j < searchResultElements.Count; j++)
				{
					string uniqueName = searchResultElements[j].ToString();
					if ( CompareUniqueStrings( currentItem.UniqueName, uniqueName ) )
					{
						// stop inner loop to not search any longer in all found elements
						bInner = false;
						currentItem.Selected = true;
					}
				}
			}

			SetPickListArray(pickListElements);

			// build pickListElements in html
			ShowPickList();
		}

		/// <summary>
		/// Matches ignore case and also accept a result that equals the item name plus a trailing
		/// '&amp;'; for example, "Pump" matches "pump&amp;".
		/// </summary>
		private bool CompareUniqueStrings( string pickListItem, string searchResultItem )
		{
			bool returnValue = false;
			
			if ( String.Compare( pickListItem, searchResultItem, true ) == 0 )
			{
				returnValue = true;
			}
			else if ( String.Compare( pickListItem + "&", searchResultItem, true ) == 0 )
			{
				returnValue = true;
			}
			return returnValue;
		}

		protected void B_Cancel_Click(Object sender, EventArgs e) 
		{
			Log.WriteInfo( LogIDs.PLMCancelClicked );

			onClose( true );
		}

		protected void B_OK_Click(Object sender, EventArgs e) 
		{ 
			Log.WriteInfo( LogIDs.PLMOKClicked );
			onClose( false );
		}

		/// <summary>
		/// Writes "1" for OK and "0" for Cancel. Because Page_Load runs before the click handler,
		/// this overwrites the "0" set there. Only when PickListIsNetscape equals "0" does the
		/// script also set window.returnValue; a missing flag compares as unequal and takes the
		/// self.close branch.
		/// </summary>
		private void onClose(bool isCanceled)
		{
			try
			{
				string returnValue;

				if ( isCanceled )
				{
					returnValue = "0";
				}
				else
				{
					returnValue = "1";
				}

				TORVODEXSessionVariables.Instance.PickListReturnValue = returnValue;

				// Close window and return information about the pickList
				// property window.returnValue cannot be set by Netscape Navigator
				// attribute PickListIsNetscape is set from the querystring in the *.aspx page
				if (String.Compare(TORVODEXSessionVariables.Instance.PickListIsNetscape, "0") == 0) 
				{ 
					ClientScript.RegisterStartupScript( GetType(), "CloseMe",
						"<script>window.returnValue=" + returnValue + ";window.close();</script>" );
				}
				else
				{
					ClientScript.RegisterStartupScript(GetType(), "CloseMe",
						"<script>self.close();</script>" );
				}
			}
			catch (Exception ex)
			{
				Log.WriteDebug(ex);
				ShowErrorMessage(ex.Message);
			}
		}
		#endregion

	}
}
