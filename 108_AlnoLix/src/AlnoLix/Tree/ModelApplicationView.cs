using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.Tree.Security;


namespace AlnoLix.Tree
{
	/// <summary>
	/// An application view of a model, linked to at most one project command; Guid.Empty means
	/// there is no link.
	/// </summary>
	public class ModelApplicationView : DataObjectBase
	{
		// These following constants are for use with dynamical SQL generation
		internal const string CLASSNAME = "ModelApplicationView";
		internal const string OBJECT_TYPE = "ModelApplicationView";
		internal const bool OBJECTGROUP_SSO = false;
		// Object Members
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODEL = "IDModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
		// Member Variables
		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDModel;
		private string m_Name = "";
		private string m_Description;
		private Guid m_IDProjectCommand;

        public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDModel { get { return MEMBER_IDMODEL; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_IDProjectCommand { get { return MEMBER_IDPROJECTCOMMAND; } }

		internal override StringCollection DataMembers()
		{
			StringCollection strCol = new StringCollection();
			strCol.Add(MEMBER_ID);
			strCol.Add(MEMBER_IDMODEL);
			strCol.Add(MEMBER_NAME);
			strCol.Add(MEMBER_DESCRIPTION);
			strCol.Add(MEMBER_IDPROJECTCOMMAND);
			return strCol;
		}

		#region Constructors, Indentification and Name Methods

		// Constructor and primary startup
		protected internal ModelApplicationView(DataCollectionBase<ModelApplicationView> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		// This method returns the ID of this object
		public override Guid Identification()
		{
			return m_ID;
		}

		// Used to change the Identification e.g. when adding or updating
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		// This method returns the Identification column of the object in the database
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		// This method returns true if item is part of an Security Object-Group
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		// Return true if this objecttype have several locations in its parent
		internal override bool MultipleParentType()
		{
			return true;
		}

		// This method returns a string representation of this object
		public override string IdentificationName()
		{
			OnAccess();
			return this.m_Name;
		}

		// This method returns the type of the Object e.g. ModelApplicationView
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		// This method returns the type of the Object e.g. ModelApplicationView
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		// This method forces a new refresh of joined collections objects
		protected override void RefreshCollections()
		{
			// A view has no child collections, so there is nothing to refresh past the empty-ID
			// check.
			if (this.ID == Guid.Empty)
				return;

            
		}
		protected override bool MakeNameUnique()
		{
			// if the object does not require a name. Then it intself creates a unique name using ID
			return false;
		}
		#endregion // End Constructors, Indentification and Name Methods

		#region Betlgen Methodes

		// Clears all members to default values
		protected internal override void Clear()
		{
			base.Clear();
			this.m_IDModel = Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_IDProjectCommand = Guid.Empty;

        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        // Sets all object members from the incoming data row
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[ModelApplicationView.MEMBER_ID].ToString());
            m_IDModel = DWConvertion.ToGuid(dr[ModelApplicationView.MEMBER_IDMODEL].ToString());
            m_Name = (string)dr[ModelApplicationView.MEMBER_NAME];
            if (dr[ModelApplicationView.MEMBER_DESCRIPTION] is System.DBNull)
                m_Description = null;
            else
                m_Description = (string)dr[ModelApplicationView.MEMBER_DESCRIPTION];
            // A DBNull IDProjectCommand becomes Guid.Empty, the value used here for "no command".
            if (!(dr[ModelApplicationView.MEMBER_IDPROJECTCOMMAND] is System.DBNull))
                m_IDProjectCommand = DWConvertion.ToGuid(dr[ModelApplicationView.MEMBER_IDPROJECTCOMMAND].ToString());
            else
                m_IDProjectCommand = Guid.Empty;
        }

        // Updates all values in the received array
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(ModelApplicationView.MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(ModelApplicationView.MEMBER_IDMODEL)] = m_IDModel;
            arr[dt.Columns.IndexOf(ModelApplicationView.MEMBER_NAME)] = m_Name;
            // A null Description is put into the row as null, not as DBNull.Value.
            arr[dt.Columns.IndexOf(ModelApplicationView.MEMBER_DESCRIPTION)] = m_Description;
            // Guid.Empty is written back as DBNull, the reverse of the mapping in RefreshMember.
            if (m_IDProjectCommand == Guid.Empty)
                arr[dt.Columns.IndexOf(ModelApplicationView.MEMBER_IDPROJECTCOMMAND)] = DBNull.Value;
            else
                arr[dt.Columns.IndexOf(ModelApplicationView.MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;

        }

        // Is called when update has finished. Then it is possible to 
        // recalculate or set properties that depends on other properties
        protected override void UpdateMemberFinished()
        {
        }

        // This method initiates the loading of data
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!this.IsValid) return;
        }

        // Clears all unchanged lazy loaded properties
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        // Saves this object and all childs. Returns true if save is successful
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An object that is not valid is skipped and still counts as a successful save.
            if (this.IsValid)
            {
                // If the user is not allowed to edit then IsCheckedout will be false.
                // In that case the object will not be saved but its childs will.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }

            return true;
        }
		#endregion // End Betlgen Methodes


		#region Data Properties

		public Guid ID 
		{ 
			get { return m_ID; } 
		}

		public ZalneZa.Common.ObjectId Oid 
		{ 
			get 
			{ 
				if (_id == null)
					_id = new ZalneZa.Common.ObjectId (m_ID);

				return _id; 
			} 
		}

		public ModelApplicationViewHistories History 
		{ 
			get 
			{
				ModelApplicationViewHistories coll = this.Root().Factory.CreateModelApplicationViewHistories(this.Root(), this);
				return coll;
			}
		}

		public Guid IDModel 
		{ 
			get 
			{ 
				OnAccess(); 
				return m_IDModel; 
			} 
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess(); 
				if (CanChange(true))
				{
					// The ID is set first because the Model getter looks up the model by this new
					// value.
					this.m_IDModel = value; 
					
					// Parent Change
					if (this.Model != null)
						if (!this.Parent.Equals(this.Model.ModelApplicationViews))
						{
							ApplicationContext.Log.Debug(this.GetType(), 101, "ModelApplicationView {0} is changing Parent to {1}", this.Identification(), this.Model.Identification());
							this.Parent = this.Model.ModelApplicationViews;
						}
					
					SetChanged();
				}
			} 
		}

		public Model Model 
		{ 
			get 
			{ 
				if (this.m_IDModel != Guid.Empty)
				{
					ITreeBase baseObj = Root().Cache.GetObject(this.m_IDModel);
					if (baseObj is Model)
						return ((Model)baseObj);
					else
					{
						Models tmpColl = this.Root().Factory.CreateModels(null, this.IsReadOnly);
						// The upper-case GUID has to match the textual form used in the where
						// clause.
						tmpColl.Init(WC_PREFIX + "ID='" + this.m_IDModel.ToString().ToUpper() + "'");
						return tmpColl[this.m_IDModel];
					}
				}
				return null;
			} 
		}

		public string Name 
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		public string Description 
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}


		public Guid ProjectCommandID
		{
			// Unlike ProjectCommand, this getter does not call OnAccess and does not go through
			// the change tracking in SetChanged.
			get { return m_IDProjectCommand; }
			internal set { m_IDProjectCommand = value; }
		}

        public ProjectCommand ProjectCommand
		{
			get
			{
				OnAccess();

                if (m_IDProjectCommand != Guid.Empty)
                {
                    ITreeBase baseObj = Root().Cache.GetObject(m_IDProjectCommand);
                    if (baseObj is ProjectCommand)
                        return ((ProjectCommand)baseObj);
                    else
                    {
                        ProjectCommands tmpColl = this.Root().Factory.CreateProjectCommands(null, this.IsReadOnly);
                        tmpColl.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
                        return tmpColl[m_IDProjectCommand];
                    }
                }
                else
                {
                    return null;
                }
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A command from another root is not linked; the link is cleared instead.
						if (this.Root() == value.Root())
							m_IDProjectCommand = value.Identification();
						else		
							m_IDProjectCommand = Guid.Empty;
					}
					else		
						m_IDProjectCommand = Guid.Empty;

				
					SetChanged();
				}
			}
		}
		#endregion // End Data Properties

	}
}
