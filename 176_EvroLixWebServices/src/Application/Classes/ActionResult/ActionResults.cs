/*
 * Turns action results from a parsed XML element tree into HTML pop-up menu markup. `LoadFrom`
 * calls run through the subclass chain from the outside in. Each level takes its own child element
 * and passes it to the base, so the tree nests as PopUpMenu > Action > RenderRegion. Each level
 * then reads its own values: the render region, the action token and the menu items. `GetResponse`
 * reads only the items already loaded, so `LoadFrom` must run before it.
 */
using System;
using System.Collections.Generic;

using EvroLix.WebServices.Application.Classes.Document;
using System.Web.UI;
using System.Text;

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
    /// <summary>
    /// Immutable pair of a caption and an index, built from one entry of the menu items array; the
    /// index is what the generated link passes back to `DoWebJumpClick`.
    /// </summary>
    internal class MenuItem
    {
        private string _caption;
        private int _index;

        public String Caption
        {
            get
            {
                return _caption;
            }
        }

        public int Index
        {
            get
            {
                return _index;
            }
        }

        internal MenuItem(string caption, int index)
        {
            this._caption = caption;
            this._index = index;
        }
    }
    /// <summary>
    /// Base for action results: it owns the render region read from the element tree and an XML
    /// string that is only stored and returned here.
    /// </summary>
    internal abstract class ActionResult
    {
        #region Declarations

        protected string _actionResultXml = null;
        protected RenderRegion _renderRegion;

        #endregion Declarations

        #region Constructors

        protected ActionResult()
        {
        }
        #endregion Constructors


        #region public Methods

        internal string ActionResultXml
        {
            get
            {
                return _actionResultXml;
            }
            set
            {
                _actionResultXml = value;
            }
        }

        protected RenderRegion RenderRegion
        {
            get
            {
                return _renderRegion;
            }
        }

        /// <summary>
        /// Requires a RenderRegion child, or `GetChildElement` throws. `CreateRegion` then picks
        /// the region object from the child's type value, and that object loads its own data from
        /// the same element.
        /// </summary>
        internal virtual void LoadFrom(Element parentElement)
        {
            Element elementRenderRegion = GetChildElement(parentElement, RenderRegion.ELEM_RENDER_REGION);
            _renderRegion = CreateRegion(elementRenderRegion);
            _renderRegion.LoadFrom(elementRenderRegion);
        }

        /// <summary>
        /// Default response is an empty string; only subclasses that override this produce markup.
        /// </summary>
        internal virtual string GetResponse(TORVODEXConnector connector, Page webPage, string ButtonName, string range)
        {
            return string.Empty;
        }
        #endregion public Methods


        #region IPrivate Methods

        /// <summary>
        /// Maps the type value to a region: 0 gives None, 1 gives Cell(), 2 gives CellRange() and 3
        /// gives Report. For example, a type of 2 yields the result of `RenderRegion.CellRange()`,
        /// while 4 or -1 throws "Unknown render region!".
        /// </summary>
        private RenderRegion CreateRegion(Element elementRenderRegion)
        {
            if (elementRenderRegion.IsEmpty)
            {
                throw new ActionResultException("Render Region has to be present");
            }

            ElementValue elementType = elementRenderRegion.GetValue(RenderRegion.ELEM_TYPE);

            switch (elementType.GetInt())
            {
                case 0:
                    return RenderRegion.None;
                case 1:
                    return RenderRegion.Cell();
                case 2:
                    return RenderRegion.CellRange();
                case 3:
                    return RenderRegion.Report;
                default:
                    throw new ActionResultException("Unknown render region!");
            }
        }
        #endregion IPrivate Methods


        #region Protected methods

        /// <summary>
        /// Turns a missing child, which comes back as an empty element rather than null, into an
        /// `ActionResultException` naming both the child and the parent.
        /// </summary>
        protected Element GetChildElement(Element parentElement, string elementName)
        {
            Element childElement = parentElement.GetElement(elementName);

            if (childElement.IsEmpty)
            {
                throw new ActionResultException(
                    string.Format("Child element '{0}' wasn't found in '{1}'", elementName, parentElement.Name));
            }
            return childElement;
        }
        #endregion Protected methods   

    }  //Abstract

    #region Implementations

    /// <summary>
    /// Represents an Action result
    /// </summary>
    internal abstract class ActionResultAction : ActionResult
    {
        #region DECLARATIONS

        /// <summary>
        /// Token indicating that the action execution is done
        /// </summary>
        internal static readonly int ACTIONSEXECUTIONTOKEN_DONE = -1;

        /// <summary>
        /// The action token element name.
        /// </summary>
        protected static readonly string ELEM_TOKEN = "token";

        /// <summary>
        /// The action element name.
        /// </summary>
        protected static readonly string ELEM_ACTION = "Action";

        /// <summary>
        /// The action token.
        /// </summary>
        protected int _token;
        protected int Token
        {
            get
            {
                return _token;
            }
        }

        #endregion DECLARATIONS

        #region Public methods

        /// <summary>
        /// Unwraps the Action element first, so the base class looks for RenderRegion inside Action
        /// and not inside the caller's element; the token is read from Action only after the region
        /// has loaded.
        /// </summary>
        internal override void LoadFrom(Element parentElement)
        {
            Element elementAction = GetChildElement(parentElement, ELEM_ACTION);

            base.LoadFrom(elementAction);
            _token = elementAction.GetValue(ELEM_TOKEN).GetInt();
        }

        #endregion Public methods
    }

    /// <summary>
    /// Represents an pop up menu Action result
    /// </summary>
    internal class ActionResultPopUpMenu : ActionResultAction
    {
        #region Constants

        /// <summary>
        /// The pop up menu element name.
        /// </summary>
        protected static readonly string ELEM_POP_UP_MENU = "PopUpMenu";

        /// <summary>
        /// The menu items array name.
        /// </summary>
        protected static readonly string ARRAY_MENU_ITEMS = "menuItems";

        protected static readonly string ELEM_CAPTION = "caption";
        protected static readonly string ELEM_INDEX = "index";
        protected static readonly string ELEM_ITEM = "Item";

        #endregion Constants


        #region public Methods

        /// <summary>
        /// Loads from the parent element
        /// </summary>
        /// <param name="parentElement">Parent element</param>
        internal override void LoadFrom(Element parentElement)
        {
            // Passes the PopUpMenu element down, so the full path read is parent > PopUpMenu >
            // Action > RenderRegion.
            Element elementPopUp = GetChildElement(parentElement, ELEM_POP_UP_MENU);
            base.LoadFrom(elementPopUp);
            // Clearing first means that loading again replaces the items rather than adding to
            // them.
            _menuItems.Clear();

            Document.Array popUpMenuValues = elementPopUp.GetArray(ARRAY_MENU_ITEMS);
            // With no menuItems array the list stays empty, and `GetResponse` then returns an
            // empty string.
            if (popUpMenuValues.IsEmpty)
            {
                return;
            }

            string caption = string.Empty;
            int index = -1;
            // Items keep the order of the array, and duplicate captions or indexes are all kept.
            foreach (Element elementItem in popUpMenuValues)
            {
                caption = elementItem.GetValue(ELEM_CAPTION).GetString();
                index = elementItem.GetValue(ELEM_INDEX).GetInt();
                _menuItems.Add(new MenuItem(caption, index));
            }
        }

        /// <summary>
        /// Returns an empty string when no items were loaded or `ButtonName` is empty. Otherwise it
        /// returns one absolutely positioned div holding a one-row table: a strip of shadow cells,
        /// then a cell with spacer rows and one link per item.
        /// </summary>
        internal override string GetResponse(TORVODEXConnector connector, Page webPage, string ButtonName, string range)
        {
            //if empty return empty
            if (_menuItems.Count == 0)
            {
                return string.Empty;
            }

            if (ButtonName.Length == 0)
                return string.Empty;

            StringBuilder SB = new StringBuilder();

            //start iPad/HTML5 consistency heading 
            SB.Append("<!-- ");
            SB.Append(ButtonName);
            SB.Append(" -->");

            //start menu 
            SB.Append("<div name=\"ie5menu\" id=\"ie5menu");
            SB.Append("\" class=\"skin1\" ");
            SB.Append("style=\"position:absolute; z-index:1000; top:0; left:0;\" ");
            SB.Append(">");

            //start menu container 
            SB.Append("<table cellpadding=\"0\" cellspacing=\"0\"><tr>");
            //start day shadow 
            SB.Append("\t<td style=\"background-color:#f4f3f1;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#f3f2ef;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#f2f1ef;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#f2f0ee;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#f0efec;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#f0eeeb;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#efedea;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#edece8;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#edebe8;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#eceae7;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#ebe9e5;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#eae8e4;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#eae8e4;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#e7e5e0;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#e5e3de;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#e3e1db;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#e2dfda;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#e0ddd7;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#dedbd5;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#dcd9d3;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#dbd8d1;width:1px;\"/>");
            SB.Append("\t<td style=\"background-color:#d9d6ce;width:1px;\"/>");

            //start menu body
            SB.Append("\t<td class=\"menuItemContainer\">");

            // Spacer row whose mouse and click handlers return false, so it pads the menu without
            // acting as an item.
            SB.Append("\t<div class=\"emptymenuitems\" ");
            SB.Append("style=\"height:5px;\" onmouseover=\"return false;\" onmouseout=\"return false;\" ");
            SB.Append("onclick=\"return false;\"></div>");

            foreach (MenuItem item in _menuItems)
            {
                SB.Append("\t<div class=\"divmenuitems\" style=\"width:100%;\">");
                // Each link calls `DoWebJumpClick` with the encoded button name and the item
                // index. For example, button "B1" and index 3 give
                // `javascript:DoWebJumpClick('B1',3)`.
                SB.Append("<a class=\"menuitems\" href=\"javascript:DoWebJumpClick('");
                SB.Append(webPage.Server.HtmlEncode(ButtonName));
                SB.Append("',");
                SB.Append(webPage.Server.HtmlEncode(item.Index.ToString()));
                SB.Append(")\">");

                //padding
                SB.Append("<span class=\"menuItemHSpacer\"></span>");

                //// text of item
                SB.Append(Util.EncodeSpaces(webPage.Server.HtmlEncode(item.Caption)));

                //// padding
                SB.Append("<span class=\"menuItemHSpacer\"></span>");
                SB.Append("</a></div>");
            }

            // On an iPad device the menu also gets a bordered separator, a spacer and a Close
            // item. Close calls `hideMenus` on the parent's topFrame instead of `DoWebJumpClick`,
            // and its caption comes from the string resources.
            if (Util.IsIPadDevice())
            {
                SB.Append("\t<div class=\"emptymenuitems\" style=\"border-bottom:1px solid black; height:5px;\" ");
                SB.Append("onmouseover=\"return false;\" onmouseout=\"return false;\" ");
                SB.Append("onclick=\"return false;\"></div>");

                SB.Append("\t<div class=\"emptymenuitems\" ");
                SB.Append("style=\"height:5px;\" onmouseover=\"return false;\" onmouseout=\"return false;\" ");
                SB.Append("onclick=\"return false;\"></div>");

                SB.Append("\t<div class=\"divmenuitems\" style=\"width:100%;\">");
                SB.Append("<a class=\"menuitems\" href=\"javascript:this.parent.topFrame.hideMenus()\">");
                //padding
                SB.Append("<span class=\"menuItemHSpacer\"></span>");

                //// text of item
                SB.Append(Util.EncodeSpaces(webPage.Server.HtmlEncode(Resources.Strings.LABEL_CLOSE_POPUP_MENU)));

                //// padding
                SB.Append("<span class=\"menuItemHSpacer\"></span>");

                SB.Append("</a></div>");
            }

            //consistency empty line for iPad/HTML5
            SB.Append("\t<div class=\"emptymenuitems\" ");
            SB.Append("style=\"height:5px;\" onmouseover=\"return false;\" onmouseout=\"return false;\" ");
            SB.Append("onclick=\"return false;\"></div>");

            // Closes the body cell, row and table, then the outer positioned div opened at the
            // start.
            SB.Append("\t</td></tr></table>");
            SB.Append("</div>");

            // end menu
            return SB.ToString();
        }
        #endregion public Methods

        #region Private fields

        /// <summary>
        /// Filled by `LoadFrom` and read by `GetResponse`; it is set when the object is created, so
        /// it is never null.
        /// </summary>
        private IList<MenuItem> _menuItems = new List<MenuItem>();
        #endregion Private fields
    }
    #endregion Implementations
}
