using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;

using ZalneZa.Common.Application;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Business rules for individual items of the POV object
	/// </summary>
	public class ReportingPOVSettings : DataCollectionBase<ReportingPOVSetting>
	{

		/// <summary>
		/// Internal constructor.
		/// </summary>
		/// <param name="Parent">Parent of collection</param>
		/// <param name="ReadOnly">True if collection is readonly</param>
		protected internal ReportingPOVSettings (DataObjectBase Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Method to get DataObjects that was marked for deletion before they
		/// were physically deleted from the database.
		/// If null is returned there are no deleted objects.
		/// </summary>
		/// <returns>A collection with refreshed DataObjects that are marked as deleted from the database</returns>
		public ReportingPOVSettings RummageTrashcan ()
		{
			CheckTimeStamp ();
			OnAccess ();

			// A separate read-only collection marked as trash is created, with this root and
			// filter, so deleted items never mix into the live collection.
			ReportingPOVSettings settings = new ReportingPOVSettings (null, true);
			settings.IsTrash = true;
			settings.Root (Root ());
			settings.WhereClause = WhereClause;
			foreach (KeyValuePair<Guid,ReportingPOVSetting> pair in TrashCan)
			{
				// Null trash-can entries are skipped. They stand for deleted IDs whose objects are
				// not loaded.
				if (pair.Value != null)
				{
					settings.InnerDictionary.Add (pair.Value.Identification (), pair.Value);
				}
			}

			// Only when nothing was cached is the database queried, and the results are written
			// back so the next call is served from the trash can.
			if (settings.Count == 0)
			{
				// no itemns cached
				try
				{
					settings.Refresh (true);
					foreach (ReportingPOVSetting item in settings)
					{
						// store the refreshed objects in the trash can
						TrashCan[item.Identification ()] = item;
					}
				}
				catch (Exception ex)
				{
					// A failed refresh is logged and swallowed, and the method then returns null
					// as if the trash were empty.
					ApplicationContext.Log.Error (GetType (), ex);
					// refresh failed - no trash can object available
				}
			}

			// Null, not an empty collection, means no deleted items.
			if (settings.Count == 0)
			{
				return null;
			}

			return settings;
		}

		/// <summary>
		/// Gets the Member for the Member named memberName.
		/// </summary>
		/// <param name="memberName">Name of the member to get.</param>
		/// <returns>The Member with name memberName.</returns>
		public ReportingPOVSetting this [string memberName]
		{
			get
			{
				CheckTimeStamp ();
				OnAccess ();

				ReportingPOVSetting member = Name (memberName);
				// A missing name throws only when the root is configured to do so. Otherwise it
				// returns null.
				if (member == null && Root ().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException (ObjectType (), memberName);
				}
				return member;
			}
		}

		/// <summary>
		/// Gets a value indicating whether a member exists with the given name
		/// </summary>
		/// <param name="name">The name to return child for</param>
		/// <returns>True if member exists</returns>
		public bool ContainsName (string name)
		{
			return this.Name (name) != null;
		}

		private ReportingPOVSetting Name (string membername)
		{
			if (membername == null)
			{
				return null;
			}

			foreach (ReportingPOVSetting member in this)
			{
				if (member != null)
				{
					if (member.Name != null)
					{
						// The comparison ignores case through ToUpper on both sides. It is a
						// linear scan, and the first match wins if names repeat.
						if (member.Name.ToUpper ().Equals (membername.ToUpper ()))
						{
							return member;
						}
					}
				}
			}

			return null;
		}

		#region Properties

		/// <summary>
		/// Gets the type name of the members in this collection
		/// </summary>
		public override string ObjectType ()
		{
			return "ReportingPOVSetting";
		}

		internal override string IdentificationColumn ()
		{
			return "ID";
		}

		/// <summary>
		/// Returns whether this is a Tree Specific member or not (SSO)
		/// </summary>
		internal override bool IsSsoMember ()
		{
			return false;
		}

		internal override bool MultipleParentType ()
		{
			return true;
		}

		internal override bool CheckoutEnabled ()
		{

			return true;
		}




		internal ReportingPOV Parent
		{
			get
			{
				return (ReportingPOV) ParentObject;
			}
		}

		#endregion

		/// <summary>
		/// Creates a member from a data row.
		/// </summary>
		protected internal override ReportingPOVSetting CreateMember (DataRow dr)
		{
			// A non-GUID value in the ID column throws here, before the try block.
			Guid id = new Guid (dr[IdentificationColumn ()].ToString ());
			ReportingPOVSetting member = this.Root ().Factory.CreateReportingPOVSetting (id, this, IsReadOnly);
			// An existing checked-out member is not overwritten from the row, so local edits are
			// kept.
			if (member != null && member.IsValid == false && member.IsCheckedout == false)
			{
				member.Refresh (dr);
			}
			try
			{
				// If the status column is missing or unreadable, InitStatus and PostInitialize are
				// both skipped without error.
				EObjectStatus status = (EObjectStatus) Convert.ToInt32 (dr["StampStatus"]);
				member.InitStatus (status, false);
				member.PostInitialize ();
			}
			catch (Exception) { }

			return member;
		}

		/// <summary>
		/// Add a new member to the collection and return this new member.
		/// </summary>
		/// <returns>New member</returns>
		public ReportingPOVSetting Add ()
		{
			return Add (Guid.NewGuid ());
		}

		/// <summary>
		/// Add a new member with the given identification to the collection.
		/// </summary>
		/// <param name="id">The identification of the member to be added</param>
		/// <returns>New member</returns>
		public ReportingPOVSetting Add (Guid id)
		{
			OnAccess ();
			ReportingPOVSetting member = null;
			if (IsReadOnly == false)
			{
				member = this.Root ().Factory.CreateReportingPOVSetting (id, this, IsReadOnly);
				if (member != null)
				{
					// The status is set before the parent ID and PostInitialize, so the member is
					// already marked as inserted when it is initialized.
					member.InitStatus (EObjectStatus.Inserted, true);
					member.IDReportingPOV = ParentObject.Identification ();

					member.PostInitialize ();
					AddMemberToCollection (member);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException (ObjectType ());
			}


			return member;
		}
	}
}
