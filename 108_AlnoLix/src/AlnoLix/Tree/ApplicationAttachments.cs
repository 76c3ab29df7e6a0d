using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
        /// <summary>
        /// Class ApplicationAttachments.
	/// @version Framework Version
	/// @stereotype collection
	/// </summary>
	public class ApplicationAttachments : DataCollectionBase<ApplicationAttachment>
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationAttachments"/> class.
		/// </summary>
		protected internal ApplicationAttachments(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Rummages the trashcan.
		/// </summary>
		/// <returns>ApplicationAttachments.</returns>
		public ApplicationAttachments RummageTrashcan()
		{
			// Reject the call if the collection's timestamp check fails, before any trash is read.
			CheckTimeStamp();
			OnAccess();
			// The result is a detached, read-only collection with no parent, so items in it cannot
			// be added or edited through it.
			ApplicationAttachments result = new ApplicationAttachments(null, true);
			result.IsTrash = true;
			result.Root(Root());
			result.WhereClause = WhereClause;

			// Entries already held in the trash can are served first, and null values are skipped.
			foreach (KeyValuePair<Guid, ApplicationAttachment> keyvalue in TrashCan)
			{
				if (keyvalue.Value != null)
				{
					result.InnerDictionary.Add(keyvalue.Value.Identification(), keyvalue.Value);
				}
			}

			// The database is queried only when the in-memory trash can is empty; its results are
			// then stored back into TrashCan.
			if (result.Count == 0)
			{
				try
				{
					result.Refresh(true);
					foreach (ApplicationAttachment member in result)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception e)
				{
					// A failed refresh is logged, not thrown, and ends in the same null as an
					// empty trash.
					ApplicationContext.Log.Error(GetType(), e, ((string)(null)));
				}
			}

			// Null, never an empty collection, signals that the trash is empty.
			if (result.Count == 0)
			{
				return null;
			}

			return result;
		}

		/// <summary>
		/// Gets the name of the object type.
		/// </summary>
		/// <returns>System.String.</returns>
		public override string ObjectType()
		{
			return "ApplicationAttachment";
		}

		/// <summary>
		/// Identifications the column.
		/// </summary>
		/// <returns>System.String.</returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		/// <summary>
		/// Determines whether this instance is sso member.
		/// </summary>
		/// <returns><c>true</c> if this instance is sso member; otherwise, <c>false</c>.</returns>
		internal override bool IsSsoMember()
		{
			return false;
		}

		/// <summary>
		/// Multiples the parent type.
		/// </summary>
		/// <returns>true</returns>
		internal sealed override bool MultipleParentType()
		{
			return true;
		}

                /// <summary>
		/// Supported properties
		/// </summary>
                /// <returns></returns>
		internal override bool CheckoutEnabled()
		{
			return true;
		}


		/// <summary>
		/// Gets the parent.
		/// </summary>
		/// <value>The parent.</value>
		internal new ApplicationBookingStore Parent
		{
			get
			{
				// The cast throws if the collection's parent is some other type.
				return (ApplicationBookingStore)ParentObject;
			}
		}


		#region Collection Methods

		
		/// <summary>
		/// Creates a member of the collection from the specified datarow.
		/// </summary>
		/// <param name="dr">The datarow.</param>
		/// <returns></returns>
		protected internal override ApplicationAttachment CreateMember(System.Data.DataRow dr)
		{
			// Throws if the ID column is missing or is not a GUID string.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ApplicationAttachment node = this.Root().Factory.CreateApplicationAttachment(id, this, IsReadOnly);
			
			// A member that is valid or checked out keeps its in-memory state, so local edits
			// survive.
			if ((node != null) && (!node.IsValid) && (!node.IsCheckedout))
			{
				node.Refresh(dr);
			}

			// A missing or bad StampStatus is swallowed, and PostInitialize is then skipped.
			try
			{
				EObjectStatus statusfromdb = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				node.InitStatus(statusfromdb, false);
				node.PostInitialize();
			}
			catch (Exception)
			{
			}

			return node;
		}

		/// <summary>
		/// Adds to this instance.
		/// </summary>
		/// <returns><see cref="ApplicationAttachment" />.</returns>
		public ApplicationAttachment Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Adds to this instance.
		/// </summary>
		/// <returns><see cref="ApplicationAttachment" />.</returns>
		public ApplicationAttachment Add(Guid id)
		{
			OnAccess();
			ApplicationAttachment newitem = null;

			if (!IsReadOnly)
			{
				ApplicationAttachment tmp = this.Root().Factory.CreateApplicationAttachment(id, this, IsReadOnly);
				if (tmp != null)
				{
					tmp.InitStatus(EObjectStatus.Inserted, true);
					// The owner is stored by ID from the parent object; a collection with no
					// parent throws here.
					tmp.IDApplicationBookingStore = this.ParentObject.Identification();
					tmp.PostInitialize();
					AddMemberToCollection(tmp);
					newitem = tmp;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newitem; ;
		}
		#endregion

				
	}
}
