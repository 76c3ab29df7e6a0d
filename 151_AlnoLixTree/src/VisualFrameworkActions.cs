/*
 * A typed collection of VisualFrameworkAction objects on top of DataCollectionBase, held in the
 * inherited dictionary keyed by Guid. Members are reached by Guid, by position or by
 * case-insensitive name, and the Guid, name and enumerator paths call CheckTimeStamp and OnAccess
 * before reading. CreateMember turns a DataRow into a member through the root's factory, and Add
 * creates new members in the Inserted state linked to the parent subsystem. RummageTrashcan builds
 * a separate read-only collection from the trashcan and loads it from the database when the
 * trashcan is empty.
 */
using System;using System.Collections;using System.Data;using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	public class VisualFrameworkActions : AlnoLix.Tree.DataCollectionBase
	{
		protected internal VisualFrameworkActions(DataObjectBase Parent, bool ReadOnly):base(Parent, ReadOnly){}

		#region Indexers

		/// <summary>
		/// Indexer (Key) Get-property of the VisualFrameworkActions collection
		/// </summary>
		/// <param name="key">Key of the requested VisualFrameworkAction</param>
		/// <returns>Reference to requested VisualFrameworkAction</returns>
		public VisualFrameworkAction this[Guid key]
		{
			get
			{
				CheckTimeStamp (); // check if the time stamp for select actions is still up-to-date
				OnAccess ();       // sign access to this group			
				// try to get object from hash table
				object obj = m_diction[key];
				if (obj == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (VisualFrameworkAction) obj;
			}
		}

		/// <summary>
		/// Without an order list, the enumerator is walked with a counter that starts at -1, so
		/// Index 0 returns the first entry and Index 2 the third; an index past the end returns
		/// null. With an order list, the position is looked up there and resolved through the Guid
		/// indexer.
		/// </summary>
		public new VisualFrameworkAction this[int Index]
		{
			get
			{
				int i = -1;
				VisualFrameworkAction visualFrameworkAction = null;
				if (m_orderlist == null)
				{
					VisualFrameworkActionsEnumerator enumerator = GetEnumerator();
					while (enumerator.MoveNext())
					{
						i++;
						visualFrameworkAction = enumerator.Current;
						if (i == Index)
						{
							return visualFrameworkAction;
						}
					}
				}
				else 
				{
					// Every dictionary member not yet listed is appended under key Count, so new
					// positions continue 0, 1, 2 in dictionary enumeration order, and members
					// already listed keep their positions.
					if (Index >= m_orderlist.Count)	// asked for invalid index
					{
						foreach (DictionaryEntry diction in m_diction)
						{
							DataObjectBase dataObjectBase    = (DataObjectBase)diction.Value;
							Guid id	= dataObjectBase.Identification();
							if (!m_orderlist.ContainsValue(id))
							{
								m_orderlist.Add(m_orderlist.Count, dataObjectBase.Identification());
							}
						}
					}
					// If the list is still too short after appending, control falls through and
					// null is returned.
					if (Index < m_orderlist.Count ) //found in orderlist
					{
						Guid id = m_orderlist[Index];
						// Going through the Guid indexer runs the time stamp check and access
						// marking, and it throws for a missing member when IndexerThrowsException
						// is set.
						return this[id];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Private helper method for getting actions 
		/// </summary>
		/// <param name="membername">Name of the requested action</param>
		/// <returns>The action with this name or null</returns>
		private VisualFrameworkAction Name(string membername)
		{
			// Default return value is null
			VisualFrameworkAction visualFrameworkAction = null;

			// A null name returns null without enumerating the collection.
			if(membername == null) return null;

			// Build Enumerator
			VisualFrameworkActionsEnumerator enumerator = GetEnumerator();
			
			// Look for name
			while (enumerator.MoveNext())
			{
				visualFrameworkAction = enumerator.Current;
				// Both sides are upper-cased, so "Save" matches "SAVE". Members whose Name is null
				// are skipped, and the first match in enumeration order wins.
				if (visualFrameworkAction != null && visualFrameworkAction.Name != null
					&& visualFrameworkAction.Name.ToUpper().Equals(membername.ToUpper()))
					return visualFrameworkAction;
			}
			return null;
		}

		/// <summary>
		/// An unknown or null name gives null, or an exception when the root's
		/// IndexerThrowsException is set.
		/// </summary>
		public VisualFrameworkAction this[string memberName]
		{
			get 
			{
				CheckTimeStamp (); // check if the time stamp for select actions is still up-to-date
				OnAccess ();       // sign access to this group
				VisualFrameworkAction visualFrameworkAction = Name(memberName);
				if(visualFrameworkAction == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				}
				return visualFrameworkAction;
			}
		}
		
		/// <summary>
		/// Calls Name directly instead of the name indexer, so it never throws for an unknown name.
		/// </summary>
		public bool ContainsName(string name)
		{
			// linear search because of Refresh
			return Name(name) != null;
		}

		#endregion

		#region Class implementation
		public VisualFrameworkActions.VisualFrameworkActionsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			// The base enumerator yields DictionaryEntry items, and the wrapper returns their
			// Value as a typed action.
			return new VisualFrameworkActionsEnumerator(base.GetEnumerator());
		}
		public AlnoLix.Tree.VisualFrameworkActions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash collection has no parent and is read-only. It shares this collection's
			// root and where clause, so a refresh selects the same scope in trash mode.
			VisualFrameworkActions actions = new VisualFrameworkActions(null, true);
			actions.m_isTrash = true;
			actions.Root(Root());
			actions.m_WhereClause = m_WhereClause;
			foreach(DictionaryEntry value in m_trashcan)
			{
				VisualFrameworkAction action = (VisualFrameworkAction) value.Value;
				if (action != null)
					actions.m_diction.Add(action.Identification(), action);
			}
			// When the trashcan holds nothing, Refresh(true) loads the trash, and each loaded
			// member is stored back in m_trashcan under its identification so that later calls can
			// serve it from memory. Errors are logged and swallowed, which leads to a null result.
			if (actions.Count == 0)
			{
				try
				{
					actions.Refresh(true);
					foreach (DataObjectBase dataObjectBase in actions)
					{
						m_trashcan[dataObjectBase.Identification()] = dataObjectBase;
					}
				}
				catch (System.Exception e)
				{
					AlnoLix.Tools.Log.LOG.WriteError(e);
				}
			}
			// Callers get null rather than an empty collection.
			if (actions.Count == 0) return null;
			return actions;
		}
		public override string ObjectType()
		{
			return "VisualFrameworkAction";
		}
		internal override string IdentificationColumn() {return "ID";}
		internal override bool IsSsoMember(){return false;}
		internal override bool MultipleParentType() {return true;}
		internal override bool CheckoutEnabled() {return true;}
		new internal AlnoLix.Tree.VisualFrameworkSubSystem	Parent{get{return (AlnoLix.Tree.VisualFrameworkSubSystem)m_Parent;}}
		#endregion
		#region Enumerator
		/// <summary>
		/// Enumerator of VisualFrameworkActions for easier programming
		/// </summary>		
		/// <remarks>
		/// An enumerator allows 
		/// 
		///		foreach (VisualFrameworkAction obj in collection) { }
		///	
		/// </remarks>
		public class VisualFrameworkActionsEnumerator 
		{
			private IEnumerator baseEnumerator;

			public VisualFrameworkActionsEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}


			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public VisualFrameworkAction Current
			{
				get
				{
					object o = baseEnumerator.Current;
					return (VisualFrameworkAction) ((DictionaryEntry) o).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
        /// <summary>
        /// The ID column is parsed as a Guid, so a malformed value throws. The returned object is
        /// refreshed from the row only when it is not valid and not checked out, so a checked-out
        /// object keeps its edits. Any exception while reading StampStatus or initialising is
        /// swallowed, and the object is then returned without status or PostInitialize.
        /// </summary>
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            var action = Root().Factory.CreateVisualFrameworkAction(id, this, IsReadOnly);
            if (action != null && !action.IsValid && !action.IsCheckedout)
                action.Refresh(dr);
            try
            {
                var status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                action.InitStatus(status, false);
                action.PostInitialize();
            }
            catch (Exception)
            {
            }
            return action;
        }

        public VisualFrameworkAction Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException, and a null from the factory
        /// gives null. The steps run in order: status Inserted, link to parent, PostInitialize,
        /// then the member is added to the collection.
        /// </summary>
        public VisualFrameworkAction Add(Guid id)
        {
            OnAccess();
            VisualFrameworkAction newObject = null;
            if (!IsReadOnly)
            {
                var action = Root().Factory.CreateVisualFrameworkAction(id, this, IsReadOnly);
                if (action != null)
                {
                    action.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    // Links the new action to the owning subsystem by storing the parent's
                    // identification, so m_Parent must be set at this point.
                    action.IDVisualFrameworkSubSystem = m_Parent.Identification();
                    action.PostInitialize();

                    AddMemberToCollection(action);
                    newObject = action;
                }//if
            }//if
            else throw new CollectionIsReadOnlyException(this.ObjectType());
            return newObject;
        }
	}
}
