/*
 * Defines three typed collections over DataCollectionBase: ApplicationBookingModules under a
 * Project, and ApplicationBookingLocks and ApplicationBookingDatas under an
 * ApplicationBookingStore. Each keys members by the "ID" column, builds members from DataRows
 * through Root().Factory in CreateMember, and creates new members with Add, which marks them
 * Inserted and stores the parent's identification as their foreign key. RummageTrashcan builds a
 * separate read-only trash collection, first from objects already held in TrashCan and otherwise
 * by refreshing it from the database with the same WhereClause. Only the module collection adds a
 * case-insensitive lookup by name.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Runtime;
using System.Linq;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;


namespace AlnoLix.Tree
{
	#region ApplicationBookingModules
	public class ApplicationBookingModules : DataCollectionBase<ApplicationBookingModule>
	{
		
		/// <summary>
		/// Parent and ReadOnly go straight to the base; a null parent is used for the trash
		/// collection built in RummageTrashcan.
		/// </summary>
		protected internal ApplicationBookingModules(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

		}
		
		/// <summary>
		/// CheckTimeStamp and OnAccess run before TrashCan is read. Returns null, never an empty
		/// collection, when no removed modules are found.
		/// </summary>
		public ApplicationBookingModules RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The trash collection has no parent and is read-only, so Root is set explicitly and
            // WhereClause is copied to make a database refresh use this collection's filter.
            ApplicationBookingModules tmp = new  ApplicationBookingModules(null, true);
            tmp.IsTrash = true;
            tmp.Root(this.Root());
            tmp.WhereClause = this.WhereClause;

            // Find all removed objects which have already been loaded
            foreach (KeyValuePair<Guid, ApplicationBookingModule> kvp in this.TrashCan)
            {
                if (kvp.Value != null)
                {
                    tmp.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
                }
            }

            // If we didn't find anything try a database request
            if (tmp.Count == 0)
            {
                try
                {
                    // The database is queried only when TrashCan held no loaded objects; each
                    // module found is stored back into TrashCan, so the next call finds it without
                    // a query.
                    tmp.Refresh(true);
                    foreach (ApplicationBookingModule o in tmp)
                    {
                        this.TrashCan[o.Identification()] = o; // Insert the new object into the trash can
                    }
                }
                catch (Exception e)
                {
                    // A failed refresh is logged and not rethrown, so the caller sees the outcome
                    // only through the count check below.
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e, null);
                }
            }

            // Callers must check for null; for example, an empty TrashCan and a refresh returning
            // no rows give null.
            if (tmp.Count == 0)
            {
                return null;
            }
            else
            {
                return tmp;
            }
        }

		#region Name Indexer


		/// <summary>
		/// Indexer to get a member with a certain name.
		/// </summary>
		/// <remarks>
		/// <para>Matching the property shall be done case-insensitive</para>
		/// <para>Even if the typed dataset is case-sensitive, the indexer does not take the 
		/// case into account.</para>
		/// </remarks>
		/// <param name="memberName"></param>
		/// <returns></returns>
		public ApplicationBookingModule this[string memberName]
		{
			// A missing name returns null unless Root().IndexerThrowsException is set, in which
			// case MemberDoesNotExistOrIsNotAccessibleException is thrown with the object type and
			// the requested name.
			get
			{
				CheckTimeStamp();
				OnAccess();
				ApplicationBookingModule result = Name(memberName);
				if (result == null && Root().IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				}
				return result;
			}
		}
		/// <summary>
		/// Determines if the collection contains the element specified by the unique combination of the given key properties.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool ContainsName(string name)
		{
			// Uses the same linear, case-insensitive scan as the indexer but skips the timestamp
			// and access checks; a null name gives false.
			return Name(name) != null;
		}
		/// <summary>
		/// As this is an unsorted collection, this also has to be done this way
		/// </summary>
		/// <param name="membername"></param>
		/// <returns></returns>
		private ApplicationBookingModule Name(string membername)
		{

			// A null name returns null at once, before the collection is enumerated.
			if (membername == null)
			{
				return null;
			}

			// Each lookup walks the whole collection; "Sales" and "SALES" match because both sides
			// are upper-cased, and with names differing only by case the first member enumerated
			// wins.
			foreach (ApplicationBookingModule p in this)
			{
				//Use the name property to get the object/member with the
				//given name
				if (p != null && p.Name != null && p.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return p;
				}
			}
			return null;
		}
		#endregion
		
		
		public override string ObjectType()
		{
			// This type string is passed to the exceptions thrown by the indexer and by Add.
			return "ApplicationBookingModule";
		}
		
		//Database interaction start
		internal override string IdentificationColumn()
		{
			// CreateMember reads each member's Guid from this column.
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
		
		internal Project Parent
		{
			// A plain cast of ParentObject: null for the parentless trash collection,
			// InvalidCastException if the parent is not a Project.
			get
			{
				//try to obtain the property value from the parent object
				return (Project)ParentObject;
			}
		}
		
		//Database interaction end
		
		protected internal override ApplicationBookingModule CreateMember(DataRow dr)
		{
			// new Guid throws FormatException when the column text is not a GUID.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ApplicationBookingModule tmp = Root().Factory.CreateApplicationBookingModule(id, this, IsReadOnly);
			if (tmp != null)
			{
				// Row data only fills a factory instance that is neither valid nor checked out; an
				// instance in either state keeps its current field values.
				if (!tmp.IsValid && !tmp.IsCheckedout)
				{
					tmp.Refresh(dr);
				}
				// A missing or non-numeric StampStatus is swallowed here, leaving the status
				// uninitialized and PostInitialize not called while the member is still returned.
				try
				{
					EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					tmp.InitStatus(status, false);
					tmp.PostInitialize();
				}
				catch (Exception)
				{
				}
			}
			// May return null when the factory returns null.
			return (tmp);
		}

		//database select end



		public ApplicationBookingModule Add()
		{
			// Creates the member with a freshly generated Guid.
			return Add(System.Guid.NewGuid());
		}

		public ApplicationBookingModule Add(Guid id)
		{
			OnAccess();
			ApplicationBookingModule tmp = null;
			// The read-only check comes first, so the trash collection (read-only, no parent)
			// throws CollectionIsReadOnlyException before ParentObject is touched.
			if (IsReadOnly == false)
			{

				tmp = Root().Factory.CreateApplicationBookingModule(id, this, IsReadOnly);

				if (tmp != null)
				{
					EObjectStatus status = EObjectStatus.Inserted;

					// Status is set to Inserted first, then the foreign key, then PostInitialize,
					// and only then is the member added to the collection.
					tmp.InitStatus(status, true);

					// The new module is linked to its parent by copying ParentObject's
					// identification into IDProject.
					tmp.IDProject = ParentObject.Identification();


					tmp.PostInitialize();
                    AddMemberToCollection(tmp);
                }
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			// Returns null without adding anything if the factory returns null.
			return tmp;
			
		}
	}
	#endregion
	#region ApplicationBookingLocks
	public class ApplicationBookingLocks : DataCollectionBase<ApplicationBookingLock>
	{
		
		protected internal ApplicationBookingLocks(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

		}
		
		public ApplicationBookingLocks RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // Same trash lookup as for modules: TrashCan first, then a database refresh that fills
            // TrashCan, with null returned when nothing is found.
            ApplicationBookingLocks tmp = new  ApplicationBookingLocks(null, true);
            tmp.IsTrash = true;
            tmp.Root(this.Root());
            tmp.WhereClause = this.WhereClause;

            // Find all removed objects which have already been loaded
            foreach (KeyValuePair<Guid, ApplicationBookingLock> kvp in this.TrashCan)
            {
                if (kvp.Value != null)
                {
                    tmp.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
                }
            }

            // If we didn't find anything try a database request
            if (tmp.Count == 0)
            {
                try
                {
                    tmp.Refresh(true);
                    foreach (ApplicationBookingLock o in tmp)
                    {
                        this.TrashCan[o.Identification()] = o; // Insert the new object into the trash can
                    }
                }
                catch (Exception e)
                {
                    // Refresh errors are logged and swallowed, so an empty result and a failed
                    // query both end in null.
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e, null);
                }
            }

            if (tmp.Count == 0)
            {
                return null;
            }
            else
            {
                return tmp;
            }
        }

		
		public override string ObjectType()
		{
			return "ApplicationBookingLock";
		}
		
		//Database interaction start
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
		
		internal ApplicationBookingStore Parent
		{
			// Lock collections belong to an ApplicationBookingStore; the cast yields null for the
			// parentless trash collection.
			get
			{
				//try to obtain the property value from the parent object
				return (ApplicationBookingStore)ParentObject;
			}
		}
		
		//Database interaction end
		
		protected internal override ApplicationBookingLock CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ApplicationBookingLock tmp = Root().Factory.CreateApplicationBookingLock(id, this, IsReadOnly);
			if (tmp != null)
			{
				// Existing valid or checked-out lock instances keep their values rather than being
				// refreshed from the row.
				if (!tmp.IsValid && !tmp.IsCheckedout)
				{
					tmp.Refresh(dr);
				}
				try
				{
					// Conversion or column errors for StampStatus are swallowed, and the lock is
					// still returned.
					EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					tmp.InitStatus(status, false);
					tmp.PostInitialize();
				}
				catch (Exception)
				{
				}
			}
			return (tmp);
		}

		//database select end



		public ApplicationBookingLock Add()
		{
			return Add(System.Guid.NewGuid());
		}

		public ApplicationBookingLock Add(Guid id)
		{
			OnAccess();
			ApplicationBookingLock tmp = null;
			// Read-only lock collections throw before any factory call.
			if (IsReadOnly == false)
			{

				tmp = Root().Factory.CreateApplicationBookingLock(id, this, IsReadOnly);

				if (tmp != null)
				{
					EObjectStatus status = EObjectStatus.Inserted;

					tmp.InitStatus(status, true);

					// New locks point to the owning store through IDApplicationBookingStore, set
					// before PostInitialize.
					tmp.IDApplicationBookingStore = ParentObject.Identification();


					tmp.PostInitialize();
                    AddMemberToCollection(tmp);
                }
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return tmp;
			
		}
	}
	#endregion
	#region ApplicationBookingDatas
	public class ApplicationBookingDatas : DataCollectionBase<ApplicationBookingData>
	{
		
		protected internal ApplicationBookingDatas(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

		}
		
		public ApplicationBookingDatas RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // Trash collection for booking data, with the same flow as the other two: cached
            // removed objects, then a database refresh with the copied WhereClause.
            ApplicationBookingDatas tmp = new  ApplicationBookingDatas(null, true);
            tmp.IsTrash = true;
            tmp.Root(this.Root());
            tmp.WhereClause = this.WhereClause;

            // Find all removed objects which have already been loaded
            foreach (KeyValuePair<Guid, ApplicationBookingData> kvp in this.TrashCan)
            {
                if (kvp.Value != null)
                {
                    tmp.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
                }
            }

            // If we didn't find anything try a database request
            if (tmp.Count == 0)
            {
                try
                {
                    tmp.Refresh(true);
                    foreach (ApplicationBookingData o in tmp)
                    {
                        this.TrashCan[o.Identification()] = o; // Insert the new object into the trash can
                    }
                }
                catch (Exception e)
                {
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e, null);
                }
            }

            // Null signals that no removed booking data was found in memory or in the database.
            if (tmp.Count == 0)
            {
                return null;
            }
            else
            {
                return tmp;
            }
        }

		
		public override string ObjectType()
		{
			return "ApplicationBookingData";
		}
		
		//Database interaction start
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
		
		internal ApplicationBookingStore Parent
		{
			get
			{
				//try to obtain the property value from the parent object
				return (ApplicationBookingStore)ParentObject;
			}
		}
		
		//Database interaction end
		
		protected internal override ApplicationBookingData CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ApplicationBookingData tmp = Root().Factory.CreateApplicationBookingData(id, this, IsReadOnly);
			if (tmp != null)
			{
				// Booking data already valid or checked out is not overwritten by the incoming
				// row.
				if (!tmp.IsValid && !tmp.IsCheckedout)
				{
					tmp.Refresh(dr);
				}
				try
				{
					// Any failure reading StampStatus is ignored, leaving status setup and
					// PostInitialize skipped for this member.
					EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					tmp.InitStatus(status, false);
					tmp.PostInitialize();
				}
				catch (Exception)
				{
				}
			}
			return (tmp);
		}

		//database select end



		public ApplicationBookingData Add()
		{
			return Add(System.Guid.NewGuid());
		}

		public ApplicationBookingData Add(Guid id)
		{
			OnAccess();
			ApplicationBookingData tmp = null;
			// A read-only booking data collection throws CollectionIsReadOnlyException instead of
			// adding.
			if (IsReadOnly == false)
			{

				tmp = Root().Factory.CreateApplicationBookingData(id, this, IsReadOnly);

				if (tmp != null)
				{
					EObjectStatus status = EObjectStatus.Inserted;

					tmp.InitStatus(status, true);

					// Like locks, new booking data records store the parent store's identification
					// before PostInitialize and before joining the collection.
					tmp.IDApplicationBookingStore = ParentObject.Identification();


					tmp.PostInitialize();
                    AddMemberToCollection(tmp);
                }
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			// Null here means the factory produced no instance, and nothing was added.
			return tmp;
			
		}
	}
	#endregion

}
