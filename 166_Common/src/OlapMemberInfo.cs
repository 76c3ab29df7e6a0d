using System;
using System.Text;
using System.Runtime.InteropServices;
using EltaNor.DatabaseObjectModel.Olap;

// This structure represents member info
[StructLayout(LayoutKind.Explicit)]
internal unsafe struct SOlapMemberInfo
{
    [FieldOffset(0)] public long iChildrenCardinality;
    [FieldOffset(8)] public long iType;
    [FieldOffset(16)] public NativeCharBuffer pszCaption;        // The caption of this member; caption is what a client user can see
    [FieldOffset(20)] public NativeCharBuffer pszParentName;     // The unique name of the parent of this member
    [FieldOffset(24)] public NativeCharBuffer pszLevelName;      // The name of the level, from a hierarchy, where this member belongs
    [FieldOffset(32)] public long iLevel;                        // A level number, where this member belongs
    [FieldOffset(40)] public long iParentLevelNumber;            // A level number of the parent of this member
};

/// <summary>
/// Wraps a native member info record without copying it; the pointer must outlive this object.
/// </summary>
internal unsafe class OlapMemberInfo : IOlapMemberInfo
{
    private SOlapMemberInfo* pInfo;

    public unsafe OlapMemberInfo(SOlapMemberInfo* info)
    { 
        pInfo = info;
    }

    /// <summary>
    /// Each read builds a new string from the native caption, so repeated reads allocate again.
    /// </summary>
    public virtual string caption
    {
        get { return new string(NativeInterop.GetString(&pInfo->pszCaption)); }
    }

    public virtual string parentName
    {
        get { return new string(NativeInterop.GetString(&pInfo->pszParentName)); }
    }

    public virtual string levelName
    {
        get { return new string(NativeInterop.GetString(&pInfo->pszLevelName)); }
    }

    /// <summary>
    /// Setters write straight into the native record, so changes are visible to the engine.
    /// </summary>
    public virtual Int64 childrenCardinality
    {
        get { return pInfo->iChildrenCardinality; }
        set { pInfo->iChildrenCardinality = value; }
    }

    public virtual Int64 level
    {
        get { return pInfo->iLevel; }
        set { pInfo->iLevel = value; }
    }

    public virtual Int64 MemberType
    {
        get { return pInfo->iType; }
        set { pInfo->iType = value; }
    }

    public virtual Int64 parentLevelNumber
    {
        get { return pInfo->iParentLevelNumber; }
        set { pInfo->iParentLevelNumber = value; }
    }
}
