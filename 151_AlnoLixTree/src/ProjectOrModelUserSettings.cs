/*
 * Typed collections over DataCollectionBase that hold RepositoryRole and ReportingUserSetting
 * members, keyed by Guid in the inherited m_diction table. Every indexer and the enumerator first
 * call CheckTimeStamp and OnAccess before they read members. The positional indexer follows
 * m_orderlist when it exists and falls back to enumeration order otherwise. Members arrive either
 * from a DataRow through CreateMember, which takes their status from the StampStatus column, or
 * from Add, which marks them Inserted and registers them via AddMemberToCollection.
 * RummageTrashcan builds a separate read-only trash collection from m_trashcan and loads it from
 * the data source when the trashcan holds nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
namespace AlnoLix.Tree
{
	 /// <summary>
	 /// Collection of RepositoryRole members; its object type, identification column "ID" and the
	 /// flags below are fixed literals rather than constants taken from the member class.
	 /// </summary>
	 public class RepositoryRoles : DataCollectionBase
	 {
		  #region Constructors

			protected internal RepositoryRoles(DataObjectBase Parent, bool ReadOnly)
				: base(Parent, ReadOnly)
			{ }

		  #endregion Constructors

		  #region Access Behaviour

		  /// <summary>
		  /// Returns the member stored under key; when the lookup yields null it throws
		  /// MemberDoesNotExistOrIsNotAccessibleException only if the root's IndexerThrowsException
		  /// is set, and otherwise returns null.
		  /// </summary>
		  public RepositoryRole this[Guid key]
			{
			  get
			  {
					CheckTimeStamp();
					OnAccess();
					object o = m_diction[key];
					if (o == null && this.Root().IndexerThrowsException)
					{
						 throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
					}
					return (RepositoryRole)o;
			  }
			}

		  /// <summary>
		  /// Without m_orderlist, walks the enumerator with idx starting at -1, so the first member
		  /// matches Index 0; an Index the walk never reaches returns null. With m_orderlist, an
		  /// Index at or past its Count first appends the unlisted members. For example, with 2
		  /// listed entries, 4 members and Index 3, two Guids are added under keys 2 and 3, and key
		  /// 3 then resolves to a member.
		  /// </summary>
		  public RepositoryRole this[int Index]
		  {
			  get
			  {
					int idx = -1;
					RepositoryRole rc = null;
					if (m_orderlist == null)
					{
						 RepositoryRoles.RepositoryRolesEnumerator Ie_list = GetEnumerator();
						 while (Ie_list.MoveNext())
						 {
							  idx++;
							  rc = Ie_list.Current;
							  if (idx == Index)
							  {
									return rc;
							  }
						 }
					}
					else
					{
						 // Each appended Guid gets the current Count as its key, so the numbering
						 // continues from the existing entries and no Guid is listed twice.
						 if (Index >= m_orderlist.Count)
						 {
							  foreach (DictionaryEntry de in m_diction)
							  {
									AlnoLix.Tree.DataObjectBase dob = (AlnoLix.Tree.DataObjectBase)de.Value;
									Guid g = dob.Identification();
									if (!m_orderlist.ContainsValue(g))
									{
										 m_orderlist.Add(m_orderlist.Count, dob.Identification());
									}
							  }
						 }
						 if (Index < m_orderlist.Count)
						 {
							  Guid key = m_orderlist[Index];
							  // Resolves through the Guid indexer, so a listed Guid that is no
							  // longer in m_diction returns null or throws, depending on
							  // IndexerThrowsException.
							  return this[key];
						 }
					}
					return null;
			  }
		  }

		  /// <summary>
		  /// Wraps the base enumerator, whose items are DictionaryEntry pairs, so that Current
		  /// yields typed members; it runs the same time-stamp check and OnAccess as the indexers.
		  /// </summary>
		  public AlnoLix.Tree.RepositoryRoles.RepositoryRolesEnumerator GetEnumerator()
		  {
			  CheckTimeStamp();
			  OnAccess();
			  RepositoryRoles.RepositoryRolesEnumerator ie = new AlnoLix.Tree.RepositoryRoles.RepositoryRolesEnumerator(base.GetEnumerator());
			  return ie;
		  }

		  // rummage trashcan: keep track of deleted objects
		  public RepositoryRoles RummageTrashcan()
		  {
			  CheckTimeStamp();
			  OnAccess();
			  // The trash view has no parent and is read-only; before any loading it takes this
			  // collection's root and where clause and is flagged m_isTrash.
			  RepositoryRoles collection = new RepositoryRoles(null, true);

			  collection.m_isTrash = true;
			  collection.Root(this.Root());
			  collection.m_WhereClause = this.m_WhereClause;

			  // Copies the members already held in m_trashcan, reading each entry as a
			  // DictionaryEntry and skipping null values.
			  foreach (object o in m_trashcan)
			  {
					RepositoryRole existingObj = (RepositoryRole)((DictionaryEntry)o).Value;
					if (existingObj != null)
					{
						 collection.m_diction.Add(existingObj.Identification(), existingObj);
					}
			  }
			  // Only when nothing was cached does it load the trash from the data source, then
			  // records each loaded member in m_trashcan by Guid so that later calls reuse them; a
			  // loading error is logged and leaves the result empty.
			  if (collection.Count == 0)
			  {
					try
					{
						 collection.Refresh(true);
						 foreach (AlnoLix.Tree.RepositoryRole role in collection)
						 {
							  m_trashcan[role.Identification()] = role;
						 }
					}
					catch (Exception ex)
					{
						 AlnoLix.Tools.Log.LOG.WriteError(ex);
					}
			  }
			  // An empty trash yields null rather than an empty collection.
			  if (collection.Count == 0)
			  {
					return null;
			  }
			  return collection;
		  }
		  /// <summary>
		  /// Name lookup compares ToUpper on both sides, so it ignores case, and returns the first
		  /// match in enumeration order; a miss throws only when IndexerThrowsException is set.
		  /// </summary>
		  public RepositoryRole this[string memberName]
		  {
			  get
			  {
					CheckTimeStamp();
					OnAccess();
					RepositoryRole rc = Name(memberName);
					if (rc == null && this.Root().IndexerThrowsException)
					{
						 throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
					}
					return rc;
			  }
		  }

		  /// <summary>
		  /// Uses the same linear scan as the string indexer but never throws.
		  /// </summary>
		  public bool ContainsName(string name)
		  {
				return Name(name) != null ? true : false;
		  }

		  /// <summary>
		  /// A null name returns null, and members whose Name is null are skipped. Every call
		  /// enumerates the collection from the start, so its cost grows with Count.
		  /// </summary>
		  private RepositoryRole Name(string membername)
		  {
				if (membername == null)
				{
					 return null;
				}
				RepositoryRole mItem = null;

				RepositoryRoles.RepositoryRolesEnumerator ie = GetEnumerator();
				while (ie.MoveNext())
				{
					 mItem = ie.Current;
					 if (mItem != null && mItem.Name != null && mItem.Name.ToUpper().Equals(membername.ToUpper()))
					 {
						  return mItem;
					 }
				}
				return null;
		  }

		  #endregion Access Behaviour

		  #region Access Administration

			public override string ObjectType()
			{
				return "RepositoryRole";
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
		  /// Builds a member for one data row. The ID column is parsed as a Guid, so a malformed
		  /// value throws. The factory result is refreshed from the row only when it is not yet
		  /// valid and not checked out, so a checked-out member keeps its local values.
		  /// </summary>
		  protected internal override DataObjectBase CreateMember(DataRow dr)
		  {

				Guid id = new Guid(dr[IdentificationColumn()].ToString());

				RepositoryRole member = this.Root().Factory.CreateRepositoryRole(id, this, IsReadOnly);
				if (member != null && !member.IsValid && !member.IsCheckedout)
				{
					 member.Refresh(dr);
				}

				// If StampStatus is missing or not numeric, or the factory returned null, the
				// exception is swallowed and the member is returned without InitStatus and
				// PostInitialize.
				try
				{
					 AlnoLix.ServerAPI.Database.EObjectStatus stampStatus = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					 member.InitStatus(stampStatus, false);
					 member.PostInitialize();
				}
				catch (Exception) { }

				return member;

		  }

		  #region Add Functions
		  /// <summary>
		  /// Uses a freshly generated Guid as the identifier.
		  /// </summary>
		  public RepositoryRole Add()
		  {
				return Add(Guid.NewGuid());
		  }

		  /// <summary>
		  /// On a writable collection, creates a member with the given Guid, marks it Inserted,
		  /// runs PostInitialize and adds it; it returns null if the factory returns null. A
		  /// read-only collection throws CollectionIsReadOnlyException after OnAccess but before
		  /// anything is created.
		  /// </summary>
		  public RepositoryRole Add(Guid id)
		  {
				OnAccess();
				RepositoryRole toAdd = null;
				if (!IsReadOnly)
				{
					 RepositoryRole repositoryroleItem = this.Root().Factory.CreateRepositoryRole(id, this, IsReadOnly);
					 if (repositoryroleItem != null)
					 {
						  repositoryroleItem.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
						  repositoryroleItem.PostInitialize();
						  this.AddMemberToCollection(repositoryroleItem);
						  toAdd = repositoryroleItem;
					 }
				}
				else
				{
					 throw new CollectionIsReadOnlyException(this.ObjectType());
				}
				return toAdd;
		  }



		  #endregion Add Functions

		  #endregion Access Administration

		  #region Access Configuration

		  #endregion Access Configuration

		  #region Enumerator class
			/// <summary>
			/// Adapter over the base enumerator; Current casts each DictionaryEntry value to
			/// RepositoryRole, so it is read only after MoveNext has returned true.
			/// </summary>
			public class RepositoryRolesEnumerator
			{
				 System.Collections.IEnumerator baseEnumerator;
				 public RepositoryRolesEnumerator(System.Collections.IEnumerator baseEnum)
				 {
					  baseEnumerator = baseEnum;
				 }
				 public bool MoveNext()
				 {
					  return baseEnumerator.MoveNext();
				 }
				 public RepositoryRole Current
				 {
					  get
					  {
							object o = baseEnumerator.Current;
							return (RepositoryRole)((System.Collections.DictionaryEntry)o).Value;
					  }
				 }
				 public void Reset()
				 {
					  baseEnumerator.Reset();
				 }
			}
		  #endregion Enumerator class
	 }
	 /// <summary>
	 /// Collection of ReportingUserSetting members. It mirrors RepositoryRoles but takes its object
	 /// type, identification column and SSO flag from the member class's constants, and Add stamps
	 /// the parent's Guid on each new member.
	 /// </summary>
	 public class ReportingUserSettings : DataCollectionBase
	 {
		  #region Constructors

			protected internal ReportingUserSettings(DataObjectBase Parent, bool ReadOnly)
				: base(Parent, ReadOnly)
			{ }

		  #endregion Constructors

		  #region Access Behaviour

		  public ReportingUserSetting this[Guid key]
			{
			  get
			  {
					CheckTimeStamp();
					OnAccess();
					object o = m_diction[key];
					if (o == null && this.Root().IndexerThrowsException)
					{
						 throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
					}
					return (ReportingUserSetting)o;
			  }
			}

		  /// <summary>
		  /// Same positional rules as in RepositoryRoles: enumeration order without m_orderlist,
		  /// otherwise the order list, extended with unlisted members when Index is at or past its
		  /// Count.
		  /// </summary>
		  public ReportingUserSetting this[int Index]
		  {
			  get
			  {
					int idx = -1;
					ReportingUserSetting rc = null;
					if (m_orderlist == null)
					{
						 ReportingUserSettings.ReportingUserSettingsEnumerator Ie_list = GetEnumerator();
						 while (Ie_list.MoveNext())
						 {
							  idx++;
							  rc = Ie_list.Current;
							  if (idx == Index)
							  {
									return rc;
							  }
						 }
					}
					else
					{
						 if (Index >= m_orderlist.Count)
						 {
							  foreach (DictionaryEntry de in m_diction)
							  {
									AlnoLix.Tree.DataObjectBase dob = (AlnoLix.Tree.DataObjectBase)de.Value;
									Guid g = dob.Identification();
									if (!m_orderlist.ContainsValue(g))
									{
										 m_orderlist.Add(m_orderlist.Count, dob.Identification());
									}
							  }
						 }
						 if (Index < m_orderlist.Count)
						 {
							  Guid key = m_orderlist[Index];
							  return this[key];
						 }
					}
					return null;
			  }
		  }

		  public AlnoLix.Tree.ReportingUserSettings.ReportingUserSettingsEnumerator GetEnumerator()
		  {
			  CheckTimeStamp();
			  OnAccess();
			  ReportingUserSettings.ReportingUserSettingsEnumerator ie = new AlnoLix.Tree.ReportingUserSettings.ReportingUserSettingsEnumerator(base.GetEnumerator());
			  return ie;
		  }

		  // rummage trashcan: keep track of deleted objects
		  public ReportingUserSettings RummageTrashcan()
		  {
			  CheckTimeStamp();
			  OnAccess();
			  // Builds the trash view the same way as RepositoryRoles.RummageTrashcan, including
			  // the load from the data source when m_trashcan is empty.
			  ReportingUserSettings collection = new ReportingUserSettings(null, true);

			  collection.m_isTrash = true;
			  collection.Root(this.Root());
			  collection.m_WhereClause = this.m_WhereClause;

			  foreach (object o in m_trashcan)
			  {
					ReportingUserSetting existingObj = (ReportingUserSetting)((DictionaryEntry)o).Value;
					if (existingObj != null)
					{
						 collection.m_diction.Add(existingObj.Identification(), existingObj);
					}
			  }
			  if (collection.Count == 0)
			  {
					try
					{
						 collection.Refresh(true);
						 foreach (AlnoLix.Tree.ReportingUserSetting role in collection)
						 {
							  m_trashcan[role.Identification()] = role;
						 }
					}
					catch (Exception ex)
					{
						 AlnoLix.Tools.Log.LOG.WriteError(ex);
					}
			  }
			  if (collection.Count == 0)
			  {
					return null;
			  }
			  return collection;
		  }

		  #endregion Access Behaviour

		  #region Access Administration

			/// <summary>
			/// OBJECT_TYPE holds a type string that differs from the member class's CLASSNAME.
			/// </summary>
			public override string ObjectType()
			{
				return ReportingUserSetting.OBJECT_TYPE ;
			}

			internal override string IdentificationColumn()
			{
				return ReportingUserSetting.MEMBER_ID;
			}

			internal override bool IsSsoMember()
			{
				return ReportingUserSetting.OBJECTGROUP_SSO;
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
		  /// A null parent, as in a trash view, returns null; a parent of another type makes the
		  /// cast throw InvalidCastException.
		  /// </summary>
		  internal Reporting Parent
		  {
				get
				{
					return (Reporting)this.m_Parent;
				}
		  }

		  /// <summary>
		  /// Handles the row the same way as RepositoryRoles.CreateMember, using the factory method
		  /// for ReportingUserSetting.
		  /// </summary>
		  protected internal override DataObjectBase CreateMember(DataRow dr)
		  {

				Guid id = new Guid(dr[IdentificationColumn()].ToString());

				ReportingUserSetting member = this.Root().Factory.CreateReportingUserSetting(id, this, IsReadOnly);
				if (member != null && !member.IsValid && !member.IsCheckedout)
				{
					 member.Refresh(dr);
				}

				try
				{
					 AlnoLix.ServerAPI.Database.EObjectStatus stampStatus = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					 member.InitStatus(stampStatus, false);
					 member.PostInitialize();
				}
				catch (Exception) { }

				return member;

		  }

		  #region Add Functions
		  public ReportingUserSetting Add()
		  {
				return Add(Guid.NewGuid());
		  }

		  /// <summary>
		  /// Follows the steps of RepositoryRoles.Add and also links each new member to the owning
		  /// object. It needs a non-null m_Parent; a trash view never reaches that step because it
		  /// is read-only and throws first.
		  /// </summary>
		  public ReportingUserSetting Add(Guid id)
		  {
				OnAccess();
				ReportingUserSetting toAdd = null;
				if (!IsReadOnly)
				{
					 ReportingUserSetting reportingusersettingItem = this.Root().Factory.CreateReportingUserSetting(id, this, IsReadOnly);
					 if (reportingusersettingItem != null)
					 {
						  reportingusersettingItem.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
						  // Set after InitStatus and before PostInitialize; the setter applies the
						  // value and calls SetChanged only when CanChange(true) allows it.
						  reportingusersettingItem.IDProjectOrModel = this.m_Parent.Identification();
						  reportingusersettingItem.PostInitialize();
						  this.AddMemberToCollection(reportingusersettingItem);
						  toAdd = reportingusersettingItem;
					 }
				}
				else
				{
					 throw new CollectionIsReadOnlyException(this.ObjectType());
				}
				return toAdd;
		  }



		  #endregion Add Functions

		  #endregion Access Administration

		  #region Access Configuration

		  #endregion Access Configuration

		  #region Enumerator class
			/// <summary>
			/// Same adapter as RepositoryRolesEnumerator, casting each entry value to
			/// ReportingUserSetting.
			/// </summary>
			public class ReportingUserSettingsEnumerator
			{
				 System.Collections.IEnumerator baseEnumerator;
				 public ReportingUserSettingsEnumerator(System.Collections.IEnumerator baseEnum)
				 {
					  baseEnumerator = baseEnum;
				 }
				 public bool MoveNext()
				 {
					  return baseEnumerator.MoveNext();
				 }
				 public ReportingUserSetting Current
				 {
					  get
					  {
							object o = baseEnumerator.Current;
							return (ReportingUserSetting)((System.Collections.DictionaryEntry)o).Value;
					  }
				 }
				 public void Reset()
				 {
					  baseEnumerator.Reset();
				 }
			}
		  #endregion Enumerator class
	 }
}
