/*
 * Maps one table row into an object holding an ID, a name, a model ID and an optional description,
 * and writes those values back into a row array by column name. RefreshMember fills the fields
 * from a DataRow, and UpdateMember copies them into the array at each named column's index, so
 * both rely on the MEMBER_ constants matching the table's column names. The Model property
 * resolves IDModel through the root's cache and falls back to a filtered query.
 * ModelAttributeTableMaps builds its child collection on first access; Clear resets it and
 * RefreshCollections refreshes it. UpdateWithChildCollections saves this object first and then,
 * when recursive, its child maps, stopping at the first failure.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using System.Collections.Specialized;

namespace AlnoLix.Tree
{
	#region Auto generated DataObject

	public class ModelAttributeTable : DataObjectBase
	{
		internal const string CLASSNAME = "ModelAttributeTable";
		internal const string OBJECT_TYPE = "ModelAttributeTable";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_IDMODEL = "IDModel";
		internal const string MEMBER_DESCRIPTION = "Description";

		//********
		// DATA *
		//********

		private System.Guid m_ID = System.Guid.Empty;
		private string m_Name = string.Empty;
		private System.Guid m_IDModel = System.Guid.Empty;
		/// <summary>
		/// Unlike Name, Description starts as null, and null is how RefreshMember records a
		/// database NULL.
		/// </summary>
		private string m_Description = null;
		//********
		// PROPERTIES NAMES *
		//********
		
		public static string Property_ID { get { return ModelAttributeTable.MEMBER_ID;}}
		public static string Property_Name { get { return ModelAttributeTable.MEMBER_NAME;}}
		public static string Property_IDModel { get { return ModelAttributeTable.MEMBER_IDMODEL;}}
		public static string Property_Description { get { return ModelAttributeTable.MEMBER_DESCRIPTION;}}

		//********
		// METHODS FOR GENERIC DATAOBJECT *
		//********
		
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			// Lists the four column names this object reads and writes, the same keys
			// RefreshMember and UpdateMember use.
			return new System.Collections.Specialized.StringCollection(){MEMBER_ID, MEMBER_NAME, MEMBER_IDMODEL, MEMBER_DESCRIPTION};
		}
		
		//CONTAINERS
		
		private ModelAttributeTableMaps m_ModelAttributeTableMaps;

		//********
		// CONSTRUCTORS AND DESCTRUCTORS *
		//********

        protected internal ModelAttributeTable(DataCollectionBase Parent, bool ReadOnly)
			:base(Parent, ReadOnly)
		{			
		}
		//********
		// STATIC CLASS METHODS *
		//********
		
		public override System.Guid Identification() {return m_ID;}
		
		/// <summary>
		/// Sets the key directly, without the OnAccess or CanChange calls the property setters
		/// make.
		/// </summary>
		internal override void Identification(System.Guid ID) { m_ID = ID;}

        /// <summary>
        /// Column of identification in table
        /// </summary>
        /// <returns>Name of column</returns>
        internal override string IdentificationColumn()
        {
            return ModelAttributeTable.MEMBER_ID;
        }
		
		internal override bool IsSsoMember()
		{
			return false;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}

 		/// <summary>
 		/// Name serves as the identification name, and OnAccess is called first, as in the Name
 		/// getter.
 		/// </summary>
 		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		
		/// <summary>
		/// Returns type of object
		/// </summary>
		/// <returns>Object type</returns>
		public override string ObjectType()
		{
			return ModelAttributeTable.OBJECT_TYPE;
		}

		/// <summary>
		/// Return name of object
		/// </summary>
		/// <returns>Name of object</returns>
        public static string ObjectName()
        {
            return ModelAttributeTable.OBJECT_TYPE;
        }
		
		protected override void RefreshCollections()
		{
			// Without an ID no child collection can exist, because ModelAttributeTableMaps only
			// creates one when Identification is not empty.
			if(this.ID == System.Guid.Empty) return;
			
			// Only a collection that was already created is refreshed; an unloaded one stays null
			// and is built fresh on next access.
			if (m_ModelAttributeTableMaps != null)
			{
				m_ModelAttributeTableMaps.ForceRefresh();
			}			
		}
		
        protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Clears all members.
		/// </summary>
		protected internal override void Clear()
		{
			// Base state is cleared first, then each field returns to its initial value, with
			// Description back to null.
			base.Clear();

			this.m_Name = string.Empty;
			this.m_IDModel = System.Guid.Empty;
			this.m_Description = null;
			//****************
			// CONTAINERS *
			//****************
			
			this.m_ModelAttributeTableMaps = null;
		}
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		//********
		// PUBLIC & INTERNAL METHODS *
		//********

		internal override void RefreshMember(DataRow dr)
		{	
			// ID and IDModel are read through their string form and converted by
			// DWConvertion.ToGuid; Name is cast directly, so a DBNull in that column throws an
			// InvalidCastException.
			this.m_ID = DWConvertion.ToGuid(dr[ModelAttributeTable.MEMBER_ID].ToString());
			this.m_Name = (string)dr[ModelAttributeTable.MEMBER_NAME];
			this.m_IDModel = DWConvertion.ToGuid(dr[ModelAttributeTable.MEMBER_IDMODEL].ToString());
			// Description is the only column checked for DBNull, which becomes null here, and
			// UpdateMember writes that null back unchanged.
			if(!(dr[ModelAttributeTable.MEMBER_DESCRIPTION] is DBNull))
				this.m_Description = (string)dr[ModelAttributeTable.MEMBER_DESCRIPTION];
			else
				m_Description = null;
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes to the position of its column name in dt; IndexOf returns -1 for a
			// missing column, which makes the assignment throw.
			arr[dt.Columns.IndexOf(ModelAttributeTable.MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(ModelAttributeTable.MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(ModelAttributeTable.MEMBER_IDMODEL)] = m_IDModel;
			arr[dt.Columns.IndexOf(ModelAttributeTable.MEMBER_DESCRIPTION)] = m_Description;
		}
		
		protected override void UpdateMemberFinished()
		{
		}

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
            }
        }

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only a recursive call reaches the child maps; this object has no lazy properties of
			// its own, since SupportLazyLoading returns false.
			if (recursive)
			{
				if (m_ModelAttributeTableMaps != null)
				{
					m_ModelAttributeTableMaps.UnloadLazyProperties(true);
				}
			}
		}
		
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
            {
				// Only checked-out or new objects are saved, and a failed Update returns false
				// before any child is touched.
				if (IsCheckedout || IsNew)
				{
                    if (!Update(throwException)) return false;
				}

				if(recursive)
				{		
					if (m_ModelAttributeTableMaps != null)
					{
						// Child maps are written only if they were loaded, and the first child
						// failure ends the walk with false.
						if(!m_ModelAttributeTableMaps.UpdateChilds(recursive, throwException)) return false;
					}					
				}	
			}
			// An invalid object skips both steps and still reports success.
			return true;
		}
		
		//********
		// PROPERTIES *
		//********
		
        public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		
		//PARENT
		
		public ModelAttributeTables Parent
		{
			get
			{	
				OnAccess();
				return (ModelAttributeTables) m_Parent;
			}
		}

		//HISTORY
        
        /// <summary>
        /// Get all history of 
        /// </summary>
        /// <returns><see cref="ModelAttributeTableHistories"/></returns>
		public ModelAttributeTableHistories History
        {
			get
            {
				// A new history collection is created through the factory on every read and is not
				// stored on this object.
				ModelAttributeTableHistories hists = this.Root().Factory.CreateModelAttributeTableHistories(this.Root(), this);                
                return hists;
			}
		}

		//MEMBERS
		
		public string Name
		{
			get
			{                
				OnAccess();
                return m_Name;
			}
			set
            {
                // OnAccess runs only when the root allows it, and the field changes and is marked
                // changed only if CanChange(true) agrees; otherwise the value is dropped without
                // error.
                if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					m_Name = value; SetChanged();
				}                
			}
		}


		public System.Guid IDModel
		{
			get
			{                
				OnAccess();
                return m_IDModel;
			}
			set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					m_IDModel = value; SetChanged();
				}
			}
		}


		public AlnoLix.Tree.Model Model
		{
			get
			{
				// An empty IDModel means no model, so null is returned without any lookup.
				if(m_IDModel != System.Guid.Empty)
				{
					// The cache is tried first, and only an object of type Model is accepted;
					// anything else falls through to a query.
					ITreeBase cached = this.Root().Cache.GetObject(m_IDModel);
					if (cached is AlnoLix.Tree.Model)
						return (AlnoLix.Tree.Model) cached;

					// The query collection gets no parent and takes this object's read-only flag.
					Models models = this.Root().Factory.CreateModels(null, this.IsReadOnly);
					// The Guid is upper-cased to build the ID filter, and the result is then taken
					// from the collection by that key.
					models.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
					return models[m_IDModel];
				}
				else
					return null;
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
                if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					m_Description = value; SetChanged();
				}
			}
		}

		//CONTAINERS
		
		public ModelAttributeTableMaps ModelAttributeTableMaps
		{
			get
			{			
				if(m_ModelAttributeTableMaps == null)
				{
					// While the object has no ID this returns null; once it has one, the maps are
					// created once and kept until Clear.
					if (this.Identification() != System.Guid.Empty)
					{
						m_ModelAttributeTableMaps = this.Root().Factory.CreateModelAttributeTableMaps(this, this.IsReadOnly);
                        // Child rows are filtered by this object's upper-cased ID, and the second
                        // argument is !IsNew, so it is false for a new object.
                        m_ModelAttributeTableMaps.Init(DataObjectBase.WC_PREFIX + "IDModelAttribueTable='" + this.Identification().ToString().ToUpper()+"'", !this.IsNew);
					}
				}
				return m_ModelAttributeTableMaps;
			}
		}
		
	}

#endregion
}
