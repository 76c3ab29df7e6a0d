using System;
using AlnoLix.Tools.Log;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using System.ComponentModel;
using HelpProvider = QuateTo.Controls.HelpProvider;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Beschreibung für uscFilterView.
	/// </summary>
	public class uscFilterView : System.Windows.Forms.UserControl
	{
		private enum ToolbarButtonAction
		{
			Help
		}
		private enum LogType
		{
			unknown,
			User,
			Computer,
			Service
		}

        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tapFilterList;
        private System.Windows.Forms.TabPage tapFilterProperties;
        private System.Windows.Forms.Panel pnlToolbar;
        private System.Windows.Forms.ToolBar tbar;
        private ctlResultListView m_ResultListView;
        private uscLogProperties m_uscLogProperties;
        private uscLogServiceProperties m_uscLogServiceProperties;
        private uscFilterView.LogType m_LogType;
        private System.ComponentModel.IContainer components;    // Erforderlich für Designerunterstützung
    
        public uscFilterView()
		{
			InitializeComponent();
			InitializeControls();
			Localize();
		}

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region private
        private void InitializeControls()
        {           
			try
            {
				m_ResultListView = new ctlResultListView();
				m_ResultListView.Initialize();
				m_ResultListView.Dock = System.Windows.Forms.DockStyle.Fill;
				tapFilterList.Controls.Add(m_ResultListView);
                InitializeToolbar();
			}
			catch (Exception e) 
			{
                LOG.WriteError(e);
                throw e;
			}
		}

		private void InitializeToolbar()
		{
            tbar.ButtonClick +=new ToolBarButtonClickEventHandler(tbar_ButtonClick);
            tbar.ImageList = ImageManager.Singleton.ImageList;
            tbar.AutoSize = true;

            ToolBarButton button;

            button = new ToolBarButton();
            button.ImageIndex = (int)Images.Help;
            button.ToolTipText = StringResource.Singleton.GetString("Cap_Help");
            button.Tag = ToolbarButtonAction.Help;
            tbar.Buttons.Add(button);
        }

		public void InitializeLogProperties(AlnoLix.Tools.Configuration.IRepositoryConfiguration configuration, string sName)
		{
			lblHeader.Text = sName;
			try
			{
				m_uscLogProperties = new uscLogProperties(configuration);
				m_uscLogProperties.Dock = System.Windows.Forms.DockStyle.Fill;
				tapFilterProperties.Controls.Add(m_uscLogProperties);
			}
			catch (Exception e)
			{
                LOG.WriteError(e);
                throw e;
			}
			if (configuration.Type == AlnoLix.Tools.Configuration.ConfigurationScope.User) m_LogType = uscFilterView.LogType.User;
			if (configuration.Type == AlnoLix.Tools.Configuration.ConfigurationScope.Machine) m_LogType = uscFilterView.LogType.Computer;
		}

		public void InitializeLogServiceProperties(string sName)
		{
			lblHeader.Text = sName;
			try
			{
				m_uscLogServiceProperties = new uscLogServiceProperties(this);
				m_uscLogServiceProperties.Dock = System.Windows.Forms.DockStyle.Fill;
				tapFilterProperties.Controls.Add(m_uscLogServiceProperties);
			}
			catch (Exception e)
			{
                LOG.WriteError(e);
                throw e;
			}
			
			m_LogType = uscFilterView.LogType.Service;
		}

        private void Localize()
        {
            tapFilterList.Text = StringResource.Singleton.GetString("Dialog_FilterView_FilterList");
            tapFilterProperties.Text = StringResource.Singleton.GetString("Dialog_FilterView_Properties");
        }
		#endregion

		#region public
		public ctlResultListView ResultListView 
		{
			get{return m_ResultListView;}
		}
		#endregion

		private void tbar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
            try
            {
                DWFormsUtilities.SetClientBusy();
                ToolbarButtonAction action = (ToolbarButtonAction)e.Button.Tag;
                switch (action)
                {
                    case ToolbarButtonAction.Help:
                        {
                            switch(m_LogType)
                            {
                                case LogType.User:
                                    HelpProvider.Singleton.ShowHelp(HelpTopics.Dump_Log_User); break;
                                case LogType.Computer:
                                    HelpProvider.Singleton.ShowHelp(HelpTopics.Dump_Log_User); break;
                                case LogType.Service:
                                    HelpProvider.Singleton.ShowHelp(HelpTopics.Dump_LogServices);break;
                                default:break;
                            }
                            break;
                        }
                    default: break;
                }
            }
            catch (Exception ex)
            {
                CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, ex.Message, null);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }		
		}

        private void uscFilterView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            switch (m_LogType)
            {
                case LogType.User:
                    HelpProvider.Singleton.ShowHelp(HelpTopics.Dump_Log_User); break;
                case LogType.Computer:
                    HelpProvider.Singleton.ShowHelp(HelpTopics.Dump_Log_User); break;
                case LogType.Service:
                    HelpProvider.Singleton.ShowHelp(HelpTopics.Dump_LogServices); break;
                default: break;
            }
        }

		#region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscFilterView));
            this.lblHeader = new System.Windows.Forms.Label();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tapFilterList = new System.Windows.Forms.TabPage();
            this.tapFilterProperties = new System.Windows.Forms.TabPage();
            this.pnlToolbar = new System.Windows.Forms.Panel();
            this.tbar = new System.Windows.Forms.ToolBar();
            this.tabMain.SuspendLayout();
            this.pnlToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblHeader.Name = "lblHeader";
            // 
            // tabMain
            // 
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.Controls.Add(this.tapFilterList);
            this.tabMain.Controls.Add(this.tapFilterProperties);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            // 
            // tapFilterList
            // 
            this.tapFilterList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.tapFilterList, "tapFilterList");
            this.tapFilterList.Name = "tapFilterList";
            this.tapFilterList.UseVisualStyleBackColor = true;
            // 
            // tapFilterProperties
            // 
            resources.ApplyResources(this.tapFilterProperties, "tapFilterProperties");
            this.tapFilterProperties.Name = "tapFilterProperties";
            this.tapFilterProperties.UseVisualStyleBackColor = true;
            // 
            // pnlToolbar
            // 
            resources.ApplyResources(this.pnlToolbar, "pnlToolbar");
            this.pnlToolbar.Controls.Add(this.tbar);
            this.pnlToolbar.Name = "pnlToolbar";
            // 
            // tbar
            // 
            resources.ApplyResources(this.tbar, "tbar");
            this.tbar.Divider = false;
            this.tbar.Name = "tbar";
            // 
            // uscFilterView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlToolbar);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.lblHeader);
            this.MinimumSize = new System.Drawing.Size(300, 0);
            this.Name = "uscFilterView";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.uscFilterView_HelpRequested);
            this.tabMain.ResumeLayout(false);
            this.pnlToolbar.ResumeLayout(false);
            this.pnlToolbar.PerformLayout();
            this.ResumeLayout(false);
        }		
		#endregion
	}
}
