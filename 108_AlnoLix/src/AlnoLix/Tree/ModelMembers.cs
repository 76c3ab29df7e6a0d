using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataCollectionBase implementation of ModelMembers.
	/// A collection of elements of type ModelMember
	/// </summary>
	public class ModelMembers : DataCollectionBase<ModelMember>
	{
		
		#region internal implementations
		
		protected internal ModelMembers(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly){}
		

		/// <summary>
		/// Returns deleted members as a new read-only trash collection, or null when there are
		/// none.
		/// </summary>
		public ModelMembers RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The copy has no parent object but shares this root and where clause, so its Refresh
			// queries the same scope in trash mode.
			ModelMembers cl = new ModelMembers(null, true);
			cl.IsTrash = true;
			cl.Root(this.Root());
			cl.WhereClause = this.WhereClause;
			// Cached trash entries are used first; entries with a null value are skipped.
			foreach(System.Collections.Generic.KeyValuePair<Guid, ModelMember> kv in TrashCan)
			{
				if(kv.Value != null)
					cl.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
			}
			// Only when the cache gave nothing is the database asked; results are stored back into
			// TrashCan for later calls.
			if(cl.Count == 0)
			{
				// re-refresh trashcan
				try
				  {
				  	cl.Refresh(true);
					foreach(ModelMember or in cl)
						TrashCan[or.Identification()] = or;
				  } catch(Exception exc){ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), exc, null);}
			}
			if(cl.Count == 0)
				return null;
			return cl;
		} // RummageTrashcan() 
		
		
		/// <summary>
		/// Looks up by name, ignoring case; returns null for no match unless the root is set to
		/// throw.
		/// </summary>
		public ModelMember this[string memberName]
		{
			get
			{
			    this.CheckTimeStamp();
				this.OnAccess();
				ModelMember item = Name(memberName);
				if(item == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return item;
			}
		} // this[string memberName]
		
		/// <summary>
		/// returns true if a ModelMember contained in the collection has the specified name.
		/// </summary>
		public bool ContainsName(string name)
		{
			return (Name(name) != null);
		} // ContainsName
		
		/// <summary>
		/// returns the ModelMember with the specified name, if it exists; else returns null.
		/// the comparison is done by ignoring the case.
		/// </summary>
		private ModelMember Name(string membername)
		{
		  // Linear scan; with names differing only in case, the first member found wins. A null
		  // name never matches.
		  if(membername == null) return null;
		  	foreach(ModelMember m in this)
		  		if(m!= null && m.Name != null && m.Name.ToUpper().Equals(membername.ToUpper()))
		  			return m;
		  return null;
		} // Name
		
		public override string ObjectType()
		{
			return "ModelMember";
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
		
		internal ModelDimension Parent
		{
			
			get
			{
				return (ModelDimension)this.ParentObject;
			}
		} // Parent
		
		/// <summary>
		/// Builds a member from a row; an already valid or checked-out object keeps its state
		/// instead of being refreshed from the row.
		/// </summary>
		protected internal override ModelMember CreateMember(System.Data.DataRow dr)
		{
			Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelMember mod = this.Root().Factory.CreateModelMember(ID, this, this.IsReadOnly);
			if(mod != null && !mod.IsValid && !mod.IsCheckedout)
			   	mod.Refresh(dr);
			try{
			    // A missing or unreadable StampStatus is swallowed, which also skips
			    // PostInitialize.
			    AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
			    mod.InitStatus(status, false);
			    mod.PostInitialize();
			} catch(Exception){}
			return mod;
		}
		
		#endregion // internal implementations
		
		#region public methods
			
		public ModelMember Add()
		{
			return this.Add(Guid.NewGuid());
		} // Add()
		
		/// <summary>
		/// Creates a new member marked Inserted with IDModelDimension from the parent; throws when
		/// read-only, returns null if the factory gives nothing.
		/// </summary>
		public ModelMember Add(Guid id)
		{
			this.OnAccess();
			ModelMember item = null;
			if (this.IsReadOnly == false)
			{
				ModelMember m = this.Root().Factory.CreateModelMember(id, this, this.IsReadOnly);
				if (m!= null)
				{
					// set transient properties
					m.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
					
					// set the parent
					m.IDModelDimension = this.ParentObject.Identification();
					
					// post init
					m.PostInitialize();
					this.AddMemberToCollection(m);
					item = m;
				}
			}
			else throw new CollectionIsReadOnlyException("ModelMember");
			return item;
		} // Add(id : Guid)
		#endregion // public methods
		
	} // ModelMembers
} // AlnoLix.Tree
