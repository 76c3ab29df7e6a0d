/*
 * Represents a link row that joins one action to one tree node through two required Guid
 * references, with no name and no child collections. RefreshMember and UpdateMember copy the three
 * Guid columns unchanged, with no DBNull mapping. Both reference getters throw when their ID is
 * empty, and both setters throw on a null value or a value from a different Root instead of
 * clearing the reference. A value is stored and SetChanged is called only when CanChange agrees
 * and neither check throws.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  public class  VisualFrameworkTreeNodeAction : DataObjectBase
  {

    #region Constructors
    internal const string CLASSNAME = "VisualFrameworkTreeNodeAction";
    internal const string OBJECT_TYPE = "VisualFrameworkTreeNodeAction";


    /// <summary>
    /// Returned by IsSsoMember, so these links are not treated as SSO members.
    /// </summary>
    internal const bool OBJECTGROUP_SSO = false;

    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDVISUALFRAMEWORKACTION = "IDVisualFrameworkAction";
    internal const string MEMBER_IDVISUALFRAMEWORKTREENODE = "IDVisualFrameworkTreeNode";
    #endregion
    #region Property Names
    public static string Property_ID {
      get {return MEMBER_ID;}
    }
    public static string Property_IDVisualFrameworkAction {
      get {return MEMBER_IDVISUALFRAMEWORKACTION;}
    }
    public static string Property_IDVisualFrameworkTreeNode {
      get {return MEMBER_IDVISUALFRAMEWORKTREENODE;}
    }
    #endregion
    #region Internal Members
    /// <summary>
    /// The three columns UpdateMember looks up by name.
    /// </summary>
    internal override StringCollection DataMembers(){
      return new StringCollection(){     MEMBER_ID, MEMBER_IDVISUALFRAMEWORKACTION, MEMBER_IDVISUALFRAMEWORKTREENODE};
    }

    private Guid m_ID;
    private Guid m_IDVisualFrameworkAction;
    private Guid m_IDVisualFrameworkTreeNode;

    #endregion
    protected internal VisualFrameworkTreeNodeAction(DataCollectionBase<VisualFrameworkTreeNodeAction> Parent, bool ReadOnly) : base(Parent, ReadOnly){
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
    /// No name column exists, so the name is always empty. MakeNameUnique returns false, and no
    /// uniqueness step applies.
    /// </summary>
    public override string IdentificationName()
    {
        return "";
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
    /// Nothing is refreshed beyond the empty-ID check because this object owns no collections.
    /// </summary>
    protected override void RefreshCollections(){
      if (ID == Guid.Empty){
        return;
      }
    }

    protected override bool MakeNameUnique()
    {
        return false;
    }
    protected internal override void Clear(){
      base.Clear();
      m_IDVisualFrameworkAction = Guid.Empty;
      m_IDVisualFrameworkTreeNode = Guid.Empty;
    }

    internal override bool SupportLazyLoading(){
      return false;
    }

    /// <summary>
    /// All three columns are converted with ToGuid and have no DBNull branch, so each one is
    /// treated as required.
    /// </summary>
    internal override void RefreshMember(DataRow dr){
      m_ID = dr[MEMBER_ID].ToString().ToGuid();
      m_IDVisualFrameworkAction = dr[MEMBER_IDVISUALFRAMEWORKACTION].ToString().ToGuid();
      m_IDVisualFrameworkTreeNode = dr[MEMBER_IDVISUALFRAMEWORKTREENODE].ToString().ToGuid();
    }
    #endregion

    #region Update
    /// <summary>
    /// Each Guid is written as it is, so an empty reference is stored as Guid.Empty, not DBNull.
    /// </summary>
    protected override void UpdateMember(DataTable dt, ref object[] arr){
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKACTION)] = m_IDVisualFrameworkAction;
      arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKTREENODE)] = m_IDVisualFrameworkTreeNode;
    }

    protected override void UpdateMemberFinished(){
    }

    protected override void LoadLazy(DataRow dr, bool refresh){
      if (!IsValid || refresh){
        return;
      }

    }

    protected override void FreeUnchangedLazyProperties(bool recursive){
    }

    /// <summary>
    /// Saves only this link, and only when it is checked out or new; with no child collections,
    /// recursive has no effect.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException){
      if ( IsValid ) {
        if ( IsCheckedout || IsNew ){
          if ( !Update(throwException) ) return false;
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

    /// <summary>
    /// Built from m_ID on the first read of Oid and reused after that.
    /// </summary>
    private ZalneZa.Common.ObjectId _id;

    public ZalneZa.Common.ObjectId Oid {
      get {
        if ( _id == null ) _id = new ZalneZa.Common.ObjectId(m_ID);
        return _id;
      }
    }
    #endregion
    #region History
    /// <summary>
    /// A new history collection is created on every read.
    /// </summary>
    public VisualFrameworkTreeNodeActionHistories History {
      get {
          VisualFrameworkTreeNodeActionHistories obj = Root().Factory.CreateVisualFrameworkTreeNodeActionHistories(Root(), this);
        return obj;
      }
    }
    #endregion
    /// <summary>
    /// Returns the raw ID without OnAccess. The internal setter skips CanChange, the Root check and
    /// SetChanged.
    /// </summary>
    public Guid VisualFrameworkActionID {
      get {
        return m_IDVisualFrameworkAction;
      }
      internal set{
        m_IDVisualFrameworkAction = value;
      }
    }
    /// <summary>
    /// An empty ID throws EmptyMemberPropertyException, with the type, this ID and the property
    /// name. Otherwise the cache is tried before a collection filtered on the upper-case ID.
    /// </summary>
    public VisualFrameworkAction VisualFrameworkAction {
      get {
        if (m_IDVisualFrameworkAction != Guid.Empty) {
          ITreeBase o = (ITreeBase)Root().Cache.GetObject(m_IDVisualFrameworkAction);
          if ( o is VisualFrameworkAction){
            return (VisualFrameworkAction)o;
          } else {
              string WhWhereClause = WC_PREFIX + "ID='" + m_IDVisualFrameworkAction.ToString().ToUpper() + "'";
              VisualFrameworkActions objVisualFrameworkActions = Root().Factory.CreateVisualFrameworkActions(null, IsReadOnly);
            objVisualFrameworkActions.Init(WhWhereClause);
            return objVisualFrameworkActions[m_IDVisualFrameworkAction];
          }
        } else {
          throw new EmptyMemberPropertyException(ObjectType(),Identification(), "VisualFrameworkAction");
        }
      }
      // A null value throws DWCoreEmptyArgumentException, and an action from another Root throws
      // InconsistentMemberPropertyException with both CosIDs. Each throw comes before SetChanged,
      // so a failed assignment leaves the link unmarked.
      set{
        if ( Root().AllowSetterToRefreshMember ) OnAccess();
        if ( CanChange(true) ){
          if ( value != null ) {
            if ( Root() == value.Root()) {
              m_IDVisualFrameworkAction = value.Identification();}
            else {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          } else {
            throw new DWCoreEmptyArgumentException("VisualFrameworkAction");
          }
          SetChanged();
        }
      }
    }
    public Guid VisualFrameworkTreeNodeID {
      get {
        return m_IDVisualFrameworkTreeNode;
      }
      internal set{
        m_IDVisualFrameworkTreeNode = value;
      }
    }
    /// <summary>
    /// Uses the same lookup as VisualFrameworkAction: throw on an empty ID, try the cache, then
    /// query a VisualFrameworkTreeNodes collection.
    /// </summary>
    public VisualFrameworkTreeNode VisualFrameworkTreeNode {
      get {
        if (m_IDVisualFrameworkTreeNode != Guid.Empty) {
          ITreeBase o = (ITreeBase)Root().Cache.GetObject(m_IDVisualFrameworkTreeNode);
          if ( o is VisualFrameworkTreeNode){
            return (VisualFrameworkTreeNode)o;
          } else {
              string WhWhereClause = WC_PREFIX + "ID='" + m_IDVisualFrameworkTreeNode.ToString().ToUpper() + "'";
              VisualFrameworkTreeNodes objVisualFrameworkTreeNodes = Root().Factory.CreateVisualFrameworkTreeNodes(null, IsReadOnly);
            objVisualFrameworkTreeNodes.Init(WhWhereClause);
            return objVisualFrameworkTreeNodes[m_IDVisualFrameworkTreeNode];
          }
        } else {
          throw new EmptyMemberPropertyException(ObjectType(),Identification(), "VisualFrameworkTreeNode");
        }
      }
      // The same rules apply as for VisualFrameworkAction: a null node or one from another Root
      // throws, and only a node from the same Root is stored.
      set{
        if ( Root().AllowSetterToRefreshMember ) OnAccess();
        if ( CanChange(true) ){
          if ( value != null ) {
            if ( Root() == value.Root()) {
              m_IDVisualFrameworkTreeNode = value.Identification();}
            else {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          } else {
            throw new DWCoreEmptyArgumentException("VisualFrameworkTreeNode");
          }
          SetChanged();
        }
      }
    }
    #endregion
  }
}
