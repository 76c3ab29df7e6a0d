/*
 * Holds the state of a report wizard run. The session, engine context and report-view flag are
 * fixed at construction. The folder, report, template, name and preselection flag can be set
 * later.
 */
using System;
using EvroLix.Application;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EvroLix.Forms.ReportWizard
{
    public class ReportWizardInfo
    {
        #region Fields

        OVSession _session;
        EngineContextID _engine;
        bool _reportView;
        IFolder _folder;

        #endregion

        #region Constructors
        public ReportWizardInfo(OVSession session, EngineContextID engine, bool isReportView)
        {
            // Session and engine must be given; a null for either throws ArgumentNullException
            // before any field is set.
            if (session == null)
            {
                throw new ArgumentNullException("Invalid session.");
            }
            if (engine == null)
            {
                throw new ArgumentNullException("Invalid engine context.");
            }
            _session = session;
            _engine = engine;
            _reportView = isReportView;
        }

        #endregion

        #region Public Properties

        public OVSession Session
        {
            get { return _session; }
        }

        public EngineContextID Engine
        {
            get { return _engine; }
        }

        public bool IsReportView
        {
            get { return _reportView; }
        }

        public IFolder Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        #endregion

        #region Public Fields

        /// <summary>
        /// Public fields with no checks; Report and Template, like Folder and ReportName, stay null
        /// until assigned.
        /// </summary>
        public IReport Report;
        public IReportTemplate Template;

        #endregion

        #region Internal use only

        public bool PreselectionPurpose;
        public string ReportName;

        #endregion
    }
}
