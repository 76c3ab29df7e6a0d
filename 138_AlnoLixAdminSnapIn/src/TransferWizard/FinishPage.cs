/*
 * Final page of a transfer wizard, which carries out a copy, export or import of a replication
 * object when the wizard reads its IsValid property. Initialize stores the shared WizardResult,
 * hides the progress controls and sets the window caption and label texts from string resources,
 * chosen by transfer type and object type. IsValid shows the progress controls and dispatches to
 * ExecuteCopy, ExecuteExport or ExecuteImport. Each of those sets ParentForm.DialogResult and
 * closes the parent form. Progress events raised by ObjectReplication reach the progress bar
 * through OnTransferProgress and TransferProgressChanged. Initialize must run first, because every
 * other member reads m_Result and the page must already be hosted in a form.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.Replication;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using AlnoLix.Tree;
using DatabaseProviderType = AlnoLix.Tools.Configuration.DatabaseProviderType;





namespace AlnoLix.Admin.SnapIn.TransferWizard
{
	public class FinishPage : UserControl, IWizardPage
	{
		#region Variables

		/// <summary>
		/// Wizard state shared with the other pages; assigned only in Initialize and null before
		/// that call.
		/// </summary>
		private WizardResult				m_Result;
		private System.Windows.Forms.Label lblFinish;
		private System.Windows.Forms.Label lblCopyProgress;
		private System.Windows.Forms.ProgressBar pbarCopyProgress;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors

		public  FinishPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FinishPage));
			this.lblFinish = new System.Windows.Forms.Label();
			this.lblCopyProgress = new System.Windows.Forms.Label();
			this.pbarCopyProgress = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblFinish
			// 
			this.lblFinish.AccessibleDescription = resources.GetString("lblFinish.AccessibleDescription");
			this.lblFinish.AccessibleName = resources.GetString("lblFinish.AccessibleName");
			this.lblFinish.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFinish.Anchor")));
			this.lblFinish.AutoSize = ((bool)(resources.GetObject("lblFinish.AutoSize")));
			this.lblFinish.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFinish.Dock")));
			this.lblFinish.Enabled = ((bool)(resources.GetObject("lblFinish.Enabled")));
			this.lblFinish.Font = ((System.Drawing.Font)(resources.GetObject("lblFinish.Font")));
			this.lblFinish.Image = ((System.Drawing.Image)(resources.GetObject("lblFinish.Image")));
			this.lblFinish.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFinish.ImageAlign")));
			this.lblFinish.ImageIndex = ((int)(resources.GetObject("lblFinish.ImageIndex")));
			this.lblFinish.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFinish.ImeMode")));
			this.lblFinish.Location = ((System.Drawing.Point)(resources.GetObject("lblFinish.Location")));
			this.lblFinish.Name = "lblFinish";
			this.lblFinish.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFinish.RightToLeft")));
			this.lblFinish.Size = ((System.Drawing.Size)(resources.GetObject("lblFinish.Size")));
			this.lblFinish.TabIndex = ((int)(resources.GetObject("lblFinish.TabIndex")));
			this.lblFinish.Text = resources.GetString("lblFinish.Text");
			this.lblFinish.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFinish.TextAlign")));
			this.lblFinish.Visible = ((bool)(resources.GetObject("lblFinish.Visible")));
			// 
			// lblCopyProgress
			// 
			this.lblCopyProgress.AccessibleDescription = resources.GetString("lblCopyProgress.AccessibleDescription");
			this.lblCopyProgress.AccessibleName = resources.GetString("lblCopyProgress.AccessibleName");
			this.lblCopyProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCopyProgress.Anchor")));
			this.lblCopyProgress.AutoSize = ((bool)(resources.GetObject("lblCopyProgress.AutoSize")));
			this.lblCopyProgress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCopyProgress.Dock")));
			this.lblCopyProgress.Enabled = ((bool)(resources.GetObject("lblCopyProgress.Enabled")));
			this.lblCopyProgress.Font = ((System.Drawing.Font)(resources.GetObject("lblCopyProgress.Font")));
			this.lblCopyProgress.Image = ((System.Drawing.Image)(resources.GetObject("lblCopyProgress.Image")));
			this.lblCopyProgress.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCopyProgress.ImageAlign")));
			this.lblCopyProgress.ImageIndex = ((int)(resources.GetObject("lblCopyProgress.ImageIndex")));
			this.lblCopyProgress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCopyProgress.ImeMode")));
			this.lblCopyProgress.Location = ((System.Drawing.Point)(resources.GetObject("lblCopyProgress.Location")));
			this.lblCopyProgress.Name = "lblCopyProgress";
			this.lblCopyProgress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCopyProgress.RightToLeft")));
			this.lblCopyProgress.Size = ((System.Drawing.Size)(resources.GetObject("lblCopyProgress.Size")));
			this.lblCopyProgress.TabIndex = ((int)(resources.GetObject("lblCopyProgress.TabIndex")));
			this.lblCopyProgress.Text = resources.GetString("lblCopyProgress.Text");
			this.lblCopyProgress.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCopyProgress.TextAlign")));
			this.lblCopyProgress.Visible = ((bool)(resources.GetObject("lblCopyProgress.Visible")));
			// 
			// pbarCopyProgress
			// 
			this.pbarCopyProgress.AccessibleDescription = resources.GetString("pbarCopyProgress.AccessibleDescription");
			this.pbarCopyProgress.AccessibleName = resources.GetString("pbarCopyProgress.AccessibleName");
			this.pbarCopyProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pbarCopyProgress.Anchor")));
			this.pbarCopyProgress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbarCopyProgress.BackgroundImage")));
			this.pbarCopyProgress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pbarCopyProgress.Dock")));
			this.pbarCopyProgress.Enabled = ((bool)(resources.GetObject("pbarCopyProgress.Enabled")));
			this.pbarCopyProgress.Font = ((System.Drawing.Font)(resources.GetObject("pbarCopyProgress.Font")));
			this.pbarCopyProgress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pbarCopyProgress.ImeMode")));
			this.pbarCopyProgress.Location = ((System.Drawing.Point)(resources.GetObject("pbarCopyProgress.Location")));
			this.pbarCopyProgress.Name = "pbarCopyProgress";
			this.pbarCopyProgress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pbarCopyProgress.RightToLeft")));
			this.pbarCopyProgress.Size = ((System.Drawing.Size)(resources.GetObject("pbarCopyProgress.Size")));
			this.pbarCopyProgress.TabIndex = ((int)(resources.GetObject("pbarCopyProgress.TabIndex")));
			this.pbarCopyProgress.Text = resources.GetString("pbarCopyProgress.Text");
			this.pbarCopyProgress.Visible = ((bool)(resources.GetObject("pbarCopyProgress.Visible")));
			// 
			// FinishPage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lblCopyProgress);
			this.Controls.Add(this.pbarCopyProgress);
			this.Controls.Add(this.lblFinish);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "FinishPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		#region IWizardPage Members

		/// <summary>
		/// Reading this property runs the whole transfer synchronously as a side effect. It returns
		/// true whether the transfer succeeded, failed or was cancelled, so callers learn the
		/// outcome from ParentForm.DialogResult (OK or Abort). A TransferType outside the three
		/// handled cases runs nothing and still returns true.
		/// </summary>
		bool IWizardPage.IsValid
		{
			get
			{
				lblCopyProgress.Visible = true;
				pbarCopyProgress.Visible = true;

				switch (m_Result.TransferType)
				{
					#region TransferType.Copy
					case TransferType.Copy:
						ExecuteCopy();
						break;
					#endregion
					#region TransferType.Export
					case TransferType.Export:
						ExecuteExport();
						break;
					#endregion
					#region TransferType.Import
					case TransferType.Import:
						ExecuteImport();
						break;
					#endregion
				}

				return true;
			}
		}

		/// <summary>
		/// Copy and Import of Project or AleaPerm go back to ChangeName. Copy of COS or SSO goes
		/// back to Destination. Import of COS or SSO and every Export go back to SelectFile. Any
		/// other combination falls through to Finish.
		/// </summary>
		WizardPage IWizardPage.PreviousPage
		{
			get
			{
				switch (m_Result.TransferType)
				{
					#region TransferType.Copy
					case TransferType.Copy:
						switch (m_Result.TransferObjectType)
						{
							case TransferObjectType.Project:
							case TransferObjectType.AleaPerm:
								return WizardPage.ChangeName;
							case TransferObjectType.COS:
							case TransferObjectType.SSO:
								return WizardPage.Destination;
						}
						break;
					#endregion
					#region TransferType.Export
					case TransferType.Export:
						return WizardPage.SelectFile;
					#endregion
					#region TransferType.Import
					case TransferType.Import:
						switch (m_Result.TransferObjectType)
						{
							case TransferObjectType.Project:
							case TransferObjectType.AleaPerm:
								return WizardPage.ChangeName;
							case TransferObjectType.COS:
							case TransferObjectType.SSO:
								return WizardPage.SelectFile;
						}
						break;
					#endregion
				}

				return WizardPage.Finish;
			}
		}

		/// <summary>
		/// This page always ends the wizard, so the next page is itself.
		/// </summary>
		WizardPage IWizardPage.NextPage
		{
			get
			{
				return WizardPage.Finish;
			}
		}

		bool IWizardPage.IsLastPage
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Keeps the given result object and fills in texts. For Copy, the caption depends on the
		/// object type and the label text is fixed. For Export and Import it is the other way
		/// round. ParentForm is dereferenced, so the page must already sit on a form.
		/// </summary>
		void IWizardPage.Initialize(WizardResult wizardResult)
		{
			m_Result = wizardResult;

			// Hidden here and shown only when IsValid starts the transfer.
			lblCopyProgress.Visible = false;
			pbarCopyProgress.Visible = false;

			switch (m_Result.TransferType)
			{
				#region Copy
				case TransferType.Copy:
					switch (m_Result.TransferObjectType)
					{
						case TransferObjectType.Project:
							ParentForm.Text = StringResource.Singleton.GetString("Cap_Copy_SingleProject_Data");
							break;
						case TransferObjectType.COS:
							ParentForm.Text = StringResource.Singleton.GetString("Cap_Copy_COS_Data");
							break;
						case TransferObjectType.SSO :
							ParentForm.Text = StringResource.Singleton.GetString("Cap_Copy_UserManagement_Data");
							break;
						case TransferObjectType.AleaPerm :
							ParentForm.Text = StringResource.Singleton.GetString("Cap_Copy_AleaPerm_Data");
							break;
					}

					lblFinish.Text = StringResource.Singleton.GetString("Cap_Replication_ClickFinish");
					lblCopyProgress.Text = StringResource.Singleton.GetString("Cap_Copying");
				break;
				#endregion
				#region Export
				case TransferType.Export:
					switch (m_Result.TransferObjectType)
					{
						case TransferObjectType.Project:
							lblFinish.Text = StringResource.Singleton.GetString("Cap_Replication_ClickFinish_ExportProject");
							break;
						case TransferObjectType.COS:
							lblFinish.Text = StringResource.Singleton.GetString("Cap_Replication_ClickFinishExport");
							break;
						case TransferObjectType.SSO :
							lblFinish.Text = StringResource.Singleton.GetString("Cap_Replication_ClickFinish_ExportSSO");
							break;
						case TransferObjectType.AleaPerm :
							lblFinish.Text = StringResource.Singleton.GetString("Cap_Replication_ClickFinish_ExportAleaPerm");
							break;
					}

					ParentForm.Text = StringResource.Singleton.GetString("Cap_Exporting_Data");
					lblCopyProgress.Text = StringResource.Singleton.GetString("Cap_Exporting");
				break;
				#endregion
				#region Import
				case TransferType.Import:
					switch (m_Result.TransferObjectType)
					{
						case TransferObjectType.Project:
							lblFinish.Text = StringResource.Singleton.GetString("Cap_Replication_ClickFinish_ImportProject");
							break;
						case TransferObjectType.COS:
							lblFinish.Text = StringResource.Singleton.GetString("Cap_Replication_ClickFinishImport");
							break;
						case TransferObjectType.SSO :
							lblFinish.Text = StringResource.Singleton.GetString("Cap_Replication_ClickFinish_ImportSSO");
							break;
						case TransferObjectType.AleaPerm :
							lblFinish.Text = StringResource.Singleton.GetString("Cap_Replication_ClickFinish_ImportAleaPerm");
							break;
					}

					ParentForm.Text = StringResource.Singleton.GetString("Cap_Importing_Data");
					lblCopyProgress.Text = StringResource.Singleton.GetString("Cap_Importing");
					break;
				#endregion
			}
		}

		#endregion

		#region Events

		private void pnlPage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// Returns the same object that Initialize received, including any changes the transfer
		/// made to it.
		/// </summary>
		WizardResult IWizardPage.Result
		{
			get	{ return m_Result; }
		}

		/// <summary>
		/// Adapter from the replication event to the progress bar, forwarding the current step and
		/// the step count.
		/// </summary>
		private void OnTransferProgress(object sender,
			TransferProgressEventArgs e)
		{
			TransferProgressChanged(e.Current,e.Max, e.ProgressType);
		}

		/// <summary>
		/// Maximum is assigned only when it changes, and before Value, so Value is checked against
		/// the new range. For example, Current 5 and Max 10 set Maximum to 10 and then Value to 5.
		/// ProgressBar throws ArgumentOutOfRangeException if the value lies outside
		/// Minimum..Maximum.
		/// </summary>
		private void TransferProgressChanged(int index,int maxIndex, ProgressArea progressArea)
		{
			if (pbarCopyProgress.Maximum != maxIndex)
				pbarCopyProgress.Maximum = maxIndex;

			pbarCopyProgress.Value = index;
		}

		#endregion

		#region Functions

		/// <summary>
		/// Copies an object between the two repositories through a temporary file. The object is
		/// exported to the file and committed in one transaction, then the file is imported in a
		/// second transaction. The user's ID and name choices from the wizard apply only to the
		/// import step.
		/// </summary>
		private void ExecuteCopy()
		{
			using (ObjectReplication repInst = new ObjectReplication())
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					
					// When a new ID was requested, the user must confirm a warning first. Cancel
					// aborts before any connection is set, and the finally block still runs.
					if (m_Result.NewID)
					{
						if (CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName,
							StringResource.Singleton.GetString("Msg_TransferObject_ObjID_Replaced"), CommonBoxButtons.OkCancel, null)==CommonBoxResult.Cancel)
						{
							Cursor.Current = Cursors.Default;
							ParentForm.DialogResult = DialogResult.Abort;
							ParentForm.Close();
							return;
						}
					}

					// The target connection comes from the repository node chosen in the wizard.
					// The source connection comes from the wizard's source connection.
					RepositoryNode tgtRepo = m_Result.TargetRepoNode;

					// GetTempFileName creates an empty file on disk and returns its path. The
					// export writes into it, and it is deleted once the import has committed.
					string strTempFile = System.IO.Path.GetTempFileName();
					string strTargetCon = tgtRepo.RepositoryConnectionManager.ConnectionString;
					DatabaseProviderType tgtDbProvider = tgtRepo.RepositoryConnectionManager.DatabaseProviderType;
					repInst.SetTargetConnection(strTargetCon, tgtDbProvider);

					repInst.SetSourceConnection(m_Result.SourceRepoConnection.ConnectionString,
						m_Result.SourceRepoConnection.DatabaseProviderType );

					// Subscribed before either transaction begins, so the bar follows both export
					// and import.
					repInst.OnTransferProgress +=new ReplicationBase.TransferProgress(OnTransferProgress);

					repInst.BeginTransaction();

					repInst.Export(m_Result.ObjectType, m_Result.ObjectID, strTempFile);

					repInst.CommitTransaction();

					repInst.BeginTransaction();

					// An AleaPerm object is imported beneath the project selected in the wizard,
					// passed as parent ID and type. Other object types pass Guid.Empty and null,
					// meaning no parent.
					if (m_Result.TransferObjectType == TransferObjectType.AleaPerm)
					{
						repInst.Import(m_Result.SelectedProject.ID, m_Result.SelectedProject.ObjectType(), m_Result.ObjectType, strTempFile ,
							m_Result.NewID,	m_Result.NewName);
					}
					else
					{
						repInst.Import(Guid.Empty, null, m_Result.ObjectType, strTempFile ,
							m_Result.NewID,	m_Result.NewName);
					}

					repInst.CommitTransaction();

					tgtRepo.ConnectDisconnect();
					tgtRepo.ConnectDisconnect();

					System.IO.File.Delete(strTempFile);

					// Set before the information box, so the dialog result is already OK while the
					// message shows.
					ParentForm.DialogResult = DialogResult.OK;

					CommonBox.ShowInfo(SnapinEnvironment.Singleton.ProductName,
						StringResource.Singleton.GetStringWithReplace("Msg_CopyFinishedSuccessfully"), ParentForm.Icon);						
				}
				catch(ObjectAlreadyExistImportException)
				{
					// The target already holds the object. The existing project's name is looked
					// up in the target tree by the ID the replication reports. COS and SSO objects
					// get no message here, only the Abort result.
					ParentForm.DialogResult = DialogResult.Abort;

					if (m_Result.TransferObjectType==TransferObjectType.Project)
						CommonBox.ShowWarning( StringResource.Singleton.GetString("Cap_ProjectExists"),
							string.Format( StringResource.Singleton.GetString("Msg_ProjectExists"),
							m_Result.TargetRepoNode.RepositoryConnectionManager.TreeRoot.Projects[repInst.ObjectID].Name), ParentForm.Icon);
					else if (m_Result.TransferObjectType==TransferObjectType.AleaPerm)
						CommonBox.ShowWarning( StringResource.Singleton.GetString("Cap_APMExists"),
							string.Format( StringResource.Singleton.GetString("Msg_APMExists"),
							m_Result.TargetRepoNode.RepositoryConnectionManager.TreeRoot.Projects[repInst.ObjectID].Name), ParentForm.Icon);
				}
				catch(Exception exception)
				{
					// DWCoreException is shown but not logged; every other exception is both
					// logged and shown.
					if (!(exception is DWCoreException))
						LOG.WriteError(exception);

					CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, exception.Message ,exception,
						null);
					ParentForm.DialogResult = DialogResult.Abort;
					// Rollback has its own try block, so a failing rollback is only logged and
					// cannot escape the handler.
					try
					{
						repInst.RollbackTransaction();
					}
					catch (Exception rollbackEx)
					{
						if (!(rollbackEx is DWCoreException))
							LOG.WriteError(rollbackEx);
					}
				}
				finally
				{
					// Runs on every path (success, failure or cancel), so the wizard form always
					// closes after the transfer attempt.
					Cursor.Current = Cursors.Default;
					ParentForm.Close();
				}
			}
		}

		
		/// <summary>
		/// Writes one object from the source repository to the file chosen in the wizard, inside a
		/// single transaction. No import step and no ID confirmation are involved.
		/// </summary>
		private void ExecuteExport()
		{
			using (ObjectReplication repInst = new ObjectReplication())
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					repInst.SetSourceConnection(m_Result.SourceRepoConnection.ConnectionString, m_Result.SourceRepoConnection.DatabaseProviderType );
					repInst.OnTransferProgress +=new ReplicationBase.TransferProgress(OnTransferProgress);
					repInst.BeginTransaction();
					// Describes the exported object by its ID, type and name, with the flag and
					// string arguments passed as written.
					ObjectReplicationInformation objectInfo = new ObjectReplicationInformation(false, m_Result.ObjectID, m_Result.ObjectType, m_Result.ObjectName, "100");
					repInst.Export(objectInfo, m_Result.Filename);

					repInst.CommitTransaction();

					ParentForm.DialogResult = DialogResult.OK;

					CommonBox.ShowInfo(SnapinEnvironment.Singleton.ProductName, 
						StringResource.Singleton.GetStringWithReplace("Msg_ExportFinishedSuccessfully"), ParentForm.Icon);						
				}
				catch(Exception exception)
				{
					if (!(exception is DWCoreException))
						LOG.WriteError(exception);

					CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, exception.Message ,exception,
						null);
					ParentForm.DialogResult = DialogResult.Abort;
					try
					{
						repInst.RollbackTransaction();
					}
					catch (Exception rollbackEx)
					{
						if (!(rollbackEx is DWCoreException))
							LOG.WriteError(rollbackEx);
					}
				}
				finally
				{
					Cursor.Current = Cursors.Default;
					ParentForm.Close();
				}
			}
		}

		/// <summary>
		/// Reads the file chosen in the wizard into a repository in one transaction. The wizard's
		/// source connection is used as the import target, so the repository picked in the wizard
		/// receives the data.
		/// </summary>
		private void ExecuteImport()
		{
			using (ObjectReplication repInst = new ObjectReplication())
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;

					// Same confirmation as in ExecuteCopy: Cancel closes the form with Abort
					// before any connection is set.
					if (m_Result.NewID)
					{
						if (CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName,
							StringResource.Singleton.GetString("Msg_TransferObject_ObjID_Replaced"), CommonBoxButtons.OkCancel, null)==CommonBoxResult.Cancel)
						{
							Cursor.Current = Cursors.Default;
							ParentForm.DialogResult = DialogResult.Abort;
							ParentForm.Close();
							return;
						}
					}

					repInst.SetTargetConnection(m_Result.SourceRepoConnection.ConnectionString, m_Result.SourceRepoConnection.DatabaseProviderType );
					repInst.OnTransferProgress +=new ReplicationBase.TransferProgress(OnTransferProgress);

					repInst.BeginTransaction();

					Guid parentGuid;
					string parentType;
				
					// Unlike the copy path, the parent of an AleaPerm import comes from
					// ParentObjectID and ParentObjectType in the wizard result, not from the
					// selected project.
					if (m_Result.TransferObjectType==TransferObjectType.AleaPerm)
					{
						parentGuid = m_Result.ParentObjectID;
						parentType = m_Result.ParentObjectType;
						repInst.Import(parentGuid, parentType, m_Result.ObjectType, m_Result.Filename ,
							m_Result.NewID,	m_Result.NewName);
					}
					else
						repInst.Import(Guid.Empty, null, m_Result.ObjectType, m_Result.Filename ,
							m_Result.NewID,	m_Result.NewName);

					repInst.CommitTransaction();

					ParentForm.DialogResult = DialogResult.OK;

					CommonBox.ShowInfo(SnapinEnvironment.Singleton.ProductName, 
						StringResource.Singleton.GetStringWithReplace("Msg_ImportFinishedSuccessfully"), ParentForm.Icon);						
				}
				catch(ObjectAlreadyExistImportException)
				{
					// The name in the message is the new name entered in the wizard, not one read
					// back from the repository.
					ParentForm.DialogResult = DialogResult.Abort;

					if (m_Result.TransferObjectType==TransferObjectType.Project)
						CommonBox.ShowWarning( StringResource.Singleton.GetString("Cap_ProjectExists"),
							string.Format( StringResource.Singleton.GetString("Msg_ProjectExists"), m_Result.NewName), ParentForm.Icon);
					else if (m_Result.TransferObjectType==TransferObjectType.AleaPerm)
						CommonBox.ShowWarning( StringResource.Singleton.GetString("Cap_APMExists"),
							string.Format( StringResource.Singleton.GetString("Msg_APMExists"), m_Result.NewName), ParentForm.Icon);
				}
				catch(Exception exception)
				{
					if (!(exception is DWCoreException))
						LOG.WriteError(exception);

					CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, exception.Message ,exception,
						null);
					ParentForm.DialogResult = DialogResult.Abort;
					try
					{
						repInst.RollbackTransaction();
					}
					catch (Exception rollbackEx)
					{
						if (!(rollbackEx is DWCoreException))
							LOG.WriteError(rollbackEx);
					}
				}
				finally
				{
					// Resets the cursor and closes the form after success, failure or the
					// already-exists case.
					Cursor.Current = Cursors.Default;
					ParentForm.Close();
				}
			}
		}
		#endregion

	}
}
