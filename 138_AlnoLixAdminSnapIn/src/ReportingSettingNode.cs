/*
 * Wraps a FormNode that hosts a ctlManageSettingsValue control for one reporting repository item,
 * placed under a parent reporting node. The constructor stores the parent and the item, then
 * builds the node: it sets the caption and the Settings icon and hooks the show and context-help
 * events. Each time the node is shown, the hosted control is taken from the form node, filled from
 * the item, and its four help events are routed to their own help topics. Failures while showing
 * are recorded and reported, and the client is always set back to ready.
 */
using System;
using Ironring.Management.MMC;
using QuateTo.Controls;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Admin.SnapIn
{
  /// <summary>
  /// node for managing the reporting settings
  /// </summary>
  public class ReportingSettingNode
  {
    #region construction

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="reportingNode">parent</param>
    /// <param name="reporting">reporting repository item</param>
    public ReportingSettingNode(ReportingNode reportingNode, AlnoLix.Tree.Reporting reporting)
    {
      this.m_refReportingNode = reportingNode;
      m_refReporting = reporting;
      // CreateBaseNode reads m_refReportingNode, so both fields must be assigned before this call.
      CreateBaseNode();
    }

    /// <summary>
    /// Creates the node in the snap-in.
    /// </summary>
    protected void CreateBaseNode()
    {
      // The node is created on the parent's snap-in, so the parent node must already have its
      // BaseNode.
      m_refFormNode = new FormNode(m_refReportingNode.BaseNode.Snapin);
      m_refFormNode.ControlType = typeof(ctlManageSettingsValue);
      m_refFormNode.Tag = this;
      m_refFormNode.DisplayName = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Settings");
      // NodeImages.SetIcon uses one tree index for both the closed and open images, and the pane
      // index and the index after it for the small and large images.
      NodeImages.SetIcon(m_refFormNode, Images.Settings);
      m_refFormNode.OnShowEvent += new NodeNotificationHandler(OnShowEventHandler);
      m_refFormNode.OnContextHelpEvent += new NodeNotificationHandler(m_refFormNode_OnContextHelpEvent);
    }

    #endregion

    #region event handler

    [GuiCommand]
    private void ShowEventHandler()
    {
      try
      {
        DWFormsUtilities.SetClientBusy();
        // The cast expects UserControl to be the instance created from the ControlType set in
        // CreateBaseNode; a failed cast is handled by the catch below.
        m_ctlManageSettingsValue = (ctlManageSettingsValue)m_refFormNode.UserControl;
        m_ctlManageSettingsValue.InitializeFrom(
          SnapinEnvironment.Singleton.Messages,
          m_refReporting);

        //set handler
        m_ctlManageSettingsValue.OnGlobalSettingHelpHandler += new HelpNotificationHandler(m_ctlManageSettingsValue_OnGlobalSettingHelpHandler);
        m_ctlManageSettingsValue.OnRoleSettingHelpHandler += new HelpNotificationHandler(m_ctlManageSettingsValue_OnRoleSettingHelpHandler);
        m_ctlManageSettingsValue.OnUserSettingHelpHandler += new HelpNotificationHandler(m_ctlManageSettingsValue_OnUserSettingHelpHandler);
        m_ctlManageSettingsValue.OnLanguageSettingHelpHandler += new HelpNotificationHandler(m_ctlManageSettingsValue_OnLanguageSettingHelpHandler);

      }
      catch (Exception e)
      {
        // The exception is recorded on the message stack before the error message is shown to the
        // user.
        SnapinEnvironment.Singleton.MessageStack.Add(e);
        SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ReportingSettings);
      }
      finally
      {
        // Runs even when initialization throws, so the busy state set above is always cleared.
        DWFormsUtilities.SetClientReady();
      }
    }

    void m_ctlManageSettingsValue_OnLanguageSettingHelpHandler(object sender, EventArgs e)
    {
      HelpProvider.Singleton.ShowHelp(HelpTopics.ReportingSetting_LanguageSetting);
    }

    void m_ctlManageSettingsValue_OnUserSettingHelpHandler(object sender, EventArgs e)
    {
      HelpProvider.Singleton.ShowHelp(HelpTopics.ReportingSetting_UserSetting);
    }

    void m_ctlManageSettingsValue_OnRoleSettingHelpHandler(object sender, EventArgs e)
    {
      HelpProvider.Singleton.ShowHelp(HelpTopics.ReportingSetting_RoleSetting);
    }

    void m_ctlManageSettingsValue_OnGlobalSettingHelpHandler(object sender, EventArgs e)
    {
      HelpProvider.Singleton.ShowHelp(HelpTopics.ReportingSetting_GlobalSetting);
    }

    #endregion

    #region event handling

    private void OnShowEventHandler(object sender, NodeEventArgs args)
    {
      this.ShowEventHandler();
    }

    private void m_refFormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
    {
      HelpProvider.Singleton.ShowHelp(HelpTopics.ReportingSetting);
    }

    #endregion

    #region properties

    public BaseNode MMCNode
    {
      get
      {
        // Returns the form node built in the constructor, typed as BaseNode for callers that add
        // it to the tree.
        return m_refFormNode;
      }
    }

    #endregion

    #region member

    private ReportingNode m_refReportingNode;
    private AlnoLix.Tree.Reporting m_refReporting;
    private FormNode m_refFormNode;
    private ctlManageSettingsValue m_ctlManageSettingsValue;

    #endregion
  }
}
