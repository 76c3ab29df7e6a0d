/*
 * Collection of import/export entries belonging to a ModelTable, keyed by Guid. It follows the
 * same CreateMember, Add and RummageTrashcan flow as the other DataCollectionBase collections and
 * also offers lookup by name: the string indexer and ContainsName both go through a private linear
 * scan that compares names without regard to case. Add stamps each new member with the parent's
 * identification as IDModelTable, so members created here point back at the owning table.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree

{
	// Model import_export collection object

	[Serializable]
	public class ModelImportExports : DataCollectionBase<ModelImportExport>

	{
		///<summary>Called in RummageTrashcan to maintain TrashCan</summary> 
		protected internal ModelImportExports(DataObjectBase Parent, bool ReadOnly): base (Parent,ReadOnly)
		{
		}

		/// <summary>Returns a collection of all deleted objects</summary> 
		public ModelImportExports RummageTrashcan()
		{

			CheckTimeStamp();
			OnAccess();

			ModelImportExports col = new ModelImportExports(null, true);
			col.IsTrash = true;
			col.Root(this.Root());						
			col.WhereClause = WhereClause;

			foreach (KeyValuePair<System.Guid , ModelImportExport> kvp in TrashCan)
			{
				if (kvp.Value != null) col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}

			if (col.Count==0)
			{
				try
				{
					col.Refresh(true);

					foreach (ModelImportExport o in col)
					{
						TrashCan[o.Identification()] = o;
					}
				}
				catch (Exception e)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e, (string)null);
				}
			}
			
			if (col.Count == 0) return null;

			return col;
		}

		/// <summary>Gets the specific ModelImportExport specified by name</summary> 
		/// <param name="memberName">memberName: Name as string</param> 
		public ModelImportExport this[string memberName]
		{
			get{
			CheckTimeStamp();
			OnAccess();
			ModelImportExport o = Name(memberName);
			// A missing name gives null, unless the root's IndexerThrowsException flag is set;
			// then MemberDoesNotExistOrIsNotAccessibleException is raised with the object type and
			// the requested name.
			if (o == null && Root().IndexerThrowsException)
				throw (new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName));
			return o;
			}
		}

		/// <summary>Checks if the collection contains a modelimportexport with the specified name</summary> 
		/// <param name="name">name</param> 
		public bool ContainsName(string name)
		{
			// ContainsName follows the same case-insensitive rule, and a null name returns false.
			return !(Name(name) == null);
		}
 
		 
		private ModelImportExport Name(string membername)
		{
			
			if (membername == null) return null;

			// Names are compared after ToUpper on both sides, so "Sales" finds a member named
			// "SALES". The first match in enumeration order wins, and null members or null names
			// are passed over.
			foreach (ModelImportExport o in this)
			{
				if (o != null)
				if (o.Name != null)
					if (o.Name.ToUpper().Equals( membername.ToUpper())) return o; 
			}
			return null;
		}

		/// <summary>Gets the name of the collection type</summary> 	
		public override string ObjectType()
		{
			return "ModelImportExport";
		}

		/// <summary>Gets the identification column</summary> 
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		/// <summary>		
		/// Gets the parent ModelTable
		/// </summary>
		internal ModelTable Parent
		{
			get
			{
				// The cast requires the owning object to be a ModelTable; any other parent type
				// makes this getter throw InvalidCastException.
				return (ModelTable)(ParentObject);
			}
		}

		/// <summary>Do not call this function directly</summary> 
		protected internal override ModelImportExport CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ModelImportExport o = Root().Factory.CreateModelImportExport(id, this, IsReadOnly);
			 
			if (o != null && o.IsValid == false && o.IsCheckedout == false)
			{
				o.Refresh(dr);
			}

			try
			{
				global::AlnoLix.ServerAPI.Database.EObjectStatus status = (global::AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(status,false);
				o.PostInitialize();
			}
			catch(Exception){};

			return o;
		}

		/// <summary>Adds a modelimportexport</summary> 
		public ModelImportExport Add()
		{	
			return Add(Guid.NewGuid());
		}
		/// <summary>Adds a modelimportexport</summary> 
		public ModelImportExport Add(Guid id)
		{	
			OnAccess();
			ModelImportExport o = null;
			if (this.IsReadOnly == false)
			{
			o = Root().Factory.CreateModelImportExport(id,this,this.IsReadOnly);
			if (o != null)
			{
				o.InitStatus(global::AlnoLix.ServerAPI.Database.EObjectStatus.Inserted,true);

				// The foreign key is set after InitStatus marks the object Inserted and before
				// PostInitialize and AddMemberToCollection run.
				o.IDModelTable = this.ParentObject.Identification();
				o.PostInitialize();
				AddMemberToCollection(o);
			} 
			}
			else
			{
				throw(new CollectionIsReadOnlyException(ObjectType())); 
			}
			return o;
		}
	}

}
