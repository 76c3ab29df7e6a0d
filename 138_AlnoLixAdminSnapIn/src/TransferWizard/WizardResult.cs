using System;
using AlnoLix.Tree;
using Ironring.Management.MMC;

namespace AlnoLix.Admin.SnapIn.TransferWizard
{
    /// <summary>
    /// Mutable holder for the transfer wizard's choices, filled in while the wizard runs. Until a
    /// value is set, strings are empty, Guids are Guid.Empty and flags are false. The connection,
    /// the nodes and the project stay null until assigned.
    /// </summary>
    internal class WizardResult
    {
        private TransferType m_TransferType;                // How to copy/move/export/import
        private TransferObjectType m_TransferObjectType;    // the Objecttype of the objects to copy
        private RepositoryConnection m_SourceRepoConn;      // the source repository connection
        private BaseNode m_baseNode;                        // the Parent in ScopePane

        private Project m_selectedProject;                  // The Selected Project
        private RepositoryNode m_TargetRepoNode;            // The selcted target repository

        private String m_ObjType = String.Empty;            // The Objecttype to be Copied/Moved/ExportedImported
        private Guid m_ObjID = Guid.Empty;                  // The object ID which is to be copied/moved/Exported/Imported
        /// <summary>
        /// Together with ParentObjectType this identifies the object to refresh after the transfer;
        /// Guid.Empty means none has been set.
        /// </summary>
        private Guid m_ParentObjectID = Guid.Empty;         // The Object that has to be refreshed
        private String m_ObjName = String.Empty;            // The name of the object to Copy
        private String m_ParentObjectType = String.Empty;   // The Objecttype of the object which has to be refreshed
        private String m_NewName = String.Empty;            // The new name, if the objects has other than source name
        /// <summary>
        /// Empty unless the user picked an import or export.
        /// </summary>
        private String m_Filename = String.Empty;           // The filename of the xml, when Im/Export is selected
        private bool m_ChangeName = false;
        private bool m_AfterChangeNamePage = false;
        private bool m_NewID = false;

        /// <summary>
        /// No setup here, so every field keeps the defaults given at its declaration.
        /// </summary>
        public WizardResult()
        {
            
        }
        public String ParentObjectType
        {
            get { return m_ParentObjectType;}
            set { m_ParentObjectType = value;}
        }
        public Guid ParentObjectID
        {
            get { return m_ParentObjectID;}
            set { m_ParentObjectID = value;}
        }
        public String Filename
        {
            get { return m_Filename; }
            set { m_Filename = value; }
        }
        public TransferObjectType TransferObjectType
        {
            get { return m_TransferObjectType; }
            set { m_TransferObjectType = value; }
        }
        public TransferType TransferType
        {
            get { return m_TransferType; }
            set { m_TransferType = value; }
        }
        public RepositoryNode TargetRepoNode
        {
            get { return m_TargetRepoNode; }
            set { m_TargetRepoNode = value; }
        }
        public String NewName
        {
            get { return m_NewName; }
            set { m_NewName = value; }
        }

        public bool AfterChangeNamePage
        {
            get { return m_AfterChangeNamePage; }
            set { m_AfterChangeNamePage = value; }
        }
        public bool ChangeName
        {
            get { return m_ChangeName; }
            set { m_ChangeName = value; }
        }
        public Project SelectedProject
        {
            get { return m_selectedProject; }
            set { m_selectedProject = value; }
        }
        public String ObjectType
        {
            get { return m_ObjType; }
            set { m_ObjType = value; }
        }
        public Guid ObjectID
        {
            get { return m_ObjID; }
            set { m_ObjID = value; }
        }
        public bool NewID
        {
            get { return m_NewID; }
            set { m_NewID = value; }
        }
        public String ObjectName
        {
            get { return m_ObjName; }
            set { m_ObjName = value; }
        }
        public RepositoryConnection SourceRepoConnection
        {
            get { return m_SourceRepoConn; }
            set { m_SourceRepoConn = value; }
        }
        public BaseNode BaseNode
        {
            get { return m_baseNode; }
            set { m_baseNode = value; }
        }
    }
}
