/*
 * Builds in-memory lookups of repository metadata for a Windows Forms user control. Initialize
 * stores the RepositoryConnection, fills placeholder menu text, and when the connection reports
 * Connected calls LoadControl, which reads MetaDataType rows into m_slDataTypes and then resolves
 * the tables flagged for extended properties to their MetaObject records. InitializeData repeats
 * the load while holding a lock on the instance and with the client set busy. Each lookup goes
 * through m_rc.FlatRoot and returns an empty list when that is null. GetExtPropertiesOfObject
 * reads m_slDataTypes, so LoadControl has to run before it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using AlnoLix.Tools;


namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Control that allows the administrator to define dynamic properties at runtime
	/// for existing objects of the repository.
	/// </summary>
	public class ctlDynamicPropertyManager : System.Windows.Forms.UserControl
	{
		private const string Res_LogIn							= "Res_LogIn";
		private const string Res_LogOut						= "Res_LogOut";
		private const string Res_RefreshAll					= "Res_RefreshAll";
		private const string Res_Name							= "Res_Name";
		private const string Res_Description					= "Res_Description";
		private const string Res_DataType						= "Res_DataType";
		private const string Res_True							= "Res_True";
		private const string Res_False						= "Res_False";
		private const string Res_AddExtProperty				= "Res_AddExtProperty";
	
		protected const string Img_Object						= "ObjectType";
		protected const string Img_Property					= "DynamicProperty";

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel pnlObjectType;
		private System.Windows.Forms.ContextMenu cmnuMenu;
		private System.Windows.Forms.MenuItem mnuAddExtProp;

		private RepositoryConnection m_rc				= null;
		/// <summary>
		/// Maps a data type ID to its DataType object; it stays null until LoadControl runs
		/// GetDataTypes.
		/// </summary>
		private SortedList m_slDataTypes;


		public ctlDynamicPropertyManager()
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
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlDynamicPropertyManager));
			this.pnlObjectType = new System.Windows.Forms.Panel();
			this.cmnuMenu = new System.Windows.Forms.ContextMenu();
			this.mnuAddExtProp = new System.Windows.Forms.MenuItem();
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
			// cmnuMenu
			// 
			this.cmnuMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuAddExtProp});
			this.cmnuMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmnuMenu.RightToLeft")));
			// 
			// mnuAddExtProp
			// 
			this.mnuAddExtProp.Enabled = ((bool)(resources.GetObject("mnuAddExtProp.Enabled")));
			this.mnuAddExtProp.Index = 0;
			this.mnuAddExtProp.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuAddExtProp.Shortcut")));
			this.mnuAddExtProp.ShowShortcut = ((bool)(resources.GetObject("mnuAddExtProp.ShowShortcut")));
			this.mnuAddExtProp.Text = resources.GetString("mnuAddExtProp.Text");
			this.mnuAddExtProp.Visible = ((bool)(resources.GetObject("mnuAddExtProp.Visible")));
			this.mnuAddExtProp.Click += new System.EventHandler(this.mnuAddExtProp_Click);
			// 
			// ctlDynamicPropertyManager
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
			this.Name = "ctlDynamicPropertyManager";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Methodes
		/// <summary>
		/// Gets called from outside to initialize this control
		/// </summary>
		/// <param name="rc"></param>
		public void Initialize(RepositoryConnection rc)
		{
			m_rc = rc;

			// Init TreeControl
			InitilizeTreeControl();

			// Localize
			Localize();

			// The connection state decides whether the data is loaded at all; when it is not
			// connected, nothing is read and m_slDataTypes keeps its previous value.
			if ( m_rc.Connected )
			{
				SetControlState(true);
				// Clear old data
				ClearData();
				// Load Control with node-structure
				LoadControl();
			}
			else
			{
				SetControlState(false);
			}
		}
		#endregion

		#region Protected Methodes
		protected void InitializeData()
		{
			bool lockTaken = false;
			try
			{
				// Taking the lock through ref lockTaken lets the outer finally release it only if
				// it was actually acquired, so an exception during Enter cannot lead to an Exit
				// without a matching lock.
				Monitor.Enter(this, ref lockTaken);

				try
				{

					DWFormsUtilities.SetClientBusy();

					// Clear old data
					ClearData();

					if ( m_rc.Connected )
					{
						SetControlState(true);
						// Load Control with node-structure
						LoadControl();
					}
					else
					{
						SetControlState(false);
					}
				}
				finally
				{
					// The inner finally resets the busy state even when ClearData or LoadControl
					// throws, and it runs before the lock is released.
					DWFormsUtilities.SetClientReady();
				}
			}
			finally
			{
				if(lockTaken)
					Monitor.Exit(this);
			}
		}

		protected void Localize()
		{
			// An empty resource text is replaced by a visible placeholder so that the menu entry
			// is not left blank.
			if ( mnuAddExtProp.Text.Length == 0 )
				mnuAddExtProp.Text = "<text missing>";
		}

		protected void InitilizeTreeControl()
		{
		}

		/// <summary>
		/// Enables / Disables controls based on the current userrights
		/// </summary>
		/// <param name="blnEnabled"></param>
		protected void SetControlState( bool blnEnabled )
		{
		}

		/// <summary>
		/// GetDataTypes
		/// </summary>
		/// <returns></returns>
		private SortedList GetDataTypes()
		{
			// Create Local Variables
			SortedList slReturn = new SortedList();
			DataTable dt;

			if ( m_rc.FlatRoot != null )
			{
				// Each MetaDataType row becomes one DataType; for example, a row with ID "7", Name
				// "Text" and Enum "3" is stored under key "7" with Enum 3.
				dt = m_rc.FlatRoot.SelectObjects( "MetaDataType", string.Empty, string.Empty, false );

				for( int i = 0; i < dt.Rows.Count; i++ )
				{
					DataType dtype = new DataType();

					dtype.Description = dt.Rows[i]["Description"].ToString();
					dtype.ID = dt.Rows[i]["ID"].ToString();
					dtype.Name = dt.Rows[i]["Name"].ToString();
					// Parses in base 10 into a 16-bit value; a non-numeric text or a number
					// outside -32768 to 32767 throws, and since this loop has no catch, the
					// exception leaves GetDataTypes and LoadControl.
					dtype.Enum = Convert.ToInt16( dt.Rows[i]["Enum"].ToString(), 10 );

					// SortedList.Add throws on a duplicate ID, and that exception is not caught
					// here either.
					slReturn.Add( dtype.ID, dtype );
				}
			}
			return slReturn;
		}

		/// <summary>
		/// GetObjectWithExtendedProperties
		/// </summary>
		/// <returns></returns>
		private SortedList GetObjectWithExtendedProperties()
		{
			// Create Local Variables
			SortedList slReturn = new SortedList();
			DataTable dt;

			if ( m_rc.FlatRoot != null )
			{
				// Only MetaTable rows whose UseExtendedProperty flag is '1' are examined; for each
				// one, the loop follows primary key field, then its MetaProperty, then the
				// MetaObject.
				dt = m_rc.FlatRoot.SelectObjects( "MetaTable", "(@@UseExtendedProperty='1')", string.Empty, false );

				for( int i = 0; i < dt.Rows.Count; i++ )
				{
				    // Any failure while resolving a single table, including a duplicate Name in
				    // slReturn, is swallowed, so that table is skipped and the loop continues with
				    // the next one.
				    try
					{
						// Find key column of the table
						string sConst = "(@@IsPrimaryKey='1' AND @@IDMetaTable='"+dt.Rows[i]["ID"].ToString()+"')";
						DataTable dtTable = m_rc.FlatRoot.SelectObjects( "MetaField", sConst , string.Empty, false );
						// A table without a primary key field is skipped; when several fields are
						// keys, only the first returned row is used.
						if ( dtTable.Rows.Count > 0 )
						{
							string sIDMetaTablePrimaryKeyColumnField = dtTable.Rows[0]["ID"].ToString();
							// Get MetaObject of PrimaryKeyColumn
							sConst = "(@@IDMetaField='"+sIDMetaTablePrimaryKeyColumnField+"')";
							DataTable dtPropOfKeyField = m_rc.FlatRoot.SelectObjects( "MetaProperty", sConst, string.Empty, false );
							if ( dtPropOfKeyField.Rows.Count > 0 )
							{
								// Get Object attached to Column of PrimaryKey
								string sIDMetaObject = dtPropOfKeyField.Rows[0]["IDMetaObject"].ToString();

								// Get Info as Data Object
								DataTable dtObj = m_rc.FlatRoot.SelectObject( "MetaObject", sIDMetaObject, false );
								// The object is taken only when the lookup returns exactly one
								// row; zero or several rows leave the table out.
								if ( dtObj.Rows.Count == 1 )
								{
									// Create Info Object
									ObjInfo obj = new ObjInfo();
									obj.Description = dtObj.Rows[0]["Description"].ToString();
									obj.ID = dtObj.Rows[0]["ID"].ToString();
									// The list key Name comes from the LongName column, while
									// SqlName holds the Name column.
									obj.Name = dtObj.Rows[0]["LongName"].ToString();
									obj.SqlName = dtObj.Rows[0]["Name"].ToString();
									// Add by Name to SortedList
									slReturn.Add( obj.Name, obj );
								}
							}
						}
					}
					catch( Exception )
					{
					}
				}
			}
			return slReturn;
		}

		private SortedList GetExtPropertiesOfObject( string ObjectID )
		{
			// Create Local Variables
			SortedList slReturn = new SortedList();
			DataTable dt;

			if ( m_rc.FlatRoot != null )
			{
				// Reads the extended properties attached to the given object ID; each property is
				// kept only if its MetaExtendedProperty record can be found.
				dt = m_rc.FlatRoot.SelectObjects( "MetaObjectExtendedProperty", "(@@IDMetaObject='"+ObjectID+"')", string.Empty, false );

				for( int i = 0; i < dt.Rows.Count; i++ )
				{
					try
					{
						PropInfo prop = new PropInfo();

						// Properties of ExtendedProperty
						prop.ID = dt.Rows[i]["ID"].ToString();
						prop.Name = dt.Rows[i]["Name"].ToString();
						prop.Description = dt.Rows[i]["Description"].ToString();

						string sID = dt.Rows[i]["IDMetaExtendedProperty"].ToString();
						DataTable dtType = m_rc.FlatRoot.SelectObject( "MetaExtendedProperty", sID, false );
						if ( dtType.Rows.Count > 0 )
						{
							prop.IDDataType = dtType.Rows[0]["IDMetaDataType"].ToString();
							// The lookup relies on m_slDataTypes from LoadControl; an unknown type
							// ID yields null, calling ToString on it throws, and the catch below
							// drops that property. For a known ID, DataType.ToString gives the
							// type's Name.
							prop.DataType = m_slDataTypes[prop.IDDataType].ToString();
							// Mapping
							slReturn.Add( prop.Name, prop );
						}
					}
					catch( DWCoreException )
					{
					}
					catch( Exception )
					{
					}
				}
			}
			return slReturn;
		}

		/// <summary>
		/// LoadControl with node-structure
		/// </summary>
		protected void LoadControl()
		{
			// Get DataTypes
			m_slDataTypes = GetDataTypes();
			// Read Objects with Extended Properties
			GetObjectWithExtendedProperties();
		}

		/// <summary>
		/// Clears node-structure
		/// </summary>
		protected void ClearData()
		{
		}
		#endregion

		#region Private Custom Methodes
		/// <summary>
		/// Login has changed ( LogIn, LogOut )
		/// </summary>
		private void OnLoginChanged()
		{
			// Init Data
			InitializeData();

			// Set State
			if ( m_rc.Connected )
			{
				SetControlState(true);				
			}
			else
			{
				SetControlState(false);
			}
		}

		/// <summary>
		/// OnRefresh
		/// </summary>
		private void OnRefresh()
		{
		}
		#endregion

		#region Eventhandler
		private void UsersMouseUpHandler(  object n, object mb, int x, int y )
		{
		}

		/// <summary>
		/// SelectionChangedHandler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectionChangedHandler(object sender, System.EventArgs e)
		{
		}

		private void mnuAddExtProp_Click(object sender, System.EventArgs e)
		{
		}
		#endregion

		internal class BaseInfo
		{
			internal string Description;
			internal string ID;
			internal string Name;
		}

		internal class ObjInfo : BaseInfo
		{
			internal string SqlName;
		}

		internal class PropInfo : BaseInfo
		{
			internal string IDDataType;
			internal string DataType;
		}

		internal class DataType : BaseInfo
		{
			#region Public Methodes
			/// <summary>
			/// Returns Name, which is what GetExtPropertiesOfObject stores as a property's DataType
			/// text.
			/// </summary>
			public override string ToString()
			{
				return Name;
			}
			#endregion

			/// <summary>
			/// Holds the parsed Enum column, which GetDataTypes limits to the 16-bit range.
			/// </summary>
			internal int Enum;
		}
	}
}
