/*
 * Typed collection of ModelDocumentationExcelStep members owned by a ModelDocumentationExcel.
 * Members are looked up by Guid in the base class or by name ignoring case. Rows become members
 * through CreateMember, which takes each member's status from the row. Add creates new steps and
 * links them to the owning object. RummageTrashcan collects deleted steps into a separate
 * read-only collection. Check-out is enabled for this type.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Xml.Serialization;

	using ZalneZa.Common;
	using AlnoLix.Tree;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools;
	using ZalneZa.Common.Application;

	public class  ModelDocumentationExcelSteps : DataCollectionBase<ModelDocumentationExcelStep> 
	{
		//-------------------------------------------------------------------------------------

		protected internal ModelDocumentationExcelSteps(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Returns null rather than an empty collection when no trashed step is found, either in
		/// memory or after a database refresh.
		/// </summary>
		public ModelDocumentationExcelSteps RummageTrashcan()
		{
			// This can/will only rummage the Trashcan when this Indexer is actually a Trashcan
			CheckTimeStamp();
			OnAccess();

			// The temporary trash collection shares this collection's root and where clause, so
			// the refresh runs with the same filter.
			ModelDocumentationExcelSteps tempCollection = new ModelDocumentationExcelSteps(null, true);
			tempCollection.IsTrash = true;
			tempCollection.Root(this.Root());
			tempCollection.WhereClause = this.WhereClause;

			foreach (System.Collections.Generic.KeyValuePair<Guid, ModelDocumentationExcelStep> trashcanEntry in this.TrashCan)
			{
				if (trashcanEntry.Value != null)
					tempCollection.InnerDictionary.Add(trashcanEntry.Value.Identification(), trashcanEntry.Value);
			}

			if (tempCollection.Count == 0)
			{
				//  We didn't find anything, but let's try again (by refreshing from data base and see if there is something in there we dont already have)
				try
				{
					// Steps found by the refresh are copied into this TrashCan for later calls.
					// Exceptions are only logged.
					tempCollection.Refresh(true);
					foreach(ModelDocumentationExcelStep member in tempCollection)
						this.TrashCan[member.Identification()] = member;
				}
				catch (Exception e)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e, null);
				}
			}

			if (tempCollection.Count == 0)
				return null;

			return tempCollection;		
		}

		/// <summary>
		/// Compares upper-cased names, so "Sheet" matches "SHEET". The first match wins, and a null
		/// name finds nothing.
		/// </summary>
		private ModelDocumentationExcelStep Name(string membername)
		{
			if (membername == null)
				return null;

			foreach(ModelDocumentationExcelStep member in this)
				if(member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
					return member;

			return null;
		}

		public ModelDocumentationExcelStep this[string memberName] 
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				ModelDocumentationExcelStep result = Name(memberName);
				// A missing name returns null unless the root makes indexers throw.
				if (result == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);

				return result;
			}
		}

		public bool ContainsName(string name)
		{		
			return (Name(name) != null);
		}

		//*************************************************************************************
		// Implementation and supporting stuff (normally not accessed from client code)
		//*************************************************************************************
		public override string ObjectType()
		{
			return "ModelDocumentationExcelStep";
		}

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
		/// Casts the owning object to ModelDocumentationExcel, so the cast throws if the owner is
		/// of another type.
		/// </summary>
		internal ModelDocumentationExcel Parent
		{
			get { return (ModelDocumentationExcel) ParentObject; }
		}

		protected internal override ModelDocumentationExcelStep CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());

			ModelDocumentationExcelStep member = Root().Factory.CreateModelDocumentationExcelStep(id, this, this.IsReadOnly);
			if(member != null)
			{
				// Row data is applied only to a member that is neither valid nor checked out, so a
				// checked-out step keeps its local edits.
				if (!member.IsValid && !member.IsCheckedout)
					member.Refresh(dr);
			}

			try{
				// The row's StampStatus integer is cast to EObjectStatus. If the column is missing
				// or holds DBNull, the exception is swallowed and the member is returned without
				// InitStatus or PostInitialize.
				EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				member.InitStatus(status, false);
				member.PostInitialize();
			} catch (Exception){
				// Problem with assignment so ignore (old version)
			}

			return member;
		}

		public ModelDocumentationExcelStep Add()
		{
			return Add(Guid.NewGuid());
		}

		public ModelDocumentationExcelStep Add(Guid id)
		{
			OnAccess();
			ModelDocumentationExcelStep item = null;

			// A read-only collection throws instead of adding. If the factory returns null, Add
			// returns null.
			if (!IsReadOnly)
			{
				ModelDocumentationExcelStep tmp = Root().Factory.CreateModelDocumentationExcelStep(id, this, this.IsReadOnly);
				if(tmp != null)
				{
					tmp.InitStatus(EObjectStatus.Inserted, true);
					// The new step takes the owning object's ID before PostInitialize, so Add
					// needs a collection that has a parent.
					tmp.IDModelDocumentationExcel = ParentObject.Identification();
					tmp.PostInitialize();
					AddMemberToCollection(tmp);
					item = tmp;
				}
			}
			else
				throw new CollectionIsReadOnlyException(this.ObjectType());

			return item;
		}
	}
}
