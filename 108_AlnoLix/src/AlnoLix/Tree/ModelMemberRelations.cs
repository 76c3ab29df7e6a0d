/*
 * Manages a Guid-keyed collection of relation objects. CreateMember turns each loaded DataRow into
 * an object through the root's factory, Add creates new items with status Inserted, and
 * RummageTrashcan builds a separate read-only view of trashed items. Add and RummageTrashcan call
 * OnAccess before touching members.
 */
using System;
using AlnoLix.Globalization;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database.Statements;
using AlnoLix.ServerAPI.Database.Utility;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataCollectionBase implementation of ModelMemberRelations.
	/// A collection of elements of type ModelMemberRelation
	/// </summary>
	public class ModelMemberRelations : DataCollectionBase<ModelMemberRelation>
	{
		
		#region internal implementations
		
		protected internal ModelMemberRelations(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly){}
		

		public ModelMemberRelations RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view has no parent and is read-only, so Add on it throws
			// CollectionIsReadOnlyException. It shares this collection's root and where clause.
			ModelMemberRelations cl = new ModelMemberRelations(null, true);
			cl.IsTrash = true;
			cl.Root(this.Root());
			cl.WhereClause = this.WhereClause;
			foreach(System.Collections.Generic.KeyValuePair<Guid, ModelMemberRelation> kv in TrashCan)
			{
				if(kv.Value != null)
					cl.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
			}
			// Refresh(true) runs only when TrashCan yields nothing, for example when it is empty
			// or holds only null values. The loaded items are written back into TrashCan so that
			// the next call can skip the refresh. Failures are logged and leave the view empty.
			if(cl.Count == 0)
			{
				// re-refresh trashcan
				try
				  {
				  	cl.Refresh(true);
					foreach(ModelMemberRelation or in cl)
						TrashCan[or.Identification()] = or;
				  } catch(Exception exc){ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), exc, null);}
			}
			// Returns null rather than an empty collection when nothing is found.
			if(cl.Count == 0)
				return null;
			return cl;
		} // RummageTrashcan() 
		
		public override string ObjectType()
		{
			return "ModelMemberRelation";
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
		
		protected internal override ModelMemberRelation CreateMember(System.Data.DataRow dr)
		{
			Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelMemberRelation mod = this.Root().Factory.CreateModelMemberRelation(ID, this, this.IsReadOnly);
			// The row is applied only to an object that is neither valid nor checked out, so an
			// already loaded or checked-out instance keeps its state. If StampStatus is missing or
			// cannot be converted, or the factory returned null, the exception is caught and the
			// member is returned without InitStatus and PostInitialize.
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
			
		public ModelMemberRelation Add()
		{
			return this.Add(Guid.NewGuid());
		} // Add()
		
		public ModelMemberRelation Add(Guid id)
		{
			this.OnAccess();
			ModelMemberRelation item = null;
			if (this.IsReadOnly == false)
			{
				// ParentMember is set only when the owning object is a ModelMember; otherwise the
				// new relation gets no parent link before PostInitialize runs.
				ModelMemberRelation m = this.Root().Factory.CreateModelMemberRelation(id, this, this.IsReadOnly);
				if (m!= null)
				{
					// set transient properties
					m.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					
					// set the parent
					if(ParentObject is ModelMember)
						m.ParentMember = (ModelMember)ParentObject;
					// post init
					m.PostInitialize();
					this.AddMemberToCollection(m);
					item = m;
				}
			}
			else throw new CollectionIsReadOnlyException("ModelMemberRelation");
			return item;
		} // Add(id : Guid)
		#endregion // public methods
		
	} // ModelMemberRelations
} // AlnoLix.Tree
