/*
 * Renders a dropdown menu of jump links for a named button, plus a script that moves that menu
 * into the parent window's reportFrame. Page_Load reads the wjc count and the numbered wjN
 * parameters and packs their values into a tab-separated string. writeJumpsContextMenu turns that
 * string into the menu's HTML, and the HTML is written into a hidden div. The emitted script then
 * copies the div's content next to the button, places it below the button and pulls it back inside
 * the visible report area.
 */
using System;
using System.Web;

using AlnoLix.LogAPI;
using AlnoLix.Tree;

  public partial class webJump : System.Web.UI.Page
  {
    protected void Page_Load(Object sender, EventArgs args)
    {
     	// read params from incoming url, 
	// create javascript code from easier js-calling object 
      int st = Convert.ToInt32( Request["wjc"] );
      String btnName = Request["btnName"];
      // Encoded for use inside the single-quoted JavaScript string literals that are emitted
      // below.
      String jsBtnName = HttpUtility.JavaScriptStringEncode( btnName );
      String builtParams="";
      String jsCode="";
      bool isMSIE = false;
      // detect requests made from an Internet Explorer browser
      String userAgent = Request.ServerVariables["HTTP_USER_AGENT"];
      // IndexOf must be greater than zero, so a user agent that starts with MSIE does not set the
      // flag.
      if ( userAgent != null && userAgent.IndexOf("MSIE")>0 )
          isMSIE=true;

      // st is the number of non-null wjN values to collect. A missing wjc converts to 0 and skips
      // all output, while a non-numeric wjc throws.
      if ( st > 0 )
      {
        int i=0;
        int k=0;
        // Request.Params merges query string, form, cookies and server variables. i counts every
        // key, matched or not, so a key is taken only when it sits at position i and is named wj
        // followed by i.
        String[] arr = Request.Params.AllKeys;
        foreach( String param in arr )
        {
            String paramb = "wj" + i;
            String paramt = param.Trim();
            if ( paramb == paramt )
  {
                String paramv = Request[param];
    Response.Write(i);
                Response.Write(Server.HtmlEncode(paramv)+"<br/>");
                if (i>0)
                    builtParams+="\t\t";
                // Each entry is value, tab, index, tab, value, and entries are joined by two tabs.
                // For example, wj0=A and wj1=B give A, 0 and A separated by single tabs, then two
                // tabs, then B, 1 and B.
                builtParams = builtParams + paramv + "\t" + i;
                // A null value still adds an empty label and its index but does not count toward
                // st.
                if ( paramv != null )
                {
                    builtParams = builtParams + "\t" + paramv;
                    k=k+1;
                }
            }
            i=i+1;
            // Stops once st non-null values have been collected; otherwise the loop ends with the
            // last key.
            if ( k >= st )
                break;
      }

        Response.Write("Rendered:"+Server.HtmlEncode(builtParams));
       jsCode = writeJumpsContextMenu( btnName, builtParams,"","" ,isMSIE);

      // The menu HTML is parked in a hidden div so the script can copy its innerHTML into the
      // report frame.
      Response.Write( "<div id=\"wj\" style=\"visibility:hidden;\">" + jsCode + "</div>");
        
        Response.Write("\n<script>\n");
        // the report frame must contain a button with id='btnName';
        // the rendered menu is moved next to it
        Response.Write( "rewrite();\n" );
        // rewrite is called before its declaration, which works because JavaScript function
        // declarations are hoisted.
        Response.Write( "function rewrite()\n" );
        Response.Write( "{\n" );
        // Does nothing unless the parent window has a reportFrame and that frame holds an element
        // with the button's id.
        Response.Write( "    var reportFrame = parent.frames['reportFrame'];\n" );
        Response.Write( "    if ( reportFrame == null )\n" );
        Response.Write( "        return;\n" );
        Response.Write( "    reportFrame.hidesingleDiv();\n" );
        Response.Write( "    var reportFrameDoc = reportFrame.document;\n" );
        Response.Write( "    var btn = reportFrameDoc.getElementById('" + jsBtnName + "');\n" );
        Response.Write( "    if ( btn == null)\n" );
        Response.Write( "        return;\n" );
        Response.Write( "    var anchor = btn.parentNode;\n" );
        Response.Write( "    var insert = btn;\n" );
        Response.Write( "    while ( anchor != null )\n" );
        Response.Write( "    {\n" );
        Response.Write( "        // here we search for a parent TD element\n" );
        Response.Write( "        // for hyperlinks with dropdown menu that would be the anchor from which to get\n" );
        Response.Write( "        // positioning information for the menu\n" );
        Response.Write( "        if ( anchor.tagName == 'TD' )\n" );
        Response.Write( "            break;\n" );
        Response.Write( "        // here we search for a parent object that is not embedded in the text normal flow \n" );
        Response.Write( "        // (style position:[absolute|relative|fixed] but NOT static or default (which would be static))\n" );
        Response.Write( "        // for button objects with dropdown menu that would be the anchor from which to get\n" );
        Response.Write( "        // positioning information for the menu\n" );
        Response.Write( "        if ( anchor.style!=null && anchor.style.position!=null && anchor.style.position!='static' && anchor.style.position!='' )\n" );
        Response.Write( "        {\n" );
        Response.Write( "            // where to insert the dropdown menu\n" );
        Response.Write( "            insert = anchor;\n" );
        Response.Write( "            // for a button the position info has been moved to the contained img-tag\n" );
        Response.Write( "            // go about and search for an abs-positioned img-tag to get correct positioning info\n" );
        Response.Write( "            var imgs = anchor.getElementsByTagName(\"img\");\n" );
        Response.Write( "            if ( imgs!=null && imgs.length>0 )\n" );
        Response.Write( "            {\n" );
        Response.Write( "                for (i = 0; i < imgs.length; i++)\n" );
        Response.Write( "                {\n" );
        Response.Write( "                    var img = imgs[i];\n" );
        Response.Write( "                    if ( img.style!=null && img.style.position!=null && img.style.position=='absolute' )\n" );
        Response.Write( "                    {\n" );
        Response.Write( "                        btn = img;\n" );
        Response.Write( "                        break;\n" );
        Response.Write( "                    }\n" );
        Response.Write( "                }\n" );
        Response.Write( "            }\n" );
        Response.Write( "            break;\n" );
        Response.Write( "        }\n" );
        Response.Write( "        insert = anchor;\n" );
        Response.Write( "        anchor = anchor.parentNode;\n" );
        Response.Write( "    }\n" );
        Response.Write( "    try\n" );
        Response.Write( "    {\n" );
        // Removes a menu left by an earlier request for the same button so the id stays unique.
        // Any exception, for example where removeNode is not supported, is ignored.
        Response.Write( "        var btnMenu = reportFrameDoc.getElementById('ie5menu" + jsBtnName + "');\n" );
        Response.Write( "        if ( btnMenu )\n" );
        Response.Write( "        {\n" );
        Response.Write( "            btnMenu.removeNode(true);\n" );
        Response.Write( "        }\n" );
        Response.Write( "    }catch(ex){} \n" );
        // insert holds the last element visited, or the button itself when the button's direct
        // parent is a TD.
        Response.Write( "    insert.insertAdjacentHTML( 'afterEnd', document.getElementById('wj').innerHTML );\n" );
        Response.Write( "    var btnMenu = reportFrameDoc.getElementById('ie5menu" + jsBtnName + "');\n" );
        Response.Write( "    if ( btnMenu )\n" );
        Response.Write( "    {\n" );
        Response.Write( "        btnMenu.style.visibility = \"visible\";\n" );
        // Places the menu just below btn, which the loop may have swapped for an absolutely
        // positioned img inside the anchor.
        Response.Write( "        btnMenu.style.top = anchor.offsetTop + btn.offsetTop + btn.offsetHeight;\n" );
        Response.Write( "        btnMenu.style.left = anchor.offsetLeft + btn.offsetLeft;\n" );
        Response.Write( "        var reportDIV = reportFrameDoc.getElementById('report');\n" );
        // Compares the menu's bottom edge with the visible bottom of the report div. For example,
        // y=520 and h=480 move the menu up by 40.
        Response.Write( "        y = reportDIV.offsetTop + btnMenu.offsetTop + btnMenu.offsetHeight - reportDIV.scrollTop;\n" );
        Response.Write( "        h = reportDIV.offsetTop + reportDIV.clientHeight;\n" );
        Response.Write( "        if ( y > h )\n" );
        Response.Write( "            btnMenu.style.top = btnMenu.offsetTop - (y - h);\n" );
        // The same clamp for the right edge, using scrollLeft and clientWidth.
        Response.Write( "        x = reportDIV.offsetLeft + btnMenu.offsetLeft + btnMenu.offsetWidth - reportDIV.scrollLeft;\n" );
        Response.Write( "        w = reportDIV.offsetLeft + reportDIV.clientWidth;\n" );
        Response.Write( "        if ( x > w )\n" );
        Response.Write( "            btnMenu.style.left = btnMenu.offsetLeft - (x - w);\n" );
        Response.Write( "    }\n " );
        // Any later click in the report document hides the menu again.
        Response.Write( "    reportFrameDoc.body.onclick = reportFrame.hidesingleDiv;\n" );
        Response.Write( "}\n" );
        Response.Write("</script>\n");
  
    }
  }

    /// <summary>
    /// Builds a div with id ie5menu followed by the button name, holding one link per entry. It
    /// returns empty text when there are no entries or no button name.
    /// </summary>
    private String writeJumpsContextMenu( String btnName, String vJump, 
        String sBackground, String sAlign, bool isMSIE )
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        if ( vJump.Length == 0 )
            return "";
        if ( btnName.Length == 0 )
            return "";

        // Only the part before the first run of four tabs is turned into menu items.
        String[] strItems = vJump.Split( new String[]{"\t\t\t\t"}, 
            StringSplitOptions.None );
        sb.Append("<!-- ");
        sb.Append( Server.HtmlEncode(btnName) );
        sb.Append("-->");
        sb.Append("<div id=\"ie5menu");
        sb.Append( Server.HtmlEncode(btnName) );
        sb.Append( "\" class=\"skin1\"" );
        sb.Append(" style=\"position:absolute; z-index:1000; top:0; left:0;\"" );
        sb.Append( " >" );
        String[] smenuitems = strItems[0].Split( new String[] { "\t\t" }, 
            StringSplitOptions.None );
        foreach ( String s in smenuitems )
        {
            // item[0] is the label and item[1] the jump index; entries whose index is not numeric
            // are skipped.
            String[] item = s.Split('\t');
            int jumpIndex;
            if ( item.Length > 1 && int.TryParse( item[1], out jumpIndex ) )
            {
                sb.Append("\t<div class=\"divmenuitems\" style=\"width:100%;\"><a class=\"menuitems\"").Append(" href=\"javascript:DoWebJumpClick('");
                // The name is JavaScript-encoded for the string literal and then HTML-encoded
                // because it sits inside an href attribute.
                sb.Append( Server.HtmlEncode(HttpUtility.JavaScriptStringEncode(btnName)) );
                sb.Append( "'," );
                // The link calls DoWebJumpClick with the button name and this index.
                sb.Append( jumpIndex );
                sb.Append(")\"><span class=\"menuItemHSpacer\"></span>");
                sb.Append(Server.HtmlEncode(item[0]));
                sb.Append("<span class=\"menuItemHSpacer\"></span></a></div>");
            }
        }
        sb.Append("</div>");

        return sb.ToString();
    }

}
