/*
 * Holds the replication variable sets owned by a Model. CreateMember builds each set from a
 * DataRow through the root's factory. Add creates new sets with status Inserted and links them to
 * the parent model through IDModel. The string indexer and ContainsName look sets up by name,
 * ignoring case. RummageTrashcan returns a separate read-only view of trashed sets, filled from
 * the TrashCan cache or, when that yields nothing, by a refresh.
 */
using System;
using AlnoLix.Globalization;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database.Statements;
using AlnoLix.ServerAPI.Database.Utility;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataCollectionBase implementation of ModelReplicationVariableSets.
	/// A collection of elements of type ModelReplicationVariableSet
	/// </summary>
	public class ModelReplicationVariableSets : DataCollectionBase<ModelReplicationVariableSet>
	{
		
		#region internal implementations
		
		protected internal ModelReplicationVariableSets(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly){}
		

		public ModelReplicationVariableSets RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view has a null parent and is read-only, so Add on it throws before
			// reaching ParentObject. It reuses this collection's root and where clause.
			ModelReplicationVariableSets cl = new ModelReplicationVariableSets(null, true);
			cl.IsTrash = true;
			cl.Root(this.Root());
			cl.WhereClause = this.WhereClause;
			foreach(System.Collections.Generic.KeyValuePair<Guid, ModelReplicationVariableSet> kv in TrashCan)
			{
				if(kv.Value != null)
					cl.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
			}
			// The view falls back to Refresh(true) only when TrashCan gave no non-null entry. The
			// results are stored back into TrashCan, and any exception is logged, leaving the view
			// empty so that null is returned.
			if(cl.Count == 0)
			{
				// re-refresh trashcan
				try
				  {
				  	cl.Refresh(true);
					foreach(ModelReplicationVariableSet or in cl)
						TrashCan[or.Identification()] = or;
				  } catch(Exception exc){ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), exc, null);}
			}
			if(cl.Count == 0)
				return null;
			return cl;
		} // RummageTrashcan() 
		
		
		public ModelReplicationVariableSet this[string memberName]
		{
			get
			{
			    this.CheckTimeStamp();
				this.OnAccess();
				ModelReplicationVariableSet item = Name(memberName);
				// When IndexerThrowsException is off on the root, a missing name yields null. When
				// it is on, MemberDoesNotExistOrIsNotAccessibleException is thrown.
				if(item == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return item;
			}
		} // this[string memberName]
		
		/// <summary>
		/// returns true if a ModelReplicationVariableSet contained in the collection has the specified name.
		/// </summary>
		public bool ContainsName(string name)
		{
			// Unlike the indexer, ContainsName calls Name directly, without CheckTimeStamp or
			// OnAccess.
			return (Name(name) != null);
		} // ContainsName
		
		/// <summary>
		/// returns the ModelReplicationVariableSet with the specified name, if it exists; else returns null.
		/// the comparison is done by ignoring the case.
		/// </summary>
		private ModelReplicationVariableSet Name(string membername)
		{
		  if(membername == null) return null;
		  	// Both sides are upper-cased with the current culture, so "Sales" matches "SALES". The
		  	// first match in enumeration order wins, and items with a null Name are skipped.
		  	foreach(ModelReplicationVariableSet m in this)
		  		if(m!= null && m.Name != null && m.Name.ToUpper().Equals(membername.ToUpper()))
		  			return m;
		  return null;
		} // Name
		
		public override string ObjectType()
		{
			return "ModelReplicationVariableSet";
		} // ObjectType
		
		internal override string IdentificationColumn()
		{
			return "ID";
		} // IdentificationColumn
		
		internal override bool IsSsoMember(){
			return false;
		} // IsSsoMember
		
		internal override bool MultipleParentType(){
			return true;
		} // MultipleParentType
		
		internal override bool CheckoutEnabled(){
			return true;
		}
		
		internal Model Parent
		{
			
			get
			{
				// This is a plain cast: a parent that is not a Model throws InvalidCastException,
				// and a null parent gives null.
				return (Model)this.ParentObject;
			}
		} // Parent
		
		protected internal override ModelReplicationVariableSet CreateMember(System.Data.DataRow dr)
		{
			Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelReplicationVariableSet mod = this.Root().Factory.CreateModelReplicationVariableSet(ID, this, this.IsReadOnly);
			// Already valid or checked-out instances are not overwritten by the row. A missing or
			// invalid StampStatus is caught, and the set is returned without InitStatus and
			// PostInitialize.
			if(mod != null && !mod.IsValid && !mod.IsCheckedout)
			   	mod.Refresh(dr);
			try{
			    AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
			    mod.InitStatus(status, false);
			    mod.PostInitialize();
			} catch(Exception){}
			return mod;
		}
		
		#endregion // internal implementations
		
		#region public methods
			
		public ModelReplicationVariableSet Add()
		{
			return this.Add(Guid.NewGuid());
		} // Add()
		
		public ModelReplicationVariableSet Add(Guid id)
		{
			this.OnAccess();
			ModelReplicationVariableSet item = null;
			if (this.IsReadOnly == false)
			{
				// Status Inserted, the IDModel link and PostInitialize are all applied before
				// AddMemberToCollection, so the set is complete when it joins the collection. A
				// null from the factory leaves the collection unchanged and returns null.
				ModelReplicationVariableSet m = this.Root().Factory.CreateModelReplicationVariableSet(id, this, this.IsReadOnly);
				if (m!= null)
				{
					// set transient properties
					m.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					
					// set the parent
					m.IDModel = this.ParentObject.Identification();
					
					// post init
					m.PostInitialize();
					this.AddMemberToCollection(m);
					item = m;
				}
			}
			else throw new CollectionIsReadOnlyException("ModelReplicationVariableSet");
			return item;
		} // Add(id : Guid)
		#endregion // public methods
		
	} // ModelReplicationVariableSets
} // AlnoLix.Tree
