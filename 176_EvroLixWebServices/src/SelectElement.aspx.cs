/*
 * Runs a pop-up dialog where the user picks the start or end member of a print range, from a tree
 * built from a member-list XML or, for a start member, from two fixed options. The first load
 * reads the query string into shared session state, then fetches the list through a
 * FolderPrintGetList command and rebuilds the tree. It then preselects the radio option or tree
 * node that matches the current value. On OK, the choice is written into the Range found in the
 * session's folder settings by report and range GUID, and the window closes itself through startup
 * script. Errors while loading the list are shown in red and disable OK.
 */
using System;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Drawing;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using EvroLix.WebServices.Application.Classes;

using EvroLix.ReportDialogs.PropertyBags;

using Resources;
using EvroLix.WebServices;
using EvroLix.WebServices.Commands;

public class Forms_SelectElement : Page 
{

  private const string c_sMySessionVariables = "mySessionVariables";
  private const string c_sNavigationUrl = "Javascript:selectElement('{0}');";
  private const string c_sTarget = "_self";

  protected HtmlForm SelectElement;
  protected Label lblSelectElement;
  protected RadioButtonList rdoList;
  protected TreeView tvElemente;
  protected System.Web.UI.WebControls.Image imgSplitter;
  protected Button btnOK;
  protected Button btnCancel;

  protected void Page_Load(object sender, EventArgs e)
  {
    try
    {

      // Without a logged-in user the window just closes, unless IsTestRequest allows debug-mode
      // testing.
      if ((!TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.isUserLogedIn) && !IsTestRequest())
      {
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "closeMe", "<script>self.close();</script>");
        return;
      }

      // ReadQueryStringValues must run before LoadTreeView, which reads the range GUID and current
      // value it stores in the session. DoRadioButtonChanged must run after LoadTreeView, because
      // SelectItem chooses the radio option that decides whether the tree is enabled.
      if (!IsPostBack)
      {
        TORVODEXSessionVariables.Instance.HasPrintFolderToReloadRanges = true;
        LocalizeSite();
        SetDialogLayout();
        ReadQueryStringValues();
        LoadTreeView();
        DoRadioButtonChanged();

        // Session.Timeout is in minutes. For 20 minutes the delay is 20*60*1000-1000 = 1,199,000
        // ms, so the window closes one second before the session would expire.
        int iScriptTime = ((this.Session.Timeout * 60) * 1000) - 1000;
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "SessionClose", "<script>setTimeout('self.close()'," + iScriptTime.ToString() + ");</script>");
      }
      else
      {
        // On postback the title and black prompt are reset, and the client scroll position is
        // restored.
        Title = Strings.LABEL_FOLDERPRINT_SELECTELEMENTTitle;
        WriteDescription(Strings.LABEL_FOLDERPRINT_SELECTELEMENT, true);
        KeepScrollPosition();
      }
    }
    catch (GetListException ex)
    {
        Log.WriteDebug(ex);
        ShowErrorMessage(ex.Message);

    }
    catch (Exception ex)
    {
      Log.WriteDebug(ex);
    }
  }

  protected void btnOK_Click(object sender, EventArgs e)
  {
    try
    {

      // OK proceeds when a tree node is selected or one of the first two radio options applies;
      // otherwise the prompt turns red.
      if ((tvElemente.SelectedNode != null) || (rdoList.SelectedIndex <= 1))
      {
        FolderSettings folderSettings = TORVODEXSessionVariables.Instance.BookPrintWizardSettings;
        string sReportGuid = TORVODEXSessionVariables.Instance.FolderPrintSelectedReportGuid;
        ReportSettings currentReportSettings = GetCurrentReport(folderSettings, sReportGuid);

        string sRangeGuid = TORVODEXSessionVariables.Instance.FolderPrintSelectedRangeGuid;
        Range currentRange = GetCurrentRange(currentReportSettings, sRangeGuid);

        if (currentRange != null)
        {
          // The element type from the query string is compared case-insensitively; any value other
          // than "F" is handled as the end of the range.
          if (string.Compare(TORVODEXSessionVariables.Instance.FolderPrintSelectElementType, "F", true) == 0) // F =  From
          {
            if (currentRange.FromIdentifier == null)
              currentRange.FromIdentifier = new Identifier();

            if (rdoList.SelectedIndex == 0)
            {
              currentRange.FromIdentifier.DisplayName = Strings.STRING_FOLDERPRINT_SELECTELEMENT_ALLMEMBER;
              // The all-members choice stores a fixed ID and clears the end identifier, so the
              // range holds only this entry.
              currentRange.FromIdentifier.ID = "C8D3BBC0-2032-4866-95A8-4D43DC96EC12";
              currentRange.ToIdentifier = null;
            }
            else if (rdoList.SelectedIndex == 1)
            {
              currentRange.FromIdentifier.DisplayName = Strings.STRING_FOLDERPRINT_SELECTELEMENT_DEFAULTMEMBER;
              currentRange.FromIdentifier.ID = "C8D3BBC0-2032-4866-95A8-4D43DC96EC13";
              currentRange.ToIdentifier = null;
            }
            else
            {
              currentRange.FromIdentifier.DisplayName = tvElemente.SelectedNode.Text;
              currentRange.FromIdentifier.ID = tvElemente.SelectedNode.Value;

              // When no end element has been chosen yet, the end is set to the same member, giving
              // a one-element range.
              if (currentRange.ToIdentifier == null)
                currentRange.ToIdentifier = new Identifier();

              if(currentRange.ToIdentifier.ID.Length == 0)
              {
                currentRange.ToIdentifier.DisplayName = tvElemente.SelectedNode.Text;
                currentRange.ToIdentifier.ID = tvElemente.SelectedNode.Value;
              }
            }
          }
          else
          {
            // For the end of the range, only the tree selection is used, because SetDialogLayout
            // disables the first two radio options in this case.
            if (currentRange.ToIdentifier == null)
              currentRange.ToIdentifier = new Identifier();

            currentRange.ToIdentifier.DisplayName = tvElemente.SelectedNode.Text;
            currentRange.ToIdentifier.ID = tvElemente.SelectedNode.Value;
          }
        }
          // close window
          ClientScript.RegisterStartupScript(this.GetType(), "CloseMe", "<script>self.close();</script>");
      }
      else
      {
        WriteDescription(Strings.LABEL_NO_ELEMENT_SELECTED, false);
            tvElemente.Visible = true;
      }
    }
    catch (WSException ex)
    {
      Log.WriteDebug(ex);
    }
    catch (Exception ex)
    {
      Log.WriteDebug(ex);
    }
  }

  protected void btnCancel_Click(object sender, EventArgs e)
  {
    try
    {
      ClientScript.RegisterStartupScript(this.GetType(), "CloseMe", "<script>self.close();</script>");
    }
    catch (WSException ex)
    {
      Log.WriteDebug(ex);
    }
    catch (Exception ex)
    {
      Log.WriteDebug(ex);
    }
  }

  /// <summary>
  /// Switching options enables or disables the tree and restores the black prompt, replacing any
  /// earlier red message.
  /// </summary>
  protected void rdoList_SelectedIndexChanged(object sender, EventArgs e)
  {
    try
    {
      DoRadioButtonChanged();
      WriteDescription(Strings.LABEL_FOLDERPRINT_SELECTELEMENT, true);
    }
    catch (GetListException ex)
    {
        Log.WriteDebug(ex);
        ShowErrorMessage(ex.Message);
    }
    catch (WSException ex)
    {
      Log.WriteDebug(ex);
      ShowErrorMessage(ex.Message);
    }
    catch (Exception ex)
    {
      Log.WriteDebug(ex);
      ShowErrorMessage(ex.Message);
    }

  }

 #region Private Methods
  private void SetDialogLayout()
  {

    // Reads "sFrom" straight from the query string, so it works independently of
    // ReadQueryStringValues.
    if(string.Compare(Util.GetQueryStringValue(Server, Request, "sFrom"), "F", true)==0)
    {
      rdoList.Items[0].Enabled = true;
      rdoList.Items[1].Enabled = true;
      tvElemente.Enabled = true;
    }
    else
    {
      rdoList.Items[0].Enabled = false;
      rdoList.Items[1].Enabled = false;
      tvElemente.Enabled = true;
    }
  }

  private void DoRadioButtonChanged()
  {
    // Either fixed option makes the tree unusable. The specific-member option reloads the tree
    // only when it has no nodes yet.
    if( (rdoList.Items[0].Selected) || (rdoList.Items[1].Selected) )
    {
      tvElemente.Enabled = false;
    }
    else
    {
      tvElemente.Enabled = true;

      if (tvElemente.Nodes.Count == 0)
        LoadTreeView();
    }
  }
  
  private void LocalizeSite()
  {
    btnOK.Text = Strings.LABEL_OK;
    btnCancel.Text = Strings.LABEL_CANCEL;

    rdoList.Items[0].Text = Strings.LABEL_FOLDERPRINT_SELECTELEMENT_ALLElements;
    rdoList.Items[1].Text = Strings.LABEL_FOLDERPRINT_SELECTELEMENT_CURRENTMEMBER;
    rdoList.Items[2].Text = Strings.LABEL_FOLDERPRINT_SELECTELEMENT_MEMBER;

    lblSelectElement.Text = Strings.LABEL_FOLDERPRINT_SELECTELEMENT;
    Title = Strings.LABEL_FOLDERPRINT_SELECTELEMENTTitle;
  }
  private void KeepScrollPosition()
  {
    // The true argument makes ASP.NET wrap the call in script tags; the KeepScrollPosition
    // function it calls runs on the client.
    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "keepScrollPosition", "KeepScrollPosition();\n", true);
  }

  private bool IsTestRequest()
  {
    // Test mode needs both debugging enabled in the configuration and test=true in the query
    // string.
    return Context.IsDebuggingEnabled && (Request.QueryString.Get("test") == "true");
  }

  private void ReadQueryStringValues()
  {
    TORVODEXSessionVariables.Instance.FolderPrintSelectElementCurrentValue = Util.GetQueryStringValue(Server , Request,"ce");
    // The GUID, the current value and the element type all go into session state, where
    // btnOK_Click and SelectItem read them on later requests.
    TORVODEXSessionVariables.Instance.FolderPrintSelectedRangeGuid = Util.GetQueryStringValue(Server, Request, "sid");      //FromRange=FormRangeGuid / ToRange=ToRangeGuid
    TORVODEXSessionVariables.Instance.FolderPrintSelectElementType = Util.GetQueryStringValue(Server, Request, "sFrom");    //F = From / T = To
  }
  #endregion

  private void InitializeTreeView()
  {
    // Erstellt das Levelstyle für den Treeview.
    TreeNodeStyle nodeStyle = CreateTreeNodeStyle(Color.Black, (FontUnit)10, false);

    // Adds the same style for tree levels 0, 1 and 2.
    tvElemente.LevelStyles.Add(nodeStyle);
    tvElemente.LevelStyles.Add(nodeStyle);
    tvElemente.LevelStyles.Add(nodeStyle);

    tvElemente.SelectedNodeStyle.BackColor = System.Drawing.SystemColors.Highlight;
    tvElemente.SelectedNodeStyle.ForeColor = Color.White;
  }

  private TreeNodeStyle CreateTreeNodeStyle(System.Drawing.Color forecolor , FontUnit size , bool bold)
  {
    // Erstellt einen TreeNodeStyle für Treeview mit den definierten Parametern
    TreeNodeStyle style = new TreeNodeStyle();
    style.ForeColor = forecolor;
    style.Font.Size = size;
    style.Font.Bold = bold;
    style.HorizontalPadding = 0;
    return style;
  }

  private void LoadTreeView()
  {
    InitializeTreeView();
    
    string sReportGuid = TORVODEXSessionVariables.Instance.FolderPrintSelectedReportGuid;
    string sRangeGuid = TORVODEXSessionVariables.Instance.FolderPrintSelectedRangeGuid;
    string sListXml = "";

    FolderPrintGetList folderPrintGetListCommand = new FolderPrintGetList();
    folderPrintGetListCommand.ReportGuid = sReportGuid;
    folderPrintGetListCommand.RangeGuid = sRangeGuid;
    folderPrintGetListCommand.InstanceId = TORVODEXSessionVariables.Instance.CurrentInstanceIdWhileBookPrintWizard;

    CommandStatus cmdStatus = CommandStatus.Error;

    try
    {
      // Any exception from the command is logged and turned into GetListException, which Page_Load
      // and rdoList_SelectedIndexChanged show as a red message.
      cmdStatus = folderPrintGetListCommand.Execute(out sListXml);
    }
    catch (Exception ex)
    {
      Log.WriteDebug("FolderPrintGetList.Execute() in SelectElement.aspx.LoadTreeView() threw this exception: " + ex.ToString());
      throw new GetListException();
    }
    
    // In test mode the command still executes first; its status and XML are then replaced by a
    // fixed sample list.
    if(IsTestRequest())
    {
      cmdStatus = CommandStatus.Success;
      sListXml = "<?xml version=\"1.0\"?><List><Member Caption=\"All Gender\" UniqueName=\"[Gender].[All Gender]\" Level=\"0\"><Member Caption=\"F\" UniqueName=\"[Gender].[All Gender].[F]\" Level=\"1\" /><Member Caption=\"M\" UniqueName=\"[Gender].[All Gender].[M]\" Level=\"1\" /></Member></List>";
    }

    if (cmdStatus == CommandStatus.Success)
    {
      LoadTreeView(sListXml);
      SelectItem();
    }
    else
    {
      Log.WriteDebug("FolderPrintGetList.Execute() returned CommandStaus != Success in SelectElement.aspx.LoadTreeView() threw this exception");
      throw new GetListException();
    }
  }

  private void LoadTreeView(string listXml)
  {
      Log.WriteDebug("LoadTreeView started...");
      XmlDocument xmlDoc = new XmlDocument();
      // With no resolver, parsing the list fetches no external DTDs or entities.
      xmlDoc.XmlResolver = null;
      xmlDoc.LoadXml(listXml);
      // Clearing first lets the tree be rebuilt without duplicate nodes.
      tvElemente.Nodes.Clear();

      // Each top-level Member becomes a root node. For the test sample, one root with two children
      // gives a count of 3.
      XmlNodeList currentLevelNodeList = xmlDoc.SelectNodes("/List/Member");
      int iNodeCount = 0;
      foreach (XmlNode currentLevelNode in currentLevelNodeList)
      {
          AddNodeRecursively(currentLevelNode, null, ref iNodeCount);
      }

      tvElemente.CollapseAll();
      Log.WriteDebug(string.Format("SelectElement.LoadTreeView() finished adding {0} members.", iNodeCount.ToString()));
  }

  private ReportSettings GetCurrentReport(FolderSettings settings, string sGuid)
  {
    // The report GUID is matched case-insensitively against each report's identifier; null means
    // no report matched.
    foreach (ReportSettings report in settings.ReportsCollection)
    {
      if (string.Compare(report.Identifier.ID, sGuid, true) == 0)
        return report;
    }

    return null;
  }
  private Range GetCurrentRange(ReportSettings report, string sGuid)
  {
    // Returns null both when the report has no range collection and when no range GUID matches;
    // btnOK_Click then changes nothing but still closes the window.
    if (report.RangeCollection == null)
      return null;

      foreach (Range range in report.RangeCollection)
      {
          if (string.Compare(range.Identifier.ID, sGuid, true) == 0)
              return range;
      }

      return null;
  }

  private void AddNodeRecursively(XmlNode currentMemberNode, TreeNode parentTreeNode, ref int counter)
  {
    // Counts every member visited, at any depth, for the log line in LoadTreeView.
    counter++;
    TreeNode currentTreeNode;

    if (parentTreeNode == null)
    {
      currentTreeNode = CreateTreeNode(currentMemberNode);
    }
    else
    {
      currentTreeNode = CreateTreeNode(currentMemberNode, parentTreeNode);
    }

    // Recurses over every child XML node, building the tree to the same depth as the XML.
    foreach (XmlNode childNode in currentMemberNode.ChildNodes)
    {
      AddNodeRecursively(childNode, currentTreeNode, ref counter);
    }
  }

  private TreeNode CreateTreeNode(XmlNode xmlNode)
  {
    // The caption is HTML-encoded for display, and UniqueName becomes the node value that
    // btnOK_Click stores as the identifier ID.
    TreeNode treeNode = new TreeNode(HttpUtility.HtmlEncode(xmlNode.Attributes["Caption"].InnerText), xmlNode.Attributes["UniqueName"].InnerText);
    treeNode.SelectAction = TreeNodeSelectAction.Select;
    // With no navigate URL and Select as the action, clicking a node posts back a selection
    // instead of following a link.
    treeNode.NavigateUrl = "";
    tvElemente.Nodes.Add(treeNode);

    return treeNode;
  }

  private TreeNode CreateTreeNode(XmlNode xmlNode, TreeNode parentTreeNode)
  {
    TreeNode treeNode = new TreeNode(HttpUtility.HtmlEncode(xmlNode.Attributes["Caption"].InnerText), xmlNode.Attributes["UniqueName"].InnerText);
    treeNode.SelectAction = TreeNodeSelectAction.Select;
    treeNode.NavigateUrl = "";
    parentTreeNode.ChildNodes.Add(treeNode);

    return treeNode;
  }

  private void SelectItem()
  {
    string sElementValue = TORVODEXSessionVariables.Instance.FolderPrintSelectElementCurrentValue;

    //all elements
    if (sElementValue.Equals(Strings.LABEL_FOLDERPRINT_SELECTELEMENT_ALLElements))
    {
      rdoList.Items[0].Selected = true;
      return;
    }
      //default
      else if (sElementValue.Equals(Strings.STRING_FOLDERPRINT_SELECTELEMENT_DEFAULTMEMBER))
      {
          rdoList.Items[1].Selected = true;
          return;
      }

    // Any value that matches neither fixed option selects the specific-member option and searches
    // the tree for it.
    rdoList.Items[2].Selected = true;

    //browse all nodes and select
    foreach (TreeNode node in tvElemente.Nodes)
    {
      if (SelectTreeItem(node, sElementValue)) break;
    }

    // Expanding everything makes a preselected node visible, undoing CollapseAll from the load.
    tvElemente.ExpandAll();
  }

  private bool SelectTreeItem(TreeNode node, string sElement)
  {
    //compare value of treenode with current value
    if (string.Compare(node.Value, sElement, true) == 0)
    {
      node.Selected = true;
      return true;
    }

    //check childs
    if (node.ChildNodes.Count > 0)
    {
      // Scanning a node's children stops at the first direct child whose own value matches.
      foreach (TreeNode child in node.ChildNodes)
      {
        //select childs of the treenode
        if (SelectTreeItem(child, sElement)) break;
      }
    }

    return false;
  }

  private void WriteDescription(string sText, bool bBlackColored)
  {
    
    lblSelectElement.Text = sText;
    // Black is used for normal prompts and red for errors or a missing selection.
    if (bBlackColored)
      lblSelectElement.ForeColor = Color.Black;
    else
      lblSelectElement.ForeColor = Color.Red;
  }

  private void ShowErrorMessage(string ErrorMessage)
  {
    WriteDescription(ErrorMessage , false);
    // OK stays disabled until a later successful load, so no range can be written after a failed
    // list request.
    btnOK.Enabled = false;
  }
}
