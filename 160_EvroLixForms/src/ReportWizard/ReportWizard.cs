/*
 * Sets up and closes a report wizard form, either for editing an existing report or for creating a
 * new one. The constructor fills a WizardPagesData from the ReportWizardInfo, then Init checks the
 * session and engine, adds the pages in order and hooks FormClosing. Every page gets the same
 * WizardPagesData, and the closing handler reads it to roll changes back on cancel or commit them
 * otherwise. The report is left in Tag when the form closes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using QuateTo.Tools;
using QuateTo.Controls;
using QuateTo.Controls.Forms;
using EvroLix.Application;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using WizardForm = EltaNor.Forms.WizardForm;
using EltaNor.ObjectModel.bridaLor;
using IReport = EltaNor.ObjectModel.bridaLor.IReport;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.ObjectModel;
using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;

namespace EvroLix.Forms.ReportWizard
{
    /// <summary>
    /// Report wizard.
    /// </summary>
    public class ReportWizard : WizardForm
    {
        private OVSession _session;
        private EngineContextID _engine;
        private WizardPagesData pageData;
        private IApplicationConnection _connection;

        #region Constructor, Initialization
        public ReportWizard(ReportWizardInfo info, bool editExisting)
        {
            pageData = new WizardPagesData();

            if (editExisting)
            {
                InitEditExisting(info);
            }
            else
            {
                InitCreateNew(info);
            }
        }

        private void InitEditExisting(ReportWizardInfo info)
        {
            if (info.Report == null)
            {
                throw new ArgumentNullException("Invalid current report.");
            }
            // Edit mode passes false to Init, so no template selection page is added.
            pageData.EditExisting = true;
            pageData.Report = info.Report;
            pageData.IsReportView = info.IsReportView;
            Init(info.Session, info.Engine, false);
        }

        private void InitCreateNew(ReportWizardInfo info)
        {
            // In preselection mode the folder and template may be null and no report is created
            // here; Init adds the template page instead.
            if (!info.PreselectionPurpose)
            {
                if (info.Folder == null)
                {
                    throw new ArgumentNullException("Parent folder is required.");
                }
                if (info.Template == null)
                {
                    throw new ArgumentNullException("Template is required.");
                }
            }
            pageData.Folder = info.Folder;
            pageData.Template = info.Template;
            pageData.EditExisting = false;
            pageData.IsReportView = info.IsReportView;

            if (!info.PreselectionPurpose)
            {
                // Creates the new report in the target folder right away, so it exists before any
                // page is shown.
                pageData.Report = info.Folder.Reports.Add(info.ReportName, info.Template);
            }
            Init(info.Session, info.Engine, info.PreselectionPurpose);
        }

        private void Init(OVSession session, EngineContextID engine, bool selectTemplate)
        {
            if (session == null)
            {
                throw new ArgumentNullException("Invalid OVSession.");
            }

            if (engine == null)
            {
                throw new ArgumentNullException("Invalid Engine.");
            }

            this._session = session;
            this._engine = engine;

            this.ApplicationContext = session.Application.Context;
            this._connection = session.Connection.Connection;

            // For a report view opened for editing, the engine's current variable values are saved
            // before the pages can change them.
            if (pageData.IsReportView && pageData.EditExisting)
            {
                 _connection.ReportCatalog.RealReporting.Engines.SaveReportVariablesValues(_engine, pageData.Report.ReportDefinitionContext.EngineID);
            }

            // The template selection page comes first, then the settings page; both appear only
            // when editing a non-view report or when a template must be selected.
            if ((pageData.EditExisting && !pageData.IsReportView) || selectTemplate)
            {
                if (selectTemplate)
                {
                    AddPage(new SelectReportTemplatePage(ref pageData, _connection));
                }
                AddPage(new ReportSettingsPage(ref pageData, _connection, _connection));
            }

            // The parameter page is always added last; its flag is true when editing a non-view
            // report and otherwise follows selectTemplate.
            AddPage(new ParameterSettingsPage(ref pageData, _connection, pageData.EditExisting && !pageData.IsReportView ? true : selectTemplate));

            this.ShowInTaskbar = false;
            this.Text = Forms.Resources.Strings.ReportWizard_Caption;
            this.CaptionImage = ImageManager.Singleton.GetImage(Images.obj09079, 1);
            // Caption image, caption and logo are shown only outside report view.
            this.ShowCaptionImage = this.ShowCaption = this.ShowLogo = !pageData.IsReportView;
            this.CancelWithEscape = true;

            this.FormClosing += new FormClosingEventHandler(ReportWizard_FormClosing);
        }

        /// <summary>
        /// Takes parameters from the report or template; if the report is null or neither type,
        /// only the folder cleanup and the Tag step run.
        /// </summary>
        void ReportWizard_FormClosing(object s, FormClosingEventArgs args)
        {
            IReportParameters rParams = null;

            if (pageData.Report != null)
            {
                if (pageData.Report is IReport)
                {
                    rParams = ((IReport)pageData.Report).ReportParameters;
                }

                if (pageData.Report is IReportTemplate)
                {
                    rParams = ((IReportTemplate)pageData.Report).ReportParameters;
                }
            }

            if (rParams != null)
            {
                if (this.DialogResult == DialogResult.Cancel)
                {
                    if (!pageData.IsReportView)
                    {
                        // Editing restores name, description and style from the cached old values;
                        // a new report has its checkout undone only when it is checked out by the
                        // current user.
                        if (pageData.EditExisting)
                        {
                            pageData.Report.Description = pageData.OldDescription;
                            pageData.Report.LocalizedName = pageData.OldReportName;

                            if (pageData.Report is IReport)
                            {
                                ((IReport)pageData.Report).Style = pageData.OldReportStyle;
                            }

                            if (pageData.Report is IReportTemplate)
                            {
                                ((IReportTemplate)pageData.Report).Style = pageData.OldReportStyle;
                            }
                        }
                        else
                        {
                            if ((pageData.Report).CheckStatus == AlnoLix.ObjectModel.CheckStatus.CheckedOutByMe)
                            {
                                pageData.Report.UndoCheckOut();
                            }
                        }
                    }
                }
                else
                {
                    // For an edited report view, walks the parameter tree breadth-first from the
                    // root, skips the root itself, and copies each parameter's report variable
                    // value into the engine variable with the same unique name.
                    if (pageData.EditExisting && pageData.IsReportView)
                    {
                        IReportVariables engineVariables = _connection.ReportCatalog.RealReporting.Engines[_engine].ReportVariables;

                        IReportParameter currentParameter = null;

                        Queue<IReportParameter> queue = new Queue<IReportParameter>();
                        queue.Enqueue(rParams.RootParameter);

                        while (queue.Count > 0)
                        {
                            currentParameter = queue.Dequeue();
                            for (int i = 0; i < currentParameter.ChildCount; i++)
                            {
                                queue.Enqueue(currentParameter[i]);
                            }
                            if (currentParameter != rParams.RootParameter &&
                                currentParameter.Variable != null && currentParameter.Variable.InnerObject != null)
                            {
                                IReportVariable rv = currentParameter.Variable.InnerObject as IReportVariable;
                                if (rv != null)
                                {
                                    engineVariables[rv.UniqueName].Value = rv.Value;
                                }
                            }
                        }
                        if (!pageData.IsReportView && pageData.Report != null)
                        {
                            pageData.Report.Update();
                        }
                    }
                    else
                    {
                        (pageData.Report).Settings.EditParameterValues = true;
                        // Other accepted cases mark the report to edit parameter values and then
                        // save it with Update.
                        pageData.Report.Update();
                    }
                }
            }

            // Runs on every cancel, even without parameters, undoing checkouts of folders recorded
            // through AddToNewFolders.
            if (this.DialogResult == DialogResult.Cancel)
            {
                pageData.UndoCheckoutToNewFolders();
            }

            // Hands back the report, which may be null, through Tag.
            this.Tag = pageData.Report;
        }

        #endregion

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportWizard));
            this.SuspendLayout();
            // 
            // ReportWizard
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ReportWizard";
            this.ResumeLayout(false);

        }
    }
}
