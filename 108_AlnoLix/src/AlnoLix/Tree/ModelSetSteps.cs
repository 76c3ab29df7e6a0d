/*
 * Holds the steps owned by a ModelSet. CreateMember builds each step from a DataRow through the
 * root's factory. Add creates new steps with status Inserted and links them to the parent through
 * IDModelSet. RummageTrashcan returns a separate read-only view of trashed steps, taken from the
 * TrashCan cache or, when that yields nothing, from a refresh.
 */
using System;
using AlnoLix.Globalization;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database.Statements;
using AlnoLix.ServerAPI.Database.Utility;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataCollectionBase implementation of ModelSetSteps.
	/// A collection of elements of type ModelSetStep
	/// </summary>
	public class ModelSetSteps : DataCollectionBase<ModelSetStep>
	{
		
		#region internal implementations
		
		protected internal ModelSetSteps(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly){}
		

		public ModelSetSteps RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view has no parent and is read-only, and it copies this collection's root
			// and where clause.
			ModelSetSteps cl = new ModelSetSteps(null, true);
			cl.IsTrash = true;
			cl.Root(this.Root());
			cl.WhereClause = this.WhereClause;
			foreach(System.Collections.Generic.KeyValuePair<Guid, ModelSetStep> kv in TrashCan)
			{
				if(kv.Value != null)
					cl.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
			}
			// The refresh runs only when no non-null cached entry was found. Loaded steps are
			// written back into TrashCan for later calls, errors are logged, and an empty view
			// leads to a null result.
			if(cl.Count == 0)
			{
				// re-refresh trashcan
				try
				  {
				  	cl.Refresh(true);
					foreach(ModelSetStep or in cl)
						TrashCan[or.Identification()] = or;
				  } catch(Exception exc){ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), exc, null);}
			}
			if(cl.Count == 0)
				return null;
			return cl;
		} // RummageTrashcan() 
		
		public override string ObjectType()
		{
			return "ModelSetStep";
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
		
		internal ModelSet Parent
		{
			
			get
			{
				// A plain cast of ParentObject to ModelSet, which throws InvalidCastException for
				// another parent type.
				return (ModelSet)this.ParentObject;
			}
		} // Parent
		
		protected internal override ModelSetStep CreateMember(System.Data.DataRow dr)
		{
			Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelSetStep mod = this.Root().Factory.CreateModelSetStep(ID, this, this.IsReadOnly);
			// A step that is already valid or checked out is not refilled from the row. A missing
			// StampStatus is caught and skips InitStatus and PostInitialize.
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
			
		public ModelSetStep Add()
		{
			return this.Add(Guid.NewGuid());
		} // Add()
		
		public ModelSetStep Add(Guid id)
		{
			this.OnAccess();
			ModelSetStep item = null;
			// A read-only collection throws CollectionIsReadOnlyException before the factory is
			// called. Otherwise the step gets status Inserted and IDModelSet from
			// ParentObject.Identification() before PostInitialize and AddMemberToCollection.
			if (this.IsReadOnly == false)
			{
				ModelSetStep m = this.Root().Factory.CreateModelSetStep(id, this, this.IsReadOnly);
				if (m!= null)
				{
					// set transient properties
					m.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					
					// set the parent
					m.IDModelSet = this.ParentObject.Identification();
					
					// post init
					m.PostInitialize();
					this.AddMemberToCollection(m);
					item = m;
				}
			}
			else throw new CollectionIsReadOnlyException("ModelSetStep");
			return item;
		} // Add(id : Guid)
		#endregion // public methods
		
	} // ModelSetSteps
} // AlnoLix.Tree
