/*
 * Keeps the user settings that belong to a reporting book as a collection keyed by Guid.
 * CreateMember builds members from database rows, and Add creates new ones marked Inserted and
 * linked to the parent's ID. RummageTrashcan returns a read-only trash collection taken from the
 * shared TrashCan, reloading it from the database when TrashCan has no entries, and gives null if
 * it is still empty.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.RequestHandling;
using AlnoLix.TreeAPI;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{

		/// <summary>
		/// ReportingBookUserSetting (Collection)
		/// <para>
		/// 
		/// </para>
		/// </summary>
		public class ReportingBookUserSettings : DataCollectionBase<ReportingBookUserSetting>
		{




			/// <summary>
			/// Retrieves the latest version of Items in the in Memory Trashcan from the database. This version of the Item is kept in memory under the Item's LiveCycle
			/// </summary>
			public ReportingBookUserSettings RummageTrashcan()
			{

				CheckTimeStamp();
				OnAccess() ;
				// No parent and ReadOnly true: the result cannot take new members through Add.
				ReportingBookUserSettings refreshCollection = new ReportingBookUserSettings(null, true) ;
				refreshCollection.IsTrash = true ;
				refreshCollection.Root(Root());
				refreshCollection.WhereClause = WhereClause;
				// Null entries are skipped; the copied members are the same objects held in
				// TrashCan.
				foreach (System.Collections.Generic.KeyValuePair<Guid, ReportingBookUserSetting > entry in TrashCan)
				{
					if (entry.Value != null)
					{
						ReportingBookUserSetting member = entry.Value;
						refreshCollection.InnerDictionary.Add(member.Identification(), member);
					}
				}

				// If No Items are in the trashcan the collection should be loaded from the database
				if (refreshCollection.Count == 0)
				{
					try
					{
						// A failing Refresh is logged and swallowed, leaving the collection empty,
						// so the method returns null.
						refreshCollection.Refresh(true);
						foreach (ReportingBookUserSetting member in refreshCollection)
						{
							// The indexer overwrites any existing entry with the same ID instead
							// of throwing.
							TrashCan[member.Identification()] = member;
						}
					}
					catch (Exception exc)
					{
						ApplicationContext.Log.Error(GetType(),exc );
					}
				}
				// Callers get null, not an empty collection, when nothing was found.
				if (refreshCollection.Count == 0)
					return null;
				return refreshCollection;
			}



			#region Custom Tag
			#endregion Custom Tag

			#region CollectionBase
            protected internal ReportingBookUserSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
			{
			}
            public override string ObjectType() { return "ReportingObjectUserSetting" ; }

            internal override string IdentificationColumn() { return "ID" ; }

            internal override bool IsSsoMember() { return false ; }

            internal override bool MultipleParentType() { return true ; }
            internal override bool CheckoutEnabled() { return true ; }
            internal ReportingBook Parent
			{
				get
				{
					return (ReportingBook)ParentObject;
				}
			}

            protected internal override ReportingBookUserSetting CreateMember(DataRow dr)
			{
				// The Guid constructor throws on a malformed ID before the factory is called.
				Guid ID = new Guid(dr[IdentificationColumn()].ToString()) ;
				ReportingBookUserSetting newMember = Root().Factory.CreateReportingBookUserSetting(ID, this, IsReadOnly) ;
				// Members that are already valid or checked out are not refreshed from this row,
				// so their in-memory state is kept.
				if ((newMember != null) && (!newMember.IsValid) && (!newMember.IsCheckedout))
					newMember.Refresh(dr);
				try
				{
					// A missing or non-numeric StampStatus throws here; the catch hides it and
					// returns the member without status or PostInitialize.
					EObjectStatus objectStatus = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
					newMember.InitStatus(objectStatus, false);
					newMember.PostInitialize();
				}
				catch (Exception)
				{
				}
				return newMember ;
			}
						/// <summary>
			/// Adds a new ReportingBookUserSetting.
			/// </summary>
			public ReportingBookUserSetting Add()
			{
				return Add(Guid.NewGuid()) ;
			}
			/// <summary>
			/// Adds a new ReportingBookUserSetting with a predefined Id.
			/// </summary>
			public ReportingBookUserSetting Add(Guid id)
			{
				OnAccess();
				ReportingBookUserSetting returnMember = null ;
				if (!IsReadOnly)
				{
					// A null from the factory leaves the collection unchanged and returns null.
					ReportingBookUserSetting newMember = Root().Factory.CreateReportingBookUserSetting(id, this, IsReadOnly) ;
					if (newMember != null)
					{
						// Order is status first, then IDFolderReport set to the parent book's ID,
						// then PostInitialize, and only then the member is added.
						newMember.InitStatus(EObjectStatus.Inserted, true);
						newMember.IDFolderReport = ParentObject.Identification();

						newMember.PostInitialize();
						AddMemberToCollection(newMember) ;
						returnMember = newMember ;
					}
				}
				else
				{
					throw new CollectionIsReadOnlyException(ObjectType());
				}
				return returnMember;
			}
			#endregion CollectionBase


		}

}
