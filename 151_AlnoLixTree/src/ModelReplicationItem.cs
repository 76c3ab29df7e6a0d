using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;

// Generated on 4/29/2008 6:11:25 AM
namespace AlnoLix.Tree
{
	/// <summary>
	/// Replication item with a type reference and a child collection of parameters; it has no lazy
	/// columns.
	/// </summary>
	public class ModelReplicationItem : DataObjectBase
	{
        internal const string CLASSNAME = "ModelReplicationItem";
		internal const string OBJECT_TYPE = "ModelReplicationItem";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELREPLICATION = "IDModelReplication";
		internal const string MEMBER_IDREPLICATIONITEMTYPE = "IDReplicationItemType";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ORDINAL = "Ordinal";
		internal const string MEMBER_OPERATION = "Operation";

		private Guid m_ID;
		private Guid m_IDModelReplication;
		private Guid m_IDReplicationItemType;
		private String m_Name = String.Empty;
		private String m_Description;
		private int m_Ordinal;
		private String m_Operation;
        
		
		public static string Property_ID {get {return MEMBER_ID;}}

		public static string Property_IDModelReplication {get {return MEMBER_IDMODELREPLICATION;}}

		public static string Property_IDReplicationItemType {get {return MEMBER_IDREPLICATIONITEMTYPE;}}

		public static string Property_Name {get {return MEMBER_NAME;}}

		public static string Property_Description {get {return MEMBER_DESCRIPTION;}}

		public static string Property_Ordinal {get {return MEMBER_ORDINAL;}}

		public static string Property_Operation {get {return MEMBER_OPERATION;}}

		

			

		#region Construction
		internal override StringCollection DataMembers()
		{

			return new StringCollection
					{
						MEMBER_ID,
						MEMBER_IDMODELREPLICATION,
						MEMBER_IDREPLICATIONITEMTYPE,
						MEMBER_NAME,
						MEMBER_DESCRIPTION,
						MEMBER_ORDINAL,
						MEMBER_OPERATION
					};
		}

		protected internal ModelReplicationItem(DataCollectionBase Parent, bool ReadOnly)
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
		// Only a parameters collection that has already been created is refreshed, so a refresh
		// never triggers a load.
		if(m_ModelReplicationItemParameters != null)
				m_ModelReplicationItemParameters.ForceRefresh();


		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		//Clear the object
		protected internal override void Clear()
		{
			base.Clear();
			m_IDModelReplication = Guid.Empty;
			m_IDReplicationItemType = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_Ordinal = 0;
			m_Operation = null;
			// Dropping the collection reference makes the next access rebuild it for whatever ID
			// the object then has.
			m_ModelReplicationItemParameters = null;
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
			m_IDModelReplication = DWConvertion.ToGuid(dr[MEMBER_IDMODELREPLICATION].ToString());
			m_IDReplicationItemType = DWConvertion.ToGuid(dr[MEMBER_IDREPLICATIONITEMTYPE].ToString());
			m_Name = (String)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			// Ordinal is converted without a DBNull check, so a null Ordinal column throws here.
			m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
			if(!(dr[MEMBER_OPERATION] is DBNull))
				m_Operation = (String)dr[MEMBER_OPERATION];
			else
				m_Operation = null;
		}


		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{


			
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELREPLICATION)] = m_IDModelReplication;
			arr[dt.Columns.IndexOf(MEMBER_IDREPLICATIONITEMTYPE)] = m_IDReplicationItemType;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
			arr[dt.Columns.IndexOf(MEMBER_OPERATION)] = m_Operation;
			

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
		// Unloading is passed on to the parameters only on recursive calls and only if they were
		// created.
		if(recursive && m_ModelReplicationItemParameters != null)
				m_ModelReplicationItemParameters.UnloadLazyProperties(true);
		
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
		// Children are saved after this item, so a new parent row exists before its parameters are
		// written; a failing child stops further processing.
		if(recursive && m_ModelReplicationItemParameters != null && !m_ModelReplicationItemParameters.UpdateChilds(recursive, throwException))
					return false;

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
		public new ModelReplicationItems Parent
		{
			get
			{
				OnAccess();
				return (ModelReplicationItems)m_Parent;
			}
		}

	   //Provides object's history. See TreeLazyLoad.vm for more details
		public ModelReplicationItemHistories History
		{
			get
			{
				ModelReplicationItemHistories coll = Root().Factory.CreateModelReplicationItemHistories(this.Root(), this);
				return coll;
			}
		}

		//Property memebers
		
		//Acess IDModelReplication DB type AccessType.ReadWrite
		public Guid IDModelReplication
		{
			get
			{
				OnAccess();
				return m_IDModelReplication;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_IDModelReplication = value;
					SetChanged();
				}
			}
		}
		
		//Provides an object reference.
		public ModelReplication ModelReplication
		{
			get
			{
				if(m_IDModelReplication != Guid.Empty)
				{
					// Read from the cache first
					ITreeBase obj = Root().Cache.GetObject(m_IDModelReplication);
					if(obj is ModelReplication) // successful cache acccess
						return (ModelReplication)obj;
					ModelReplications objColl = Root().Factory.CreateModelReplications(null, IsReadOnly);
					objColl.Init(WC_PREFIX + "ID='" + m_IDModelReplication.ToString().ToUpper() + "'");
					return objColl[m_IDModelReplication]; // << throws FetchFailedException when failed
				}
				return null;
			}
		}

		#region Section EnumProperty Getter/Setter generation code

		/// <summary>
		/// Maps the stored type Guid to an enum member by matching the upper-cased Guid against
		/// each member's EnumMetaIdentificationAttribute ID; with no match the result is Unknown.
		/// </summary>
		public EModelReplicationItemType ReplicationItemTypeEnum
		{
			get
			{
				OnAccess();
				Type typeEnum = typeof(EModelReplicationItemType);
				foreach(System.Reflection.FieldInfo fi in typeEnum.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
				{
					object[] attrs = fi.GetCustomAttributes(false);
					for(int i = 0; i < attrs.Length ; i++)
					{
						if(attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							if(m_IDReplicationItemType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attrs[i]).ID)
							{
								return (EModelReplicationItemType)fi.GetValue(fi);
							}
						}
					}
				}
				return EModelReplicationItemType.Unknown;
			}
		
			// Like the other setters this one calls CanChange, and an enum member without the
			// attribute leaves the type unchanged.
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				Type typeEnum = value.GetType();
				System.Reflection.FieldInfo fiValue = typeEnum.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				if(fiValue != null && CanChange(true))
				{
					object [] attrs = fiValue.GetCustomAttributes(false);
					for(int i = 0; i < attrs.Length ; i++)
					{
						if(attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// The attribute's ID string has to parse as a Guid, otherwise the Guid
							// constructor throws here.
							m_IDReplicationItemType = new Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Raw access without OnAccess or change tracking; the internal setter does not mark the
		/// object as changed.
		/// </summary>
		public Guid ReplicationItemTypeID
		{
			get
			{
				return m_IDReplicationItemType;
			}
			internal set
			{
				m_IDReplicationItemType = value;
			}
		}

		public ModelReplicationItemType ReplicationItemType
		{
			get
			{
				OnAccess();
				if(m_IDReplicationItemType != Guid.Empty)
				{
					// Read from the cache first
					ITreeBase obj = Root().Cache.GetObject(m_IDReplicationItemType);
					if(obj is ModelReplicationItemType) // successful cache acccess
						return (ModelReplicationItemType)obj;
					ModelReplicationItemTypes objColl = Root().Factory.CreateModelReplicationItemTypes(null, IsReadOnly);
					objColl.Init(WC_PREFIX + "ID='" + m_IDReplicationItemType.ToString().ToUpper() + "'");
					return objColl[m_IDReplicationItemType]; // << throws FetchFailedException when failed
				}
				// The type is required: an empty type ID throws instead of returning null as the
				// other references do.
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReplicationItemType");
			}
		
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					// Accepts only an object from the same root; null, or one from another root,
					// throws before anything is changed.
					if(value != null)
						if (this.Root() == value.Root())
						{
							m_IDReplicationItemType = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					else
						throw new Tools.DWCoreEmptyArgumentException("ReplicationItemType");
	  
					SetChanged();
				}
			}
		}


		#endregion //Section EnumProperty Getter/Setter generation code
		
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
		
		//Acess Ordinal DB type AccessType.ReadWrite
		public int Ordinal
		{
			get
			{
				OnAccess();
				return m_Ordinal;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Ordinal = value;
					SetChanged();
				}
			}
		}
		
		//Acess Operation DB type AccessType.ReadWrite
		public String Operation
		{
			get
			{
				OnAccess();
				return m_Operation;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if(CanChange(true))
				{
					m_Operation = value;
					SetChanged();
				}
			}
		}
		
		ModelReplicationItemParameters m_ModelReplicationItemParameters;
		public ModelReplicationItemParameters ModelReplicationItemParameters
		{
			get
			{
				// Created on first use and only once the item has an ID; before that, null is
				// returned.
				if(m_ModelReplicationItemParameters == null && Identification() != Guid.Empty)
				{
					m_ModelReplicationItemParameters = Root().Factory.CreateModelReplicationItemParameters(this, IsReadOnly);
					// Parameters are filtered by this item's ID; the collection is only asked to
					// load from the database when the item is not new.
					m_ModelReplicationItemParameters.Init(WC_PREFIX + "IDReplicationItem='" + Identification().ToString().ToUpper() +
					"'", !IsNew);
				}
				return m_ModelReplicationItemParameters;
			}
		}
	
		#endregion //Public Members
	}
}
