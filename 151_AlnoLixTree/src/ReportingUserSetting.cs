using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	 /*The enumerator for a given collection of type ReportingUserSetting lets you use this collection in a foreach-loop:
	  * foreach(ReportingUserSetting OC in ReportingUserSettings)
	  */
	 public class ReportingUserSetting : DataObjectBase
	 {
		  #region Member

		  /// <summary>
		  /// The class name differs from the stored object type; ObjectType() and the collection
		  /// both report OBJECT_TYPE.
		  /// </summary>
		  internal const string CLASSNAME = "ReportingUserSetting";
		  internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
		  internal const bool OBJECTGROUP_SSO = false;

		  /// <summary>
		  /// Column names in the DataRow and DataTable. DataMembers, RefreshMember, UpdateMember
		  /// and Clear must all cover the same set.
		  /// </summary>
		  internal const string MEMBER_ID = "ID";
		  internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		  internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		  internal const string MEMBER_IDSETTING = "IDSetting";
		  internal const string MEMBER_VALUE = "Value";

		  // m_variables
		  private Guid m_ID;
		  private Guid m_IDProjectOrModel;
		  private Guid m_IDAuthorizationObject;
		  private Guid m_IDSetting;
		  private string m_Value;

		  /// <summary>
		  /// Used to sort the collection by this member.
		  /// </summary>
		  public static string Property_ID { get { return MEMBER_ID; } }
		  /// <summary>
		  /// Used to sort the collection by this member.
		  /// </summary>
		  public static string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }
		  /// <summary>
		  /// Used to sort the collection by this member.
		  /// </summary>
		  public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
		  /// <summary>
		  /// Used to sort the collection by this member.
		  /// </summary>
		  public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
		  /// <summary>
		  /// Used to sort the collection by this member.
		  /// </summary>
		  public static string Property_Value { get { return MEMBER_VALUE; } }
		  #endregion Member

		  internal override System.Collections.Specialized.StringCollection DataMembers()
		  {
				System.Collections.Specialized.StringCollection temp = new System.Collections.Specialized.StringCollection();
				temp.Add(MEMBER_ID);
				temp.Add(MEMBER_IDPROJECTORMODEL);
				temp.Add(MEMBER_IDAUTHORIZATIONOBJECT);
				temp.Add(MEMBER_IDSETTING);
				temp.Add(MEMBER_VALUE);
				return temp;
		  }

		  #region Constructors

		  protected internal ReportingUserSetting(DataCollectionBase Parent, bool ReadOnly)
				: base(Parent, ReadOnly)
		  { }

		  #endregion Constructors

		  #region Access Behaviour

		  public override Guid Identification()
		  {
				return m_ID;
		  }

		  internal override void Identification(Guid ID)
		  {
				m_ID = ID;
		  }

		  internal override string IdentificationColumn()
		  {
				return MEMBER_ID;
		  }

		  internal override bool IsSsoMember()
		  {
			  return OBJECTGROUP_SSO;
		  }

		  internal override bool MultipleParentType()
		  {
				return true;
		  }

		  /// <summary>
		  /// This type has no name column, so the identification name is always empty and names are
		  /// never made unique.
		  /// </summary>
		  public override string IdentificationName()
		  {
			  return string.Empty;
		  }


		  public override string ObjectType()
		  {
				return OBJECT_TYPE;
		  }
		  public static string ObjectName()
		  {
			  return OBJECT_TYPE;
		  }

		  protected override void RefreshCollections()
		  {
				if (ID != System.Guid.Empty)
				{
				}
		  }


		  protected override bool MakeNameUnique()
		  {
			  return false;
		  }

		  /// <summary>
		  /// Resets the four data fields; m_ID is left to base.Clear.
		  /// </summary>
		  protected internal override void Clear()
		  {
				base.Clear();
				m_IDProjectOrModel = System.Guid.Empty;
				m_IDAuthorizationObject = System.Guid.Empty;
				m_IDSetting = System.Guid.Empty;
				m_Value = null;

		  }
		  #endregion Access Behaviour

		  #region Access Administration
		  /// <summary>
		  /// Nothing is loaded lazily: RefreshMember reads every column at once.
		  /// </summary>
		  internal override bool SupportLazyLoading()
		  {
			  return false;
		  }

		  internal override void RefreshMember(DataRow dr)
		  {

				// ID, IDProjectOrModel and IDSetting are read without a DBNull check, so rows are
				// expected to hold values there.
				m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
				m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());

				// A NULL authorization object maps to Guid.Empty, and UpdateMember writes
				// Guid.Empty back as DBNull, so NULL survives a round trip.
				if (!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is DBNull))
				{
					 m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
				}
				else
				{
					 m_IDAuthorizationObject = System.Guid.Empty;
				}

				m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());

				if (!(dr[MEMBER_VALUE] is DBNull))
				{
					 // The cast requires the Value column to hold a string.
					 m_Value = (string)dr[MEMBER_VALUE];
				}
				else
				{
					 m_Value = null;
				}
		  }

		  protected override void UpdateMember(DataTable dt, ref object[] arr)
		  {

				// Each MEMBER_ column must exist in dt; IndexOf returns -1 otherwise, and the
				// array write throws.
				arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
				if (m_IDAuthorizationObject == System.Guid.Empty)
				{
					 arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = System.DBNull.Value;
				}
				else
				{
					 arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
				}
				arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
				arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;

		  }

		  protected override void UpdateMemberFinished()
		  {
		  }

		  protected override void LoadLazy(DataRow dr, bool refresh)
		  {
				 bool valid = this.IsValid;
		  }

		  protected override void FreeUnchangedLazyProperties(bool recursive)
		  {

		  }

		  /// <summary>
		  /// There are no child collections. Saves only a valid member that is checked out or new,
		  /// and returns false only when Update reports failure. An invalid or untouched member
		  /// returns true without saving.
		  /// </summary>
		  internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		  {
				if (IsValid)
				{
					 if (IsCheckedout || IsNew)
					 {
						  if (!Update(throwException))
						  {
								return false;
						  }
					 }
				}
				return true;
		  }

		  #endregion Access Administration

		  #region Access Configuration
		  /// <summary>
		  /// shows the ID of this <see cref="ReportingUserSetting">ReportingUserSetting</see>. The ID is read-only and generated automatically.
		  /// </summary>
		  public Guid ID
		  {
			  get
			  {
					return m_ID;
			  }
		  }

		  /// <summary>
		  /// returns the <see cref="ReportingUserSettings">ReportingUserSettings</see> object that contains this <see cref="ReportingUserSetting">ReportingUserSetting</see> object.
		  /// </summary>
		  public new ReportingUserSettings Parent
		  {
			  get
			  {
					OnAccess();
					return (ReportingUserSettings)this.m_Parent;
			  }
		  }

		  /// <summary>
		  /// returns the <see cref="ReportingUserSettingHistories">ReportingUserSettingHistories</see> object that contains all changes of this <see cref="ReportingUserSetting">ReportingUserSetting</see> object.
		  /// </summary>
		  public ReportingUserSettingHistories History
		  {
			  get
			  {
					// Builds a new history collection on every get.
					ReportingUserSettingHistories historiesCollection = this.Root().Factory.CreateReportingUserSettingHistories(this.Root(), this);
					return historiesCollection;
			  }
		  }

		  /// <summary>
		  /// This Object is part of the <see cref="Reporting">Reporting</see> Object.
		  /// </summary>
		  public Guid IDProjectOrModel
		  {
				get
				{
					 OnAccess();
					 return m_IDProjectOrModel;
				}
				set
				{
					 // Setters call OnAccess only when the root allows it. When CanChange(true)
					 // refuses, the value is dropped without SetChanged.
					 if (this.Root().AllowSetterToRefreshMember)
					 {
						  OnAccess();
					 }
					 if (this.CanChange(true))
					 {
						  m_IDProjectOrModel = value;
						  SetChanged();
					 }
				}
		  }

		  /// <summary>
		  /// Returns the corresponding <see cref="Reporting">Reporting</see> Object
		  /// </summary>
		  public Reporting ProjectOrModel
		  {
				get
				{
					 // This getter does not call OnAccess, so it uses the id as currently loaded.
					 // Guid.Empty gives null. The cache is tried first, then a one-row query on
					 // the upper-case id.
					 if (m_IDProjectOrModel != Guid.Empty)
					 {
						  ITreeBase item;
						  item = this.Root().Cache.GetObject(m_IDProjectOrModel);
						  if (item is Reporting)
						  {
								return (Reporting) item;
						  }
						  else
						  {
								Reportings collection = this.Root().Factory.CreateReportings(null, IsReadOnly);
								collection.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
								return collection[m_IDProjectOrModel];
						  }
					 }
					 return null;
				}
		  }

		  /// <summary>
		  /// This Object is part of the <see cref="AuthorizationObject">AuthorizationObject</see> Object.
		  /// </summary>
		  public Guid AuthorizationObjectID
		  {
				get
				{
					 return m_IDAuthorizationObject;
				}
				// Unlike the AuthorizationObject setter, this one skips CanChange and SetChanged.
				internal set
				{
					 m_IDAuthorizationObject = value;
				}
		  }

		  /// <summary>
		  /// Returns the corresponding <see cref="AuthorizationObject">AuthorizationObject</see> Object or assigns and references another <see cref="AuthorizationObject">AuthorizationObject</see> Object.
		  /// </summary>
		  public AuthorizationObject AuthorizationObject
		  {
			  get
			  {
					OnAccess();
					if (m_IDAuthorizationObject != Guid.Empty)
					{
						 ITreeBase item;
						 item = this.Root().Cache.GetObject(m_IDAuthorizationObject);
						 if (item is AuthorizationObject)
						 {
							  return (AuthorizationObject)item;
						 }
						 else
						 {
							  AuthorizationObjects collection = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
							  collection.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
							  return collection[m_IDAuthorizationObject];
						 }
					}
					return null;
			  }
			  set
			  {
					if (this.Root().AllowSetterToRefreshMember)
					{
						 OnAccess();
					}
					if (this.CanChange(true))
					{
						 // A null value or an object from another root clears the reference to
						 // Guid.Empty instead of throwing; the Setting setter throws in both
						 // cases.
						 if (value != null)
						 {
							  if (this.Root() == value.Root())
							  {
									m_IDAuthorizationObject = value.Identification();
							  }
							  else
							  {
									m_IDAuthorizationObject = System.Guid.Empty;
							  }
						 }
						 else
						 {
							  m_IDAuthorizationObject = System.Guid.Empty;
						 }
						 SetChanged();
					}
			  }
		  }

		  /// <summary>
		  /// This Object is part of the <see cref="Setting">Setting</see> Object.
		  /// </summary>
		  public Guid SettingID
		  {
				get
				{
					 return m_IDSetting;
				}
				internal set
				{
					 m_IDSetting = value;
				}
		  }

		  /// <summary>
		  /// Returns the corresponding <see cref="Setting">Setting</see> Object or assigns and references another <see cref="Setting">Setting</see> Object.
		  /// </summary>
		  public Setting Setting
		  {
			  get
			  {
					OnAccess();
					// A setting is required: an empty id throws EmptyMemberPropertyException
					// instead of returning null.
					if (m_IDSetting != Guid.Empty)
					{
						 ITreeBase item;
						 item = this.Root().Cache.GetObject(m_IDSetting);
						 if (item is Setting)
						 {
							  return (Setting)item;
						 }
						 else
						 {
							  Settings collection = this.Root().Factory.CreateSettings(null, IsReadOnly);
							  collection.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
							  return collection[m_IDSetting];
						 }
					}
					else
					{
						 throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Setting");
					}
			  }
			  set
			  {
					if (this.Root().AllowSetterToRefreshMember)
					{
						 OnAccess();
					}
					if (this.CanChange(true))
					{
						 // A null value throws DWCoreEmptyArgumentException, and an object from
						 // another root throws InconsistentMemberPropertyException. SetChanged
						 // runs only after a successful assignment.
						 if (value != null)
						 {
							  if (this.Root() == value.Root())
							  {
									m_IDSetting = value.Identification();
							  }
							  else
							  {
									throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
							  }
						 }
						 else
						 {
							  throw new DWCoreEmptyArgumentException("Setting");
						 }
						 SetChanged();
					}
			  }
		  }

		  /// <summary>
		  /// This Object contains a value. This value could be changed by the user. It is important to use always string.Empty for an empty string in order to work as expected at the interoperability interface.
		  /// </summary>
		  public string Value
		  {
				get
				{
					 OnAccess();
					 return m_Value;
				}
				set
				{
					 if (this.Root().AllowSetterToRefreshMember)
					 {
						  OnAccess();
					 }
					 // Null and string.Empty stay distinct here; RefreshMember maps a DBNull value
					 // to null.
					 if (this.CanChange(true))
					 {
						  m_Value = value;
						  SetChanged();
					 }
				}
		  }
		  #endregion Access Configuration
	 }

}
