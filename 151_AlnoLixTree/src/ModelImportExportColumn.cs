using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;

// Generated on 7/3/2014 6:24:02 AM
namespace AlnoLix.Tree
{
	/// <summary>
	/// Column of an import/export layout; Starting and Width are nullable integers held as IntValue
	/// so a database NULL can be kept apart from zero.
	/// </summary>
	public class ModelImportExportColumn : DataObjectBase
	{
        internal const string CLASSNAME = "ModelImportExportColumn";
		internal const string OBJECT_TYPE = "ModelImportExportColumn";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELIMPORTEXPORT = "IDModelImportExport";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_STARTING = "Starting";
		internal const string MEMBER_WIDTH = "Width";

		private Guid m_ID;
		private Guid m_IDModelImportExport;
		private String m_Name = String.Empty;
		private String m_Description;
		/// <summary>
		/// Both start as null values, so an unset position is saved as DBNull.
		/// </summary>
		private IntValue m_Starting = new IntValue(IntValue.DefaultValue, false);
		private IntValue m_Width = new IntValue(IntValue.DefaultValue, false);
        
		
		public static string Property_ID {get {return MEMBER_ID;}}

		public static string Property_IDModelImportExport {get {return MEMBER_IDMODELIMPORTEXPORT;}}

		public static string Property_Name {get {return MEMBER_NAME;}}

		public static string Property_Description {get {return MEMBER_DESCRIPTION;}}

		public static string Property_Starting {get {return MEMBER_STARTING;}}

		public static string Property_Width {get {return MEMBER_WIDTH;}}

		

			

		#region Construction
		internal override StringCollection DataMembers()
		{

			return new StringCollection
					{
						MEMBER_ID,
						MEMBER_IDMODELIMPORTEXPORT,
						MEMBER_NAME,
						MEMBER_DESCRIPTION,
						MEMBER_STARTING,
						MEMBER_WIDTH
					};
		}

		protected internal ModelImportExportColumn(DataCollectionBase Parent, bool ReadOnly)
			:base(Parent, ReadOnly)
		{

		}
		#endregion

		#region Data properties support: Identification, IdentificationName, IdentificationColumnName, ObjectType, ObjectName
		public override Guid Identification()
		{
			return m_ID;
		}

		//Provides a property identification. See TreeLazyLoad.vm for more details
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		//Returns main idntification column in a database. 
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}      
		internal override bool MultipleParentType()
		{
			return true;
		}

		//Return an obje	   ct readable name, if any. others must implement IdentificationName method too
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		//Provides a well known type name
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		//Provides a class name for a dynamic access
		public static string ObjectName()
		{
			return CLASSNAME;
		}
		#endregion

		#region DataObjectBase overwrites
		

		/// <summary>
		///  This method should be implemented to refresh any internal collections after a successful database udpate
		///  If this object contains any internal collections, this method should be overwritten by the childs
		/// </summary>
		protected override void RefreshCollections()
		{
			if(ID == Guid.Empty) 
				return;



		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		//Clear the object
		protected internal override void Clear()
		{
			base.Clear();
			m_IDModelImportExport = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			// Clear resets the existing IntValue objects in place; any caller holding one returned
			// by the getter sees them turn null as well.
			m_Starting.SetNull();
			m_Width.SetNull();
			;
		}

		//This method has to find out if this particular object supports lazy loading
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModelImportExport = DWConvertion.ToGuid(dr[MEMBER_IDMODELIMPORTEXPORT].ToString());
			m_Name = (String)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			// DBNull is stored as the null state instead of zero, so a missing Starting or Width
			// stays missing when the row is written back.
			if(!(dr[MEMBER_STARTING] is DBNull))
				m_Starting.Value = Convert.ToInt32(dr[MEMBER_STARTING]);
			else
				m_Starting.SetNull();
			if(!(dr[MEMBER_WIDTH] is DBNull))
				m_Width.Value = Convert.ToInt32(dr[MEMBER_WIDTH]);
			else
				m_Width.SetNull();
		}


		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{


			
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELIMPORTEXPORT)] = m_IDModelImportExport;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			// The null state is written back as DBNull.Value explicitly, so NULL columns survive a
			// round trip.
			if(m_Starting.Null)
				arr[dt.Columns.IndexOf(MEMBER_STARTING)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_STARTING)] = m_Starting.Value;
			if(m_Width.Null)
				arr[dt.Columns.IndexOf(MEMBER_WIDTH)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_WIDTH)] = m_Width.Value;
			

		}

		// Called after successfull notification on insert or update.
		// Changed Lazy loading properties to unchanged.
		// In this example Changed_LazyProp becames UnchangedLazy 
		protected override void UpdateMemberFinished()
		{
			
		}

		// Called when text, ntext, BLOB, and image columns should be loaded
		// All columns except ID should be explicitly loaded in this method
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			_ = IsValid;
		}
		
		//Called when any contained object needs be unloaded.
		//All object members except ID should be unloaded here.
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		
		}


		//Placeholder for the method to update parent and all internal collections in ice 
		//if function returns false, all further processing should be stopped
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{

            if (IsValid)  // valid object
            {

                // current object
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }

            }
			
			return true;

		}
		#endregion

		#region Public members

		//Provides object's unique database identification 
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		//Provides object's parent
		public new ModelImportExportColumns Parent
		{
			get
			{
				OnAccess();
				return (ModelImportExportColumns)m_Parent;
			}
		}

	   //Provides object's history. See TreeLazyLoad.vm for more details
		public ModelImportExportColumnHistories History
		{
			get
			{
				ModelImportExportColumnHistories coll = Root().Factory.CreateModelImportExportColumnHistories(this.Root(), this);
				return coll;
			}
		}

		//Property memebers
		
		//Acess IDModelImportExport DB type AccessType.ReadWrite
		public Guid IDModelImportExport
		{
			get
			{
				OnAccess();
				return m_IDModelImportExport;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_IDModelImportExport = value;
					SetChanged();
				}
			}
		}
		
		//Provides an object reference.
		public ModelImportExport ModelImportExport
		{
			get
			{
				// An empty import/export ID returns null; otherwise the cache is checked before a
				// single-row database query.
				if(m_IDModelImportExport != Guid.Empty)
				{
					// Read from the cache first
					ITreeBase obj = Root().Cache.GetObject(m_IDModelImportExport);
					if(obj is ModelImportExport) // successful cache acccess
						return (ModelImportExport)obj;
					ModelImportExports objColl = Root().Factory.CreateModelImportExports(null, IsReadOnly);
					objColl.Init(WC_PREFIX + "ID='" + m_IDModelImportExport.ToString().ToUpper() + "'");
					return objColl[m_IDModelImportExport]; // << throws FetchFailedException when failed
				}
				return null;
			}
		}


		
		//Acess Name DB type AccessType.ReadWrite
		public String Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		
		//Acess Description DB type AccessType.ReadWrite
		public String Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		
		//Acess Starting DB type AccessType.ReadWrite
		public IntValue Starting
		{
			get
			{
				OnAccess();
				// Returns the stored IntValue object itself, so a caller changing it changes this
				// column without SetChanged being called.
				return m_Starting;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					// Replaces the holder object; a null assignment would make the Null check in
					// UpdateMember fail.
					m_Starting = value;
					SetChanged();
				}
			}
		}
		
		//Acess Width DB type AccessType.ReadWrite
		public IntValue Width
		{
			get
			{
				OnAccess();
				return m_Width;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Width = value;
					SetChanged();
				}
			}
		}
		
		#endregion //Public Members
	}
}
