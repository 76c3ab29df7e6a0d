/*
 * A user control bound to a repository connection, with a helper that collects the metadata object
 * types that have a history table and records whether each stores history. Initialize stores the
 * connection, runs the tree, localization, clear and load steps, and sets the control state from
 * whether the connection is live. InitializeData and the refresh and login-change handlers repeat
 * that clear-and-load sequence on the stored connection. GetObjectTypes builds ObjectInfo records
 * keyed and sorted by name.
 */
using System;
using System.Drawing;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using WinForms = System.Windows.Forms;
using QuateTo.Tools.Authentication;
using AlnoLix.Tree;
using QuaneRaControls;
using AlnoLix.Resource;
using QuateTo.Controls;
using AlnoLix.Controls;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using ZalneZa.Repository;
using System.Collections.Generic;
using AlnoLix.Admin.SnapIn.Forms;

namespace AlnoLix.Admin.SnapIn
{
	public class ctlHistoryOnOff : WinForms.UserControl
	{
		#region ObjectInfo class

		/// <summary>
		/// One metadata object: ID and Description come straight from its MetaObject row, Name from
		/// LongName, and Enabled from the StoreHistory flag.
		/// </summary>
		internal class ObjectInfo
		{
			internal string ID;

			internal string Name;

			internal string Description;

			internal bool Enabled;
		} //ObjectInfo

		#endregion

		private System.Windows.Forms.Panel pnlObjectType;
		#region Resources

		//resource string constants
		private const string Res_ObjectType = "Res_ObjectType";
		private const string Res_Description = "Res_Description";
		private const string Res_True = "Res_True";
		private const string Res_False = "Res_False";
		private const string Res_HistoryEnabled = "Res_HistoryEnabled";

		//image constants
		protected const string Img_Object = "ObjectType";
		#endregion


		#region Variables

		private System.ComponentModel.Container components;

		//the repository connection
		private RepositoryConnection m_rc;
		#endregion

		#region Standard Form Support Code

		public ctlHistoryOnOff()
		{
			// This call is required by the Windows.Forms Form Designer.
			this.InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlHistoryOnOff));
			this.pnlObjectType = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pnlObjectType
			// 
			this.pnlObjectType.AccessibleDescription = resources.GetString("pnlObjectType.AccessibleDescription");
			this.pnlObjectType.AccessibleName = resources.GetString("pnlObjectType.AccessibleName");
			this.pnlObjectType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlObjectType.Anchor")));
			this.pnlObjectType.AutoScroll = ((bool)(resources.GetObject("pnlObjectType.AutoScroll")));
			this.pnlObjectType.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlObjectType.AutoScrollMargin")));
			this.pnlObjectType.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlObjectType.AutoScrollMinSize")));
			this.pnlObjectType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlObjectType.BackgroundImage")));
			this.pnlObjectType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlObjectType.Dock")));
			this.pnlObjectType.Enabled = ((bool)(resources.GetObject("pnlObjectType.Enabled")));
			this.pnlObjectType.Font = ((System.Drawing.Font)(resources.GetObject("pnlObjectType.Font")));
			this.pnlObjectType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlObjectType.ImeMode")));
			this.pnlObjectType.Location = ((System.Drawing.Point)(resources.GetObject("pnlObjectType.Location")));
			this.pnlObjectType.Name = "pnlObjectType";
			this.pnlObjectType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlObjectType.RightToLeft")));
			this.pnlObjectType.Size = ((System.Drawing.Size)(resources.GetObject("pnlObjectType.Size")));
			this.pnlObjectType.TabIndex = ((int)(resources.GetObject("pnlObjectType.TabIndex")));
			this.pnlObjectType.Text = resources.GetString("pnlObjectType.Text");
			this.pnlObjectType.Visible = ((bool)(resources.GetObject("pnlObjectType.Visible")));
			// 
			// ctlHistoryOnOff
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.pnlObjectType);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlHistoryOnOff";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}

		#endregion

		#region Public methods

		/// <summary>
		/// The connection must be set here before any other member runs, since InitializeData,
		/// GetObjectTypes and the handlers all read m_rc.
		/// </summary>
		public void Initialize(RepositoryConnection rc)
		{
			//init the repository connection
			m_rc = rc;

			//init the tree control
			InitilizeTreeControl();

			//localize the control
			Localize();

			//init the control
			if(m_rc.Connected)
			{
				SetControlState(true);

				//clear the control
				ClearData();

				//load the controls with data
				LoadControl();
			}
			else
				SetControlState(false);
			

		}
		#endregion

		#region Private methods

		protected void InitializeData()
		{
			// Locking on the control instance keeps two reloads from running the clear-and-load
			// sequence at the same time.
			lock(this)
			{
				//clear the control
				ClearData();

				if(m_rc.Connected)
				{
					SetControlState(true);

					//load the controls with data
					LoadControl();
				}

				else
					SetControlState(false);
			}
		}

		protected void Localize()
		{
		}
		protected void InitilizeTreeControl()
		{
		}
		protected void ClearData()
		{

		}
		/// <summary>
		/// Follows a chain for each table: a MetaTable with a history name, its primary-key
		/// MetaField, the first MetaProperty on that field, and then the MetaObject that property
		/// names. A table missing any link in the chain is left out.
		/// </summary>
		private SortedList GetObjectTypes()
		{
			SortedList objects = new SortedList();
			ObjectInfo objInfo = null;

			//ensure we have a valid connection
			if(m_rc.FlatRoot != null)
			{
				//retrieve all of the MetaTable rows
				//that have a history table
				try
				{
					DataTable dt = m_rc.FlatRoot.SelectObjects("MetaTable", "(@@NameHistory is not NULL)",
						string.Empty, false);
				
					// Each table is handled in its own try block, so a row that throws is skipped
					// and the remaining tables are still read. A second object with the same
					// LongName makes SortedList.Add throw, so only the first one is kept.
					for(int nRow=0;nRow<dt.Rows.Count;nRow++)
					{
						try
						{
							//get the id of the table
							string strMetaTableId = dt.Rows[nRow]["ID"].ToString();
			
							//get the primary key field based on the MetaTable
							DataTable dtFields = m_rc.FlatRoot.SelectObjects("MetaField",
								"(@@IsPrimaryKey='1' AND @@IDMetaTable='" + strMetaTableId + "')", 
								string.Empty, false);
						
							if(dtFields.Rows.Count > 0)
							{
						
								//get the field id
								string strFieldId = dtFields.Rows[0]["ID"].ToString();

								//read the objects associated with this field
								DataTable dtProps = m_rc.FlatRoot.SelectObjects("MetaProperty", "(@@IDMetaField='" + strFieldId + "')",
									string.Empty, false);

								//we should only have one record
								if(dtProps.Rows.Count > 0)
								{
									string strMetaObjectId = dtProps.Rows[0]["IDMetaObject"].ToString();

									DataTable dtObject = m_rc.FlatRoot.SelectObject("MetaObject", strMetaObjectId, false);

									//we should only have one record
									if(dtObject.Rows.Count == 1)
									{
										objInfo = new ObjectInfo();

										objInfo.Description = dtObject.Rows[0]["Description"].ToString(); 
										objInfo.ID = dtObject.Rows[0]["ID"].ToString();
										objInfo.Name = dtObject.Rows[0]["LongName"].ToString();
										objInfo.Enabled = (bool) dtObject.Rows[0]["StoreHistory"];
									
										//add the object
										objects.Add(objInfo.Name, objInfo);
									}
								}
							}
						
						}
						catch(Exception)
						{
						}
					}
				}
				catch(Exception)
				{
				}
			}

			// The list is empty when FlatRoot is null or the outer MetaTable query fails.
			return objects;


		}

		protected void LoadControl()
		{
		}
		
		protected void SetControlState(bool blnEnabled)
		{
		}
		/// <summary>
		/// Reloads the data, then sets the enabled state again from the current connection status.
		/// </summary>
		private void OnLoginChanged()
		{
			this.InitializeData();	

			if(m_rc.Connected)
				SetControlState(true);
			else
				SetControlState(false);
		}
		private void OnRefresh()
		{
			//refresh the control
			this.InitializeData();
		}

		#endregion

	}
}
