/*
 * Shows, for one repository object, the permissions that a chosen user or group holds on it. The
 * combo list gets one users node and one groups node per SSO provider. The form is the list's
 * event callback: it fills a branch's children when the branch first opens and redraws the
 * overview when a selection is made. On opening, the entity from the security context is
 * preselected, otherwise the current user.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using EltaNor.Controls;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;
using EltaNor.SecurityObjectModel;
using QuaneRaControls;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.Controls;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

#endregion

namespace EltaNor.Forms
{
	/// <summary>
	/// Of the IEventCallbackCombo members, only selection and branch opening do any work; the
	/// others are empty or return fixed defaults.
	/// </summary>
	internal class PermissionOverviewForm : System.Windows.Forms.Form,IEventCallbackCombo
	{
		#region Fields
		private System.Windows.Forms.Button btnClose;
		private QuaneRaControls.ListViewCombo listViewContext;
		private System.Windows.Forms.Label label1;
		private QuaneRaControls.ListDocBase listDocContext;
		private AlnoLix.Controls.ctlOverview permissionOverview;
		private System.Windows.Forms.Label label4;

		private IApplicationConnection appConnection;
		private INamedRepositoryObject repositoryObject;
		private IObjectPermissions permissions;
		private SsoImageManager _imageManager=null;
		#endregion

		#region Methods

		#region InitializeComponent

		private void InitializeComponent()
		{
			ComponentResourceManager resources=new ComponentResourceManager(typeof(PermissionOverviewForm));
			this.btnClose=new System.Windows.Forms.Button();
			this.listViewContext=new QuaneRaControls.ListViewCombo();
			this.label1=new System.Windows.Forms.Label();
			this.listDocContext=new QuaneRaControls.ListDocBase();
			this.permissionOverview=new AlnoLix.Controls.ctlOverview();
			this.label4=new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose,"btnClose");
			this.btnClose.DialogResult=System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Name="btnClose";
			// 
			// listViewContext
			// 
			this.listViewContext.Caption=false;
			this.listViewContext.DropDownSize=new System.Drawing.Size(270,0);
			resources.ApplyResources(this.listViewContext,"listViewContext");
			this.listViewContext.Name="listViewContext";
			this.listViewContext.ShowNodeIconEdit=false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1,"label1");
			this.label1.Name="label1";
			// 
			// listDocContext
			// 
			this.listDocContext.DataBufferSize=-1;
			this.listDocContext.ShowChildrensOfInvisibleNode=false;
			this.listDocContext.SortingComparer=null;
			this.listDocContext.SortingMode=QuaneRaControls.SortMode.Common;
			this.listDocContext.SortingOrder=QuaneRaControls.SortOrder.Ascending;
			// 
			// permissionOverview
			// 
			resources.ApplyResources(this.permissionOverview,"permissionOverview");
			this.permissionOverview.AuthObjectIDs=null;
			this.permissionOverview.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
			this.permissionOverview.MaxHeight=0;
			this.permissionOverview.MaxWidth=0;
			this.permissionOverview.Name="permissionOverview";
			this.permissionOverview.TableHeader="";
			this.permissionOverview.TableHeaderFont=new System.Drawing.Font("Tahoma",8F,System.Drawing.FontStyle.Bold);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4,"label4");
			this.label4.BorderStyle=System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Name="label4";
			// 
			// PermissionOverviewForm
			// 
			this.AcceptButton=this.btnClose;
			resources.ApplyResources(this,"$this");
			this.CancelButton=this.btnClose;
			this.Controls.Add(this.permissionOverview);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.listViewContext);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnClose);
			this.MaximizeBox=false;
			this.MinimizeBox=false;
			this.Name="PermissionOverviewForm";
			this.ShowIcon=false;
			this.ShowInTaskbar=false;
			this.ResumeLayout(false);
		}
		#endregion

		public PermissionOverviewForm(IApplicationConnection applicationConnection,INamedRepositoryObject repoObject,IObjectPermissions objectPermissions,SecurityContext context)
		{
			appConnection=applicationConnection;
			repositoryObject=repoObject;
			permissions=objectPermissions;
			// The image manager has to exist before Initialize, which gives its image list to the
			// combo and passes it along when group nodes are filled.
			_imageManager=SsoImageManager.Create(applicationConnection.Connection.Service<Root>());
			this.Initialize(context);
		}

		#region IEventCallbackCombo Members

		public bool SelectionChanging(ITreeNode newNode)
		{
			// Compares the exact runtime type, so a subclass of AuthorizationNode gets true; a
			// null UserData throws here.
			if (newNode.UserData.GetType()==typeof(AuthorizationNode))
			{
				return false;
			}
			else
				return true;
		}

		public void SelectionChanged(ITreeNode newNode)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Nodes whose data is not an ISecurityEntity leave the overview unchanged.
				ISecurityEntity securityEntity=newNode.UserData as ISecurityEntity;
				if(securityEntity!=null)
				{
					AuthorizationObject authorizationObject=securityEntity.Service<AuthorizationObject>();
					// The repository object is viewed through the service that matches the
					// permission type; None, Root and any type not listed leave the overview as it
					// was.
					switch (permissions.Type)
					{
						case SecurityObject.None:
							break;
						case SecurityObject.Root:
							break;
						case SecurityObject.Project:
							permissionOverview.Display(repositoryObject.Service<Project>(),authorizationObject);
							break;
						case SecurityObject.Reporting:
							permissionOverview.Display(repositoryObject.Service<AlnoLix.Tree.Reporting>(),authorizationObject);
							break;
						case SecurityObject.ReportingFolder:
							permissionOverview.Display(repositoryObject.Service<ReportingFolder>(),authorizationObject);
							break;
						case SecurityObject.ReportingReport:
							permissionOverview.Display(repositoryObject.Service<ReportingReport>(),authorizationObject);
							break;
					}
				}
			}
			finally
			{
				// Restores the normal cursor even when Display throws.
				Cursor.Current=Cursors.Default;
			}
		}

		public void BranchOpening(ITreeNode node)
		{
			// Children are loaded only when the node has none yet, so opening a branch again does
			// not add its nodes twice.
			if (node.ChildCount>0)
			{
				return;
			}
			LVHelper.FillGroupNode(node,permissions,_imageManager);
		}

		public void NodeAdded(ITreeNode node)
		{
		}

		public void TextChanged(string newText)
		{
		}

		public bool TextChanging(ref string newText)
		{
			// Text typed into the combo is never accepted as a change.
			return false;
		}

		public void BranchClosed(ITreeNode node)
		{
		}

		public void BranchClosing(ITreeNode node)
		{
		}

		public void BranchOpened(ITreeNode node)
		{
		}

		public int NeedDynamicCount(ITreeNode node)
		{
			return 0;
		}

		public void NeedDynamicData(ITreeNode node, int startIndex,int count, QuaneRaControls.SortOrder sortOrder)
		{
		}

		public string NeedTooltip(ITreeNode node)
		{
			return null;
		}

		public void NodeCheckStateChanged(ITreeNode node)
		{
		}

		public void NodeDragged(ITreeNodeCollection nodes)
		{
		}

		public System.Windows.Forms.IDataObject NodeDragging(ITreeNodeCollection nodes)
		{
			return null;
		}

		public QuaneRaControls.IListBaseDocument Sender
		{
			set
			{
				
			}
		}

		#endregion

		private void Initialize(SecurityContext context)
		{
			// The controls must exist before the steps below, which configure and fill them.
			this.InitializeComponent();
			Cursor.Current=Cursors.WaitCursor;
			try
			{
				this.Text+=" - "+LVHelper.GetRepositoryObjectName(repositoryObject);
				listViewContext.IconImageList=this._imageManager.ImageList;
				listViewContext.UsedDocument=listDocContext;
				listDocContext.Events=this;
				// Nodes in the list are ordered by the comparer from LVHelper instead of the
				// designer's null comparer.
				listDocContext.SortingComparer=LVHelper.AuthorizationComparer;
				foreach (ISsoProvider ssoProvider in appConnection.Connection.SsoProviders)
				{
					// Each provider adds a users node and then a groups node, whose members load
					// later in BranchOpening.
					LVHelper.AddGroupNode(listDocContext,AuthorizationNodeType.User,ssoProvider);
					LVHelper.AddGroupNode(listDocContext,AuthorizationNodeType.Group,ssoProvider);	
				}
				ITreeNode node=LVHelper.FindAuthorizationNode(listDocContext,context.Entity);
				// Falls back to the current user when the context entity is not found; if neither
				// is found, nothing is selected and the overview stays empty.
				if (node==null)
				{
					node=LVHelper.FindAuthorizationNode(listDocContext,permissions.Parent.CurrentUser);
				}
				if (node!=null)
				{
					listDocContext.SelectNode(node.ID,true,0);
					// The combo's text is set by hand so it matches the node selected above.
					listViewContext.Text=node.Text;
				}
			}
			finally
			{
				Cursor.Current=Cursors.Default;
			}
		}

		#endregion
	}
}
