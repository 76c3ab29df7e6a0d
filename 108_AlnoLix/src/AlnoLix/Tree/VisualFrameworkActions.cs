using System;
using System.Collections.Concurrent;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.Data;
using System.Collections.Generic;
using ZalneZa.Common.Application;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of VisualFrameworkAction members that belong to one VisualFrameworkSubSystem
	/// parent, which is why new members take their subsystem key from the parent.
	/// </summary>
	public class VisualFrameworkActions : DataCollectionBase<VisualFrameworkAction>
	{

	
		//
		// only to be used within the AlnoLix.Tree namespace.
		//
		protected internal VisualFrameworkActions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}


		//
		// Access methods

		
		public VisualFrameworkActions RummageTrashcan() 
		{
			CheckTimeStamp();
			OnAccess();

			// The trash view has no parent and is read-only, so members recovered from the trash
			// cannot be added to or edited through it.
			VisualFrameworkActions newcoll = new VisualFrameworkActions(null, true);
			newcoll.IsTrash = true;

			// The trash view shares this collection's root and where clause, so a refresh selects
			// the same scope, only from deleted rows.
			newcoll.Root(this.Root());
			newcoll.WhereClause = WhereClause;

			foreach( KeyValuePair<Guid, VisualFrameworkAction> kvp in TrashCan ) 
			{
				if ( kvp.Value != null ) 
				{
					// Null entries in TrashCan are skipped, and each member is keyed by its own
					// identification.
					newcoll.InnerDictionary.Add( kvp.Value.Identification(),kvp.Value );
				}
			}
			
			// When the in-memory trash is empty, the database is asked once; the loaded members
			// are cached in TrashCan so the next call skips the query.
			if ( newcoll.Count == 0 ) 
			{
				try 
				{
					newcoll.Refresh(true);
					foreach ( VisualFrameworkAction dwobject in newcoll )
					{
						TrashCan[dwobject.Identification()] = dwobject;
					}

				}
				catch(Exception ex) 
				{
					// A failed trash query is only logged, and the caller then gets null just as
					// for an empty trash.
					ApplicationContext.Log.Error(GetType(), ex);
				}
			}

			// Callers get null rather than an empty collection when there is nothing to recover.
			if ( newcoll.Count == 0 ) 
			{
				return null;
			}
			return newcoll;
			
		}

		//
		// Get member from the collection using the name

		public VisualFrameworkAction this[string memberName] 
		{
			get 
			{
				CheckTimeStamp();
				OnAccess();

				VisualFrameworkAction member = Name(memberName); 
				// A missing name returns null unless the root is configured to throw from
				// indexers.
				if ( member == null && Root().IndexerThrowsException ) 
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return member;
			}

		}

		public bool ContainsName(string name) 
		{
			return (Name(name) != null); 
		}

		// Find Member within collection based upon the Name member variable
		private VisualFrameworkAction Name ( string membername) 
		{
			if ( membername == null ) 
			{
				return null;
			}

			foreach (VisualFrameworkAction dataobject in this) 
			{
				// Names are compared case-insensitively through ToUpper; members or names that are
				// null never match, and the first match wins.
				if ( dataobject != null && dataobject.Name != null && dataobject.Name.ToUpper().Equals(membername.ToUpper()) ) 
				{
					return dataobject;
				}
			}
			return null;
		}

		// Gets the type of the objects contained within the collection
		public override string ObjectType() 
		{
			return "VisualFrameworkAction";
		}

		// Returns the name of column containing the unique identification of the member objects.
		internal override string IdentificationColumn() 
		{
			return "ID";
		}

		// Returns TRUE if the objects/tables inherit from object/table _SsoObject.
		internal override bool IsSsoMember() 
		{
			return false;
		}

		// This flag can only be used for non-referenceobjects for parenttype to signal that 
		// multiple references/parenttypes are permitted.
		internal override bool MultipleParentType() 
		{
			return true;
		}

		// This flag determines if the checkout is permitted.
		internal override bool CheckoutEnabled() 
		{
			return true;
		}

		internal VisualFrameworkSubSystem Parent
		{
			get {return (VisualFrameworkSubSystem) ParentObject;}
		}			
	
			
	
		protected internal override VisualFrameworkAction CreateMember(DataRow dr) 
		{
			// The identification column must hold a Guid string; any other value makes the Guid
			// constructor throw.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			VisualFrameworkAction visualframeworkaction = Root().Factory.CreateVisualFrameworkAction(id, this, IsReadOnly);				
			// Rows are applied only to objects that are neither valid yet nor checked out, so
			// local edits on a checked-out member are not overwritten.
			if ( visualframeworkaction != null && !visualframeworkaction.IsValid && !visualframeworkaction.IsCheckedout ) 
			{
				visualframeworkaction.Refresh(dr);
			}

			// Rows without a StampStatus column throw here, and the empty catch turns that into a
			// plain load with no status update and no PostInitialize.
			try 
			{
				// If a stampstatus is defined then, this must be related to a stamp-refreshing and the status is updated.
				EObjectStatus stampstatus = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
				visualframeworkaction.InitStatus(stampstatus, false);
				visualframeworkaction.PostInitialize();
			}
			catch(Exception)
			{}
		
			return visualframeworkaction;
		}

		//
		// Creating a new VisualFrameworkAction and adding to the collection

		public VisualFrameworkAction Add()
		{
			return Add(Guid.NewGuid());
		}
	
		public VisualFrameworkAction Add(Guid id) 
		{	
			OnAccess();
			
			VisualFrameworkAction visualframeworkaction = null;
			// A read-only collection always throws and never creates a member.
			if ( !IsReadOnly ) 
			{
				visualframeworkaction = Root().Factory.CreateVisualFrameworkAction(id, this, IsReadOnly);				
				if ( visualframeworkaction != null ) 
				{
					visualframeworkaction.InitStatus(EObjectStatus.Inserted,true);
					// The new member is bound to the parent subsystem before PostInitialize, so it
					// is already linked when it joins the collection.
					visualframeworkaction.IDVisualFrameworkSubSystem = this.ParentObject.Identification();
					visualframeworkaction.PostInitialize();
					AddMemberToCollection(visualframeworkaction);
				}
			}
			else 
				throw new CollectionIsReadOnlyException(ObjectType());
			
			return visualframeworkaction;
		}

	}
}
