/*
 * Maps one toolbar row (its ID, owning framework ID, name, child order and optional shared string
 * and icon IDs) to and from ADO.NET data. RefreshMember fills the fields from a DataRow, and
 * UpdateMember writes them back into a value array by column name, with Guid.Empty and a null
 * ChildOrder standing for DBNull in both directions. Reference properties turn a stored ID into an
 * object through Root().Cache first and otherwise through a factory collection filtered on that
 * ID. The toolbar's item collection is built on first read and is then refreshed, unloaded and
 * saved along with the toolbar. Setters call OnAccess only when Root allows it, then change the
 * value only if CanChange agrees, and then call SetChanged.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  public class  VisualFrameworkToolBar : DataObjectBase
  {

    #region Constructors
    internal const string CLASSNAME = "VisualFrameworkToolBar";
    internal const string OBJECT_TYPE = "VisualFrameworkToolBar";


    /// <summary>
    /// Returned by IsSsoMember, so toolbars are not treated as SSO members.
    /// </summary>
    internal const bool OBJECTGROUP_SSO = false;

    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDVISUALFRAMEWORK = "IDVisualFramework";
    internal const string MEMBER_NAME = "Name";
    internal const string MEMBER_CHILDORDER = "ChildOrder";
    internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
    internal const string MEMBER_IDSHAREDMEDIAICON = "IDSharedMediaIcon";
    #endregion
    #region Property Names
    public static string Property_ID {
      get {return MEMBER_ID;}
    }
    public static string Property_IDVisualFramework {
      get {return MEMBER_IDVISUALFRAMEWORK;}
    }
    public static string Property_Name {
      get {return MEMBER_NAME;}
    }
    public static string Property_ChildOrder {
      get {return MEMBER_CHILDORDER;}
    }
    public static string Property_IDProjectSharedString {
      get {return MEMBER_IDPROJECTSHAREDSTRING;}
    }
    public static string Property_IDSharedMediaIcon {
      get {return MEMBER_IDSHAREDMEDIAICON;}
    }
    #endregion
    #region Internal Members
    /// <summary>
    /// Lists the column names this object reads and writes; UpdateMember looks each one up by name
    /// with IndexOf, so the table's column order does not matter.
    /// </summary>
    internal override StringCollection DataMembers(){
      return new StringCollection(){     MEMBER_ID, MEMBER_IDVISUALFRAMEWORK, MEMBER_NAME, MEMBER_CHILDORDER, MEMBER_IDPROJECTSHAREDSTRING, MEMBER_IDSHAREDMEDIAICON};
    }

    private Guid m_ID;
    private Guid m_IDVisualFramework;
    private string m_Name = "";

    #endregion
    #region Private Data Members
    /// <summary>
    /// A DoubleValue rather than a double so that a database NULL can be held; RefreshMember and
    /// Clear set it null, and UpdateMember writes DBNull while it is null.
    /// </summary>
    private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

    #endregion
    protected internal VisualFrameworkToolBar(DataCollectionBase<VisualFrameworkToolBar> Parent, bool ReadOnly) : base(Parent, ReadOnly){
    }

    #region Identification
    public override Guid Identification(){
      return m_ID;
    }

    internal override void Identification(Guid ID){
      m_ID = ID;
    }
    internal override string IdentificationColumn(){
      return MEMBER_ID;
    }
    internal override bool IsSsoMember(){
      return OBJECTGROUP_SSO;
    }
    internal override bool MultipleParentType()
    {
        return true;
    }

    /// <summary>
    /// OnAccess runs before the name is returned, as in the Name getter.
    /// </summary>
    public override string IdentificationName()
    {
        OnAccess();
        return m_Name;
    }

    #endregion

    public override string ObjectType()  {
      return OBJECT_TYPE;
    }


    public static string ObjectName()  {
      return OBJECT_TYPE;
    }
    #region Refresh

    /// <summary>
    /// Built from m_ID on the first read of Oid and reused after that.
    /// </summary>
    private ZalneZa.Common.ObjectId _id;
    #region Private Data Members
    private Guid m_IDProjectSharedString;
    private Guid m_IDSharedMediaIcon;
    private VisualFrameworkToolBarItems m_VisualFrameworkToolBarItems;
    #endregion
    /// <summary>
    /// An unsaved toolbar (empty ID) has no items to refresh, and the item collection is refreshed
    /// only if it has already been created, so this never builds it.
    /// </summary>
    protected override void RefreshCollections(){
      if (ID == Guid.Empty){
        return;
      }
      if (m_VisualFrameworkToolBarItems != null)
      {
          m_VisualFrameworkToolBarItems.ForceRefresh();
      }
    }

    protected override bool MakeNameUnique()
    {
        return false;
    }
    /// <summary>
    /// Resets every data field except m_ID and drops the item collection so that the next read of
    /// VisualFrameworkToolBarItems builds it again.
    /// </summary>
    protected internal override void Clear(){
      base.Clear();
      m_IDVisualFramework = Guid.Empty;
      m_Name = "";
      m_ChildOrder.SetNull();
      m_IDProjectSharedString = Guid.Empty;
      m_IDSharedMediaIcon = Guid.Empty;
      m_VisualFrameworkToolBarItems = null;
    }

    internal override bool SupportLazyLoading(){
      return false;
    }

    /// <summary>
    /// The ID, framework and name columns are read with no DBNull check, and Name is cast directly,
    /// so those columns must hold values. The three optional columns map DBNull to a null
    /// ChildOrder or Guid.Empty.
    /// </summary>
    internal override void RefreshMember(DataRow dr){
      m_ID = dr[MEMBER_ID].ToString().ToGuid();
      m_IDVisualFramework = dr[MEMBER_IDVISUALFRAMEWORK].ToString().ToGuid();
      m_Name = (string)dr[MEMBER_NAME];
      if (!(dr[MEMBER_CHILDORDER] is System.DBNull)) {
        m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
      } else {
        m_ChildOrder.SetNull();
      }
      if (!(dr[MEMBER_IDPROJECTSHAREDSTRING] is System.DBNull)) {
        m_IDProjectSharedString = dr[MEMBER_IDPROJECTSHAREDSTRING].ToString().ToGuid();
      } else {
        m_IDProjectSharedString = Guid.Empty;
      }
      if (!(dr[MEMBER_IDSHAREDMEDIAICON] is System.DBNull)) {
        m_IDSharedMediaIcon = dr[MEMBER_IDSHAREDMEDIAICON].ToString().ToGuid();
      } else {
        m_IDSharedMediaIcon = Guid.Empty;
      }
    }
    #endregion

    #region Update
    /// <summary>
    /// Reverses RefreshMember: for example, a DBNull icon column becomes Guid.Empty on refresh and
    /// is written back here as DBNull, not as an empty Guid.
    /// </summary>
    protected override void UpdateMember(DataTable dt, ref object[] arr){
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
      arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
      if (m_ChildOrder.Null) {
        arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = System.DBNull.Value;
      } else {
        arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
      }
      if (m_IDProjectSharedString == Guid.Empty) {
        arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = System.DBNull.Value;
      } else {
        arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
      }
      if (m_IDSharedMediaIcon == Guid.Empty) {
        arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] = System.DBNull.Value;
      } else {
        arr[dt.Columns.IndexOf(MEMBER_IDSHAREDMEDIAICON)] = m_IDSharedMediaIcon;
      }
    }

    protected override void UpdateMemberFinished(){
    }

    /// <summary>
    /// SupportLazyLoading returns false and no member is loaded lazily, so there is nothing to load
    /// here.
    /// </summary>
    protected override void LoadLazy(DataRow dr, bool refresh){
      if (!IsValid || refresh){
        return;
      }

    }

    /// <summary>
    /// Only a recursive call reaches the items, and only when their collection has already been
    /// created.
    /// </summary>
    protected override void FreeUnchangedLazyProperties(bool recursive){
      if ( recursive ) {
        if (m_VisualFrameworkToolBarItems != null) m_VisualFrameworkToolBarItems.UnloadLazyProperties(true);
      }
    }

    /// <summary>
    /// Saves the toolbar only when it is checked out or new, then its items if recursive. It stops
    /// and returns false at the first failed save, so items are not saved after the toolbar fails.
    /// An invalid toolbar returns true without saving anything.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException){
      if ( IsValid ) {
        if ( IsCheckedout || IsNew ){
          if ( !Update(throwException) ) return false;
        }
        if ( recursive ) {
          if ( m_VisualFrameworkToolBarItems != null && !m_VisualFrameworkToolBarItems.UpdateChilds(recursive, throwException) ) return false;
        }
      }
      return true;
    }
    #endregion

    #region Properties
    #region ID
    public Guid ID {
      get {
        return m_ID;
      }
    }


    public ZalneZa.Common.ObjectId Oid {
      get {
        if ( _id == null ) _id = new ZalneZa.Common.ObjectId(m_ID);
        return _id;
      }
    }
    #endregion
    #region History
    /// <summary>
    /// Builds a new history collection from the factory on every read; nothing is cached.
    /// </summary>
    public VisualFrameworkToolBarHistories History {
      get {
          VisualFrameworkToolBarHistories obj = Root().Factory.CreateVisualFrameworkToolBarHistories(Root(), this);
        return obj;
      }
    }
    #endregion
    public Guid IDVisualFramework {
      get {
        OnAccess();
        return m_IDVisualFramework;
      }
      // After the new ID is stored, the VisualFramework lookup uses it. If that framework's
      // toolbar collection is not the current Parent, the toolbar moves into it and a debug entry
      // is logged. An ID that resolves to nothing leaves Parent unchanged.
      set{
        if ( Root().AllowSetterToRefreshMember ) OnAccess();
        if (CanChange(true)) {
          m_IDVisualFramework = value;
          if (VisualFramework != null){
            if (! Parent.Equals(VisualFramework.VisualFrameworkToolBars)){
              ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "VisualFrameworkToolBar {0} is changing Parent to {1}", Identification(),VisualFramework.Identification());
              Parent = VisualFramework.VisualFrameworkToolBars;
            }
          }
          SetChanged();
        }
      }
    }
    /// <summary>
    /// Unlike the IDVisualFramework getter, this does not call OnAccess. It returns null for an
    /// empty ID and otherwise tries the cache before querying a fresh collection.
    /// </summary>
    public VisualFramework VisualFramework {
      get {
        if (m_IDVisualFramework != Guid.Empty) {
          ITreeBase o = (ITreeBase)Root().Cache.GetObject(m_IDVisualFramework);
          if ( o is VisualFramework){
            return (VisualFramework)o;
          } else {
              // The filter compares the ID in upper-case string form.
              string WhWhereClause = WC_PREFIX + "ID='" + m_IDVisualFramework.ToString().ToUpper() + "'";
              VisualFrameworks objVisualFrameworks = Root().Factory.CreateVisualFrameworks(null, IsReadOnly);
            objVisualFrameworks.Init(WhWhereClause);
            return objVisualFrameworks[m_IDVisualFramework];
          }
        } else {
          return null;
        }
      }
    }
    public string Name {
      get {
        OnAccess();
        return m_Name;
      }
      set{
        if ( Root().AllowSetterToRefreshMember ) OnAccess();
        if ( CanChange(true)){
          m_Name = value;
          SetChanged();
        }
      }
    }
    public DoubleValue ChildOrder {
      get {
        OnAccess();
        return m_ChildOrder;
      }
      set{
        if ( Root().AllowSetterToRefreshMember ) OnAccess();
        if (CanChange(true)) {
          m_ChildOrder = value;
          SetChanged();
        }
      }
    }
    /// <summary>
    /// Returns the raw ID without calling OnAccess. The internal setter skips CanChange and
    /// SetChanged, so a change made through it is not marked.
    /// </summary>
    public Guid ProjectSharedStringID {
      get {
        return m_IDProjectSharedString;
      }
      internal set{
        m_IDProjectSharedString = value;
      }
    }
    public ProjectSharedString ProjectSharedString {
      get {
        OnAccess();
        if (m_IDProjectSharedString != Guid.Empty) {
          ITreeBase o = (ITreeBase)Root().Cache.GetObject(m_IDProjectSharedString);
          if ( o is ProjectSharedString){
            return (ProjectSharedString)o;
          } else {
              string WhWhereClause = WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'";
              ProjectSharedStrings objProjectSharedStrings = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
            objProjectSharedStrings.Init(WhWhereClause);
            return objProjectSharedStrings[m_IDProjectSharedString];
          }
        } else {
          return null;
        }
      }
      // A null value or one from a different Root both clear the reference to Guid.Empty instead
      // of throwing, and UpdateMember then writes DBNull.
      set{
        if ( Root().AllowSetterToRefreshMember ) OnAccess();
        if ( CanChange(true) ){
          if ( value != null ) {
            if ( Root() == value.Root()) {
              m_IDProjectSharedString = value.Identification();}
            else {
              m_IDProjectSharedString = Guid.Empty;
            }
          } else {
            m_IDProjectSharedString = Guid.Empty;
          }
          SetChanged();
        }
      }
    }
    public Guid SharedMediaIconID {
      get {
        return m_IDSharedMediaIcon;
      }
      internal set{
        m_IDSharedMediaIcon = value;
      }
    }
    /// <summary>
    /// Follows the same pattern as ProjectSharedString: try the cache first, then query a
    /// ProjectSharedMedias collection filtered on the icon ID.
    /// </summary>
    public ProjectSharedMedia SharedMediaIcon {
      get {
        OnAccess();
        if (m_IDSharedMediaIcon != Guid.Empty) {
          ITreeBase o = (ITreeBase)Root().Cache.GetObject(m_IDSharedMediaIcon);
          if ( o is ProjectSharedMedia){
            return (ProjectSharedMedia)o;
          } else {
              string WhWhereClause = WC_PREFIX + "ID='" + m_IDSharedMediaIcon.ToString().ToUpper() + "'";
              ProjectSharedMedias objProjectSharedMedias = Root().Factory.CreateProjectSharedMedias(null, IsReadOnly);
            objProjectSharedMedias.Init(WhWhereClause);
            return objProjectSharedMedias[m_IDSharedMediaIcon];
          }
        } else {
          return null;
        }
      }
      // A null icon or one from another Root clears the ID. SetChanged is called in either case.
      set{
        if ( Root().AllowSetterToRefreshMember ) OnAccess();
        if ( CanChange(true) ){
          if ( value != null ) {
            if ( Root() == value.Root()) {
              m_IDSharedMediaIcon = value.Identification();}
            else {
              m_IDSharedMediaIcon = Guid.Empty;
            }
          } else {
            m_IDSharedMediaIcon = Guid.Empty;
          }
          SetChanged();
        }
      }
    }
    /// <summary>
    /// Stays null while the toolbar has no ID. Otherwise it is created once with a filter on
    /// IDVisualFrameworkToolBar, and the second Init argument is false only for a new toolbar.
    /// </summary>
    public VisualFrameworkToolBarItems VisualFrameworkToolBarItems {
      get {
        if (m_VisualFrameworkToolBarItems == null && Identification() != Guid.Empty){
          m_VisualFrameworkToolBarItems = Root().Factory.CreateVisualFrameworkToolBarItems(this, IsReadOnly);
          m_VisualFrameworkToolBarItems.Init(WC_PREFIX + "IDVisualFrameworkToolBar='" + Identification().ToString().ToUpper() + "'", !IsNew);
        }
        return m_VisualFrameworkToolBarItems;
      }
    }
    #endregion
  }
}
