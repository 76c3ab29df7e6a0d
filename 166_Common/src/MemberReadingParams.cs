/*
 * Supplies a member unique name and returns itself as the callback, so member-info results come
 * back through this same object.
 */
using EltaNor.DatabaseInterfaces.MemberInfo;

internal unsafe class MemberReadingParams : IMemberReadingParams, ISetMemberInfoCallback
{
    private string m_memberUniqeName;
    private ISetMemberInfo* m_pSetCallback;

    public virtual string MemberUniqeName
    {
      get { return m_memberUniqeName; }
    }

    public virtual ISetMemberInfoCallback SetMemberInfoCallback
    {
      get { return this; }
    }
}
